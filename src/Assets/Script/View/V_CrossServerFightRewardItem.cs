/*
 * Holds one reward row's title, head sprite, name and claim trigger.
 */
using UnityEngine;
public class V_CrossServerFightRewardItem : MonoBehaviour
{
	public UILabel rewardTitle;
	public UISprite headPic;
	public UILabel name;
	public MVCEventTrigger getRewardBtn;
}
