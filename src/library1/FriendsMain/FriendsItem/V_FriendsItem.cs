/*
 * Inspector-set references for one friend row: its labels, four button triggers and the sprites of
 * the blue button.
 */
using UnityEngine;

public class V_FriendsItem : MonoBehaviour
{
	public Transform UserInfo;
	public UILabel Name;
	public UILabel Level;
	public UILabel Power;
	public UILabel State;
	public MVCEventTrigger GreenBtn;
	public UILabel GreenBtnLabel;
	public MVCEventTrigger BlueBtn;
	public UISprite BlueBtnSprite;
	public UISprite BlueSprite;
	public MVCEventTrigger OtherBtn;
	public MVCEventTrigger MoreFriend;
}
