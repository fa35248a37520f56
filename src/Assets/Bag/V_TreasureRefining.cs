/*
 * Widget references filled by M_TreasureRefining: parallel current and next-level panels for icon,
 * names, refine level, quality, bonus and stones, plus the cost, the consumed item and the user
 * header.
 */
using UnityEngine;
public class V_TreasureRefining: MonoBehaviour
{
		public	MVCEventTrigger ReturnBtn;
		public	MVCEventTrigger RefiningBtn;
		/// <summary>
		/// Indexed 0–4 for the current panel and 5–9 for the next panel by M_TreasureRefining.
		/// </summary>
		public	GameObject[] Stars;
		public	UITexture CurIcon;
		public	UISprite CurIconBg;
		public	UILabel CurName;
		public	UILabel CurName2;
		public	UILabel CurRefineLv;
		public	UILabel CurQuality;
		public	UITexture NextIcon;
		public	UISprite NextIconBg;
		public	UILabel NextName;
		public	UILabel NextName2;
		public	UILabel NextRefineLv;
		public	UILabel NextQuality;
		public	UILabel RefineCost;
		public	UISprite ConsumeGoodIcon;
		public	UISprite ConsumeGoodIconBg;
		public	UILabel RefineNeedNum;
		public	UILabel RoleName;
		public	UILabel RoleLevel;
		public	UILabel VipLevel;
		public	UILabel Coin;
		public	UILabel Gold;
		/// <summary>
		/// Both stone arrays are indexed 0–9 by refine level; stones up to the level turn white.
		/// </summary>
		public	UISprite[] CurRefineStones;
		public	UISprite[] NextRefineStones;
		public	UILabel CurBouns;
		public	UILabel NextBouns;
		public	GameObject NextLevelIcon; //浮动的 较小的宝物名字icon
		public	GameObject NextLevelProperty;
		public	GameObject NoNextLevelTips;
		public	GameObject ConsumeGoods;

}
