/*
 * Drives the treasure refining screen. init hides the squad screen, subscribes to the 13-11 server
 * reply and wires the return and refine buttons. setInfo must then be called with the item,
 * because on_refining_click reads goodInfo. Pressing refine sends a 13-11 request with the item's
 * backend id; a success reply merges the new item list and purse into bag data, reruns setInfo
 * with the refreshed item and repaints the user header. setInfo fills the current and next-level
 * panels from the item's refine config row, including the cost, the consumed item and the bonus.
 */
using UnityEngine;
using System.Collections.Generic;
public class M_TreasureRefining: ModelBase
{
		public 	V_TreasureRefining Viewer;
		public 	C_TreasureRefining Controler;
		private Goods goodInfo;
		/// <summary>
		/// Records where the screen was opened from; on_return_click compares it with 4 to decide
		/// whether to bring back the squad screen that init hid.
		/// </summary>
		private int markTag;
		public void init ()
		{
				_root.MVCManagerInc.hide_control("C_Squad");
				EventCenter.instance().asyn_add(this, "Php_13_11");
				Viewer.ReturnBtn.onClick.Add (new EventDelegate (this, "on_return_click", new EventData (this)));
				Viewer.RefiningBtn.onClick.Add (new EventDelegate (this, "on_refining_click", new EventData (this)));
				refreshUserInfo();
		}
		void on_return_click()
		{
				// Only markTag 4 restores C_Squad; for any other value nothing is reshown before
				// this control is removed.
				if (markTag == 4) {
						_root.MVCManagerInc.add_control ("C_Squad", null);
				}
				_root.MVCManagerInc.del_control ("C_TreasureRefining");
		}
		void on_refining_click()
		{
				// Refine level 10 is the cap, matching the ten stones drawn in setInfo: at or
				// above it no request is sent and a tip is shown.
				if (10 <= goodInfo.getForwardlevel()) {
						SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1351));
						return;
				}
				SimpleJSON.JSONNode senddata = new SimpleJSON.JSONClass ();
				senddata ["code"] = "13-11";
				senddata ["data"] = new SimpleJSON.JSONClass ();
				senddata ["data"] ["user_item_id"] = goodInfo.getBackId();
				_root.NetProxyInc.send_to_socket_php (senddata, true);
		}
		/////////////////////////////////////////////////////php
		void Php_13_11 (EventData _v)
		{
				// Only code 0 is handled; any other status leaves the screen as it was and shows
				// no message.
				int status = (_v.Data as SimpleJSON.JSONNode) ["code"].AsInt;
				if (status == 0) {
/////////////////////////////////////////////////局部刷新
						SimpleJSON.JSONNode content = (_v.Data as SimpleJSON.JSONNode) ["content"];
						_root.BagDataInc.analyseArrayDatas (content ["itemlist"].AsArray, false);
						_root.RefreshPurse (content ["purse"]);
						// The item is fetched again by its local id so the panels show the new
						// refine level; markTag is passed through unchanged.
						setInfo(_root.BagDataInc.getGoodsById(goodInfo.getId()), markTag);
						refreshUserInfo();
						SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10065));
				 } 
		}
		///////////////////////////////////////////////
		public void setInfo(Goods good, int _markTag)
		{
				goodInfo = good;
				markTag = _markTag;
				SimpleJSON.JSONNode map = _root.BagDataInc.HasRefine (good);
/////////////////////////////////////////////检查配置没有此宝物

				if (null == map) {
						SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10066));
						on_return_click ();
						return;
				}
