/*
 * Inspector-set references for one enemy row: name, power, fight trigger.
 */
using UnityEngine;

public class V_GangEnemyItem : MonoBehaviour 
{
	public UILabel PlayerName;
	public UILabel Power;
	public MVCEventTrigger FightBtn;
}
