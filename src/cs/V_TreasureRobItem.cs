/*
 * Row references bound by M_TreasureRobItem; setLineup fills Icons and IconBgs in three slots and
 * shows or hides each icon's parent.
 */
using UnityEngine;

public class V_TreasureRobItem : MonoBehaviour
{
	public MVCEventTrigger RobBtn;
	public MVCEventTrigger RobTenBtn;

	public UILabel Level;
	public UILabel Name;
	public UILabel Probability;

	public UISprite[] Icons;
	public UISprite[] IconBgs;
}
