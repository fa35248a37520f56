/*
 * Inspector references for one soul list row: labels, icon, background and upgrade trigger.
 */
using UnityEngine;

public class V_SoulItem : MonoBehaviour
{
	public UILabel Level;

	public UILabel SoulName;

	public UILabel Star;

	public UILabel EquippedOn;

	public UILabel Quality;

	public UILabel Des;

	public MVCEventTrigger Upgrade;

	public UISprite SoulPic;

	public MVCEventTrigger IconClick;

	public UISprite SoulBg;

	public UILabel BtnType;
}
