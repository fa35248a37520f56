/*
 * Holds report panel references: the CloseBtn, AllReport and OwnerReport triggers, plus the grid,
 * FightItem transform and scroll view used for its list.
 */
using UnityEngine;

using SimpleJSON;

public class V_PKReoprt : MonoBehaviour 
{
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger AllReport;
	public MVCEventTrigger OwnerReport;
	
	public UIGrid ReportListGrid;
	public Transform FightItem;

	public UIScrollView ReportScrollView;

}
