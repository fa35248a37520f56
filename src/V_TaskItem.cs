/*
 * Row view for one daily task; M_TaskItem.setInfo fills it and shows either goBtn or Finish
 * depending on status.
 */
using UnityEngine;

public class V_TaskItem:MonoBehaviour
{	
	public UISprite Map;
	public UILabel Progress;
	public UILabel Infomation;
	public MVCEventTrigger goBtn;
	public UILabel getScore;
	public UILabel Rank;
	public GameObject Finish;
}
