/*
 * Holds one report row: left and right names, heads, win and lose markers, a count label and a
 * trigger.
 */
using UnityEngine;

public class V_CrossServerFightReoprtItem : MonoBehaviour
{
	public UILabel NameLeft;
	public UILabel NameRight;

	public Transform WinLeftT;
	public Transform WinRightT;
	public Transform LoseLeftT;
	public Transform LoseRightT;

	public UISprite HeadLeft;
	public UISprite HeadRight;

	public UILabel FightNum;

	public MVCEventTrigger SeeFightProgress;
}
