using UnityEngine;

using SimpleJSON;


/// <summary>
/// Holds the fight-result panel's left and right picture, text and name widgets, its confirm and
/// replay triggers, and its gold icons.
/// </summary>
public class V_PkFightResult : MonoBehaviour 
{
	public UISprite LeftPic;
	public UISprite LeftText;
	public UILabel LeftName;
	
	public UISprite RightPic;
	public UISprite RightText;
	public UILabel RightName;

	public MVCEventTrigger SureBtn;
	public MVCEventTrigger replayBtn;

	/// <summary>
	/// The result model writes indices 0 and 1 of each gold array, so both need at least two
	/// sprites.
	/// </summary>
	public UISprite [] LeftGold;
	public UISprite [] RightGold;
}
