/*
 * Holds result-panel references: sprite arrays for each side, names, win and lose markers for the
 * right side, and two triggers.
 */
using UnityEngine;

public class V_CrossServerFightResult : MonoBehaviour
{
	public UISprite[] LeftGold;
	public UISprite[] RightGold;

	public UILabel LeftName;

	public Transform RightWin;
	public Transform RightLose;

	public UILabel RightName;

	public MVCEventTrigger SureBtn;
	public MVCEventTrigger replayBtn;

	public UISprite leftText;
	public UISprite leftPic;

	public UISprite rightText;
	public UISprite rightPic;

}
