/*
 * Holds inspector-assignable references to the game menu's six buttons and to five extra
 * GameObjects named after the same sections.
 */
using UnityEngine;


public class V_GameMenu : MonoBehaviour
{
	public MVCEventTrigger HomeBtn;
	public MVCEventTrigger BattleArrayBtn;
	public MVCEventTrigger DuplicateBtn;
	public MVCEventTrigger ActivityBtn;
	public MVCEventTrigger ShopBtn;
	public MVCEventTrigger BagBtn;

	public GameObject SquadRed;
    public GameObject CopyRed;
	public GameObject ActivityRed;
	public GameObject ShopRed;
	public GameObject BagRed;


}
