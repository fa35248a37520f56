/*
 * Holds close and filter triggers, a grid, the row template FightItem and the scroll view.
 */
using UnityEngine;

public class V_CrossServerFightReoprt : MonoBehaviour
{
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger AllReport;
	public MVCEventTrigger OwnerReport;
	public UIGrid ReportListGrid;
	//grid上挂belong列表ui中的FriendItem预设体，生成的item会按顺序排序
	public Transform FightItem;
	
	public UIScrollView ReportScrollView;
}
