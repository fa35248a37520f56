/*
 * Widgets that M_headItem's setinfo fills and whose button it listens to.
 */
using UnityEngine;

public class V_headItem : MonoBehaviour {
	public UILabel level;
	public UILabel name;
	public MVCEventTrigger iconBtn;
	public UISprite icon;
	public UISprite iconBg;
}
