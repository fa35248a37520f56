/*
 * Holds the Unity-serialized references for the guild build screen: buttons with gray tints,
 * currency labels and labels for level and experience.
 */
using UnityEngine;
	public class V_GuildBuild : MonoBehaviour {
		public MVCEventTrigger CloseBtn;
		public UILabel PersonalContribute;
		public UILabel Coin;
		public UILabel Gold;
		public MVCEventTrigger[] Btns;
		public GrayColor[] BtnColors;
		public UILabel GuildLv;
		public UILabel BulidExp;
		public UILabel NextLevelNeed;
		public UILabel BuildDynamic;
	
	public V_GuildBuild()
		{
		}

	}
