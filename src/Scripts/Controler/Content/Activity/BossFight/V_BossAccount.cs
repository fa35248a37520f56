/*
 * Holds view references for a result panel: damage and prestige labels and a confirm trigger.
 */
using UnityEngine;

public class V_BossAccount : MonoBehaviour
{
		//伤害 
		public UILabel Damage;
		//声望 
		public UILabel Prestige;
		//奖励前往
		public MVCEventTrigger Comfirm;
}
