/*
 * Holds a player-name label, a damage label and an Animation for a boss-damage popup.
 */
using UnityEngine;

public class V_BossDrop : MonoBehaviour
{
		//玩家昵称
		public UILabel PlayerName;
		//伤害 
		public UILabel BossDamage;
		public Animation BossDrop;
}
