/*
 * Holds one list row's sprites, labels, reward trigger and an array of further triggers.
 */
using UnityEngine;

public class V_CrossServerFightPrizesItem : MonoBehaviour
{
	public UISprite loseWin;
	public UISprite headPic;
	public UILabel money;
	public UILabel name;
	public UILabel Profitloss;
	public MVCEventTrigger getRewardBtn;
	public MVCEventTrigger[] zhanbaoBtn;

	/// <summary>
	/// 显示16强 8强 4强 冠亚军的文字
	/// </summary>
	public UILabel title;
}