///////////////////////////////////////////////////
				Viewer.CurIcon.mainTexture = SceneConfig.instance().LoadTexture( "Treasure/"+good.getBigIcon() ,"TreasureRefining");
				Viewer.NextIcon.mainTexture = SceneConfig.instance().LoadTexture( "Treasure/"+good.getBigIcon() ,"TreasureRefining");
				int color = good.getStars ();
				Viewer.CurIconBg.color = HeroUtil.bgColor (color);
				Viewer.NextIconBg.color = HeroUtil.bgColor (color);
				// Stars holds two rows: indices 0–4 belong to the current panel and 5–9 to the
				// next one. For example, a star count of 3 lights 0, 1, 2 and 5, 6, 7. Stars are
				// only switched on here, never off.
				for(int i = 0; i < 5; i++){
						if(color <= i){
								break;
						}
						Viewer.Stars[i].SetActive(true);
						Viewer.Stars[5+i].SetActive(true);
				}
				Viewer.CurName.text = _root.getTextColorByStars(good.getStars()) + good.getName();
				Viewer.CurName2.text = _root.getTextColorByStars(good.getStars()) + good.getName();
				Viewer.CurQuality.text = good.getQuality().ToString();
				Viewer.CurRefineLv.text = "+" + good.getStrengthlevel();
				Viewer.NextName.text = _root.getTextColorByStars(good.getStars()) + good.getName();
				Viewer.NextName2.text = _root.getTextColorByStars(good.getStars()) + good.getName();
				Viewer.NextQuality.text = good.getQuality().ToString();
				Viewer.NextRefineLv.text = "+" + good.getStrengthlevel();

				// Rows are indexed by refine level; column 1 of the row for the current level is
				// the copper cost written to RefineCost.
				string[][] Costs = StringUtil.str2Array ((string)map ["refinecopper"]);
				int lv = good.getForwardlevel ();
				// With lv 3, current stones 0–2 and next stones 0–3 turn white, so the next panel
				// shows one more filled stone. Stones at or past lv are not recolored here.
				Viewer.NextRefineStones [0].color = Color.white;
				for (int i = 0; i < 10; i++) {
						if(i < lv){ 
								Viewer.CurRefineStones[i].color = Color.white;
								if(i < 9){
										Viewer.NextRefineStones[i+1].color = Color.white;
								}
						}

				}
				string attribute = (string)map ["refineabilitydata"];
				// The value is "type|perLevel" and the shown bonus is perLevel times the level.
				// For example, "2|15" at lv 3 shows 45 now and 60 next.
				if (attribute != string.Empty) {
						string[] attri = attribute.Split (new char[1] { '|' });
						Viewer.CurBouns.text = string.Format ("{0}:    {1}", HeroUtil.getBounsNameByType (int.Parse (attri [0])), int.Parse (attri [1]) * lv);
						Viewer.NextBouns.text = string.Format ("{0}:    {1}", HeroUtil.getBounsNameByType (int.Parse (attri [0])), int.Parse (attri [1]) * (lv + 1));
				}

				// At the cap the next-level widgets are hidden, the no-next-level tip is shown and
				// the cost reads 0.
				if(10 <= lv){
					Viewer.NextLevelIcon.SetActive(false);
					Viewer.ConsumeGoods.SetActive(false);
					Viewer.NextLevelProperty.SetActive(false);
					Viewer.NoNextLevelTips.SetActive(true);
					Viewer.RefineCost.text = "0";
				}else{
					string consume = (string)map ["refineconsume"];
					string[][] consumes = StringUtil.str2Array (consume);
					// refineconsume rows are indexed by refine level: column 1 is the item id to
					// consume and column 2 the amount needed. All bag entries with that item id
					// count as the player's stock.
					List<Goods> consumeGoods = _root.BagDataInc.getGoodsByItemId (int.Parse (consumes [good.getForwardlevel ()] [1]), true);//主延丹

					Goods consumeGood = null;
					int ownGoodCount = consumeGoods.Count;
					// An item with hero id 0, strength and refine level 0, whose own item id
					// equals the next row's consume id, lowers the counted stock by one.
					if (good.getHeroId () == 0 &&
							good.getStrengthlevel () == 0 &&
								good.getForwardlevel () == 0 &&
										int.Parse (consumes [good.getForwardlevel () + 1] [1]) == good.getItemId ()) {
						ownGoodCount--;
					}

					//跟后端约定好如果主延丹数量不存在就给客户端下一级的延丹配置
					int need = int.Parse (consumes [good.getForwardlevel ()] [2]);
					// With no stock, the icon comes from a sample built from the next row's item
					// id, and the count shows red 0/need.
					if (ownGoodCount <= 0) {
				
						consumeGood = _root.BagDataInc.LoadSampleById (consumes [good.getForwardlevel () + 1] [1]);
						Viewer.RefineNeedNum.text = "[ff0000]0/" + need;
					} else {
						consumeGood = consumeGoods [0];
						// The count is red when short (for example 2/5) and white once stock
						// reaches need (for example 5/5).
						if(ownGoodCount < need){
								Viewer.RefineNeedNum.text = "[ff0000]"+ownGoodCount+"/"+need;
						}else{
								Viewer.RefineNeedNum.text = "[ffffff]"+ownGoodCount+"/"+need;
						}
					}
					Viewer.ConsumeGoodIcon.spriteName = consumeGood.getSmallIcon();
					Viewer.ConsumeGoodIconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(consumeGood.getColor());
					Viewer.RefineCost.text = Costs [good.getForwardlevel ()] [1];
				}

		}
		void refreshUserInfo()
		{
				// The header copies nickname, level, vip, copper and gold directly from UserInfo;
				// it is called from init and again after each successful refine.
				Viewer.RoleName.text = _root.UserInfo ["nickname"];
				Viewer.RoleLevel.text = _root.UserInfo ["level"];
				Viewer.VipLevel.text = _root.UserInfo ["vip"];
				Viewer.Coin.text = _root.UserInfo ["copper"];
				Viewer.Gold.text = _root.UserInfo ["gold"];
		}
	public	void Destroy ()
		{
				// Unsubscribing stops 13-11 replies reaching this model; the "TreasureRefining"
				// group is the one the icon textures were loaded into.
				EventCenter.instance().remove(this, "Php_13_11");
				SceneConfig.instance().ReleaseTexture("TreasureRefining");
		}
}
