/*
 * Labels and an icon sprite filled in for one journal row.
 */
using UnityEngine;

public class V_JournalItem : MonoBehaviour {
	public UILabel des;
	public UILabel time;
	public UISprite icon;
	public UILabel level;
}
