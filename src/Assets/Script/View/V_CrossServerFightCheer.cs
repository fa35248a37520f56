/*
 * Holds Inspector-assigned labels, sprites and triggers as parallel per-player arrays plus single
 * reward, cost and button fields.
 */
using UnityEngine;

public class V_CrossServerFightCheer : MonoBehaviour
{
	public UILabel[] name;
	public UILabel[] serverID;
	public UISprite[] headPic;
	public UILabel[] level;
	public UILabel[] strength;
	public MVCEventTrigger[] choicePoint;

	public UILabel getMoney;
	public UILabel getShengwang;
	public UILabel costMoney;
	public MVCEventTrigger confirm;
	public MVCEventTrigger cancel;
	public MVCEventTrigger close;
}
