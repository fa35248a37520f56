/*
 * Holds the icon button and labels that M_MoveItem fills.
 */
using UnityEngine;

	public class V_MoveItem : MonoBehaviour {
		public MVCEventTrigger iconBtn;
		public UISprite icon ;
		public UILabel timeLabel ;
		public UILabel level;
		public UILabel label ;
	
	}
