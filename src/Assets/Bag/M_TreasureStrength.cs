/*
 * Drives the treasure strengthening screen, where up to five other treasures are chosen as feed
 * for one target. The selection lives in autoIds as backend ids. It is filled by the auto-add
 * button or by the C_StrengthChoose picker through onStrengthGoodsChooseReturn, and slot buttons
 * remove entries. Every change goes through refreshSelectTreasures, which redraws the slots, coin
 * cost, exp gain and preview bar. Pressing strengthen sends a 13-10 request with the target and
 * the selected ids. A success reply refreshes the bag, heroes and purse and plays a card
 * animation, followed after a delay by a level-up effect when the level rose. setInfo must be
 * called with the target before any button is used.
 */
using UnityEngine;
using System.Collections.Generic;
public class M_TreasureStrength: ModelBase
{
		public 	V_TreasureStrength Viewer;
		public 	C_TreasureStrength Controler;
		private Goods goodInfo;
		private	int markTag;
		/// <summary>
		/// Selected feed items as backend id strings in slot order, so the remove button of slot i
		/// drops autoIds[i].
		/// </summary>
		private List<string> autoIds;
		/// <summary>
		/// The picker control is created lazily on the first add click and set back to null when
		/// its result returns.
		/// </summary>
		private	C_StrengthChoose strengthchoose;
		/// <summary>
		/// The strength level captured just before sending; SuccessAnimation compares it with the
		/// refreshed level to get the number of levels gained.
		/// </summary>
		private int latestLevel;
		/// <summary>
		/// Number of items sent in the last request, passed to the card animation.
		/// </summary>
		private int cardNum;
		/// <summary>
		/// Set when the card animation starts and cleared once SuccessAnimation finishes; every
		/// click handler returns early while it is set.
		/// </summary>
		private bool animationBoo;
		public void init ()
		{
				autoIds = new List<string>();
				_root.MVCManagerInc.hide_control("C_Squad");
				EventCenter.instance().asyn_add(this, "Php_13_10");
				Viewer.ReturnBtn.onClick.Add (new EventDelegate (this, "on_return_click", new EventData (this)));
				Viewer.StrengthBtn.onClick.Add (new EventDelegate (this, "on_strength_click", new EventData (this)));
				Viewer.AutoAddBtn.onClick.Add (new EventDelegate (this, "on_autoAdd_click", new EventData (this)));
				for (int i = 0; i < 5; i++) {
						Viewer.AddGoodsBtn[i].onClick.Add (new EventDelegate (this, "on_cardAddGood_click", new EventData (this)));
						// Each icon button carries its slot index as the event name, which
						// on_goodIcon_click matches against "0" to "4".
						Viewer.GoodsIconBtn[i].onClick.Add (new EventDelegate (this, "on_goodIcon_click", new EventData (this, i.ToString())));
				}
		}
		void on_cardAddGood_click()
		{
				if(animationBoo) return;
						if(strengthchoose == null){
								strengthchoose = new C_StrengthChoose();
								_root.MVCManagerInc.add_control("strengthchoose", strengthchoose);
						}
						// The picker receives the target's id and the live autoIds list itself,
						// not a copy.
						strengthchoose.Modeler.initData(goodInfo.getBackId(), autoIds, 2);
		}
		void on_goodIcon_click (EventData e)
		{
				if(animationBoo) return;
				for (int i = 0; i < 5; i++) {
						if (e.Name == i.ToString ()) {
								// Removing an entry shifts the later entries down one slot, so the
								// redraw compacts the icons toward slot 0.
								autoIds.RemoveAt (i);
								refreshSelectTreasures();
								break;
						}
				}
		}
		void on_return_click()
		{
				if(animationBoo) return;
				// markTag 4 reopens the squad screen; any other value shows the bag model again.
				if(markTag == 4)
				{
						_root.MVCManagerInc.add_control("C_Squad", null);
				}else{
						((object)_root.MVCManagerInc.get_model("C_Bag") as M_Bag).Show();
				}
				_root.MVCManagerInc.del_control("C_TreasureStrength");
		}
		void on_autoAdd_click()
		{
				if(animationBoo) return;
				autoIds.Clear();
				refreshSelectTreasures();
				// A null list means no candidates, and a tip is shown. Otherwise only the first
				// five sorted candidates are taken.
				List<Goods> add = HeroUtil.goodsListSort(_root.BagDataInc.getStrengthAddedTreasure(goodInfo.getBackId(), true), 1); //宝物加经验要等级从小排到大
				if (null != add) {
					int maxcnt = add.Count;
					for (int i= 0; i < maxcnt ; i++) {
							if(i < 5){
									autoIds.Add(add[i].getBackId());
							}else{
								break;
							}
					}
					refreshSelectTreasures();
				} else {
					SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10067));
				}
		}
		void on_strength_click()
		{
				if(animationBoo) return;
				// The level is captured before the request so the gain can be measured after the
				// reply.
				latestLevel = goodInfo.getStrengthlevel();
				SimpleJSON.JSONNode senddata = new SimpleJSON.JSONClass ();
				senddata ["code"] = "13-10";
				senddata ["data"] = new SimpleJSON.JSONClass ();
				senddata ["data"] ["user_item_id"] = goodInfo.getBackId ();
				SimpleJSON.JSONArray ids = new SimpleJSON.JSONArray () ;
				int idsLength = autoIds.Count;
				// An empty selection stops here with a tip. Otherwise the selection is cleared and
				// redrawn before the reply arrives.
				if(idsLength == 0){
						SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10068));
						return;
				}
				for(int i = 0; i < idsLength; i++){
						ids[i] = autoIds[i];
				}
				cardNum = idsLength;
				autoIds.Clear();
				refreshSelectTreasures();
				senddata ["data"] ["user_item_ids"] = ids ;
			
				_root.NetProxyInc.send_to_socket_php (senddata, true);
		}
		/////////////////////////////////////////////////////php
		void Php_13_10 (EventData _v)
		{
				// Only code 0 is handled; other statuses leave the screen as it is.
				int status = (_v.Data as SimpleJSON.JSONNode) ["code"].AsInt;
				if (status == 0) {
/////////////////////////////////////////////////局部刷新
						SimpleJSON.JSONNode content = (_v.Data as SimpleJSON.JSONNode) ["content"];
						_root.BagDataInc.analyseArrayDatas (content ["itemlist"].AsArray, false);
						_root.heroService.updateHeroList(content);
						_root.RefreshPurse (content ["purse"]);
						autoIds.Clear();
						refreshSelectTreasures();
						// The target is replaced with its refreshed bag entry so the new strength
						// level can be compared against latestLevel.
						goodInfo = _root.BagDataInc.getGoodsById(goodInfo.getId());
						StrengthSuccessAnimation();

				} 
		}
		///////////////////////////////////////////////
		public void onStrengthGoodsChooseReturn(List<string> selectids)
		{
				autoIds.Clear();
				// The picker's list becomes the selection, and the picker control is removed and
				// forgotten so the next add click creates a new one.
				autoIds = selectids;
				refreshSelectTreasures();
				_root.MVCManagerInc.del_control("strengthchoose");
				strengthchoose = null; 
		}
		public void setInfo (Goods good, int _markTag)
		{
				goodInfo = good;
				markTag = _markTag;
				Viewer.Icon.spriteName = goodInfo.getSmallIcon();
			// The star count drives the stars, while the icon background and name color come from
			// getColor.
			int color = good.getStars ();
						Viewer.IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(good.getColor());
				for(int i = 0; i < Viewer.Stars.Length; i++){
						if(color <= i){
								break;
						}
						Viewer.Stars[i].SetActive(true);
				}
				Viewer.Name.text = ColorBgUtil.getNameColorBgIndex(good.getColor()) + good.getName();
				Viewer.Quality.text = good.getQuality().ToString();
				Viewer.StrengthLv.text = "+" + good.getStrengthlevel();

				Viewer.CurBouns.text = good.getBouns ();
			
				SimpleJSON.JSONNode user = _root.UserInfo;
				Viewer.UserLevel.text = user ["level"];
				Viewer.UserName.text = user ["nickname"];
				Viewer.UserVip.text = user ["vip"];
				Viewer.UserCoin.text = user ["copper"];
				Viewer.UserGold.text = user ["gold"];
				// The bar is drawn with no pending exp; refreshSelectTreasures redraws it with the
				// selection's exp.
				refreshStrengthBar(0);
		}
		void refreshStrengthBar(int _cost)
		{
				// The sg_levelup row for the item's levelup id holds the exp needed per level
				// under keys "lv1", "lv2" and so on; the key used is strength level + 1.
				SimpleJSON.JSONNode tmp = _root.getData("sg_levelup", goodInfo.getLevelupId());
				if(null != tmp){
						int expNeed = tmp["lv"+ (goodInfo.getStrengthlevel() + 1)].AsInt;
						int curExp = goodInfo.getStrengthexp();
						// A full bar is 165 wide. For example, with expNeed 200, curExp 50 and a
						// pending cost of 100, the current width is 41 and the preview is 123. The
						// preview is set to 165 only once the raw width passes 180.
						int nextExp = (curExp + _cost) * 165 / expNeed;
						if(180 < nextExp){
								Viewer.NextExpBar.width = 165;
						}else{
								Viewer.NextExpBar.width = nextExp;
						}
						Viewer.CurExpBar.width = curExp * 165 / expNeed;
				}
		}
		void refreshSelectTreasures()
		{
			int selects = autoIds.Count;
				// This local shadows the field, so the loop leaves the target item untouched.
				Goods goodInfo;
				int cost = 0;
				int exp = 0;
				for (int i = 0; i < 5; i++) {
					if (i < selects) {
						goodInfo = _root.BagDataInc.getGoodsById(int.Parse (autoIds [i]));
						Viewer.AddGoodsIcons [i].gameObject.SetActive(true);
						Viewer.AddGoodsIcons [i].spriteName = goodInfo.getSmallIcon();
						Viewer.GoodsIconBg [i].spriteName = ColorBgUtil.getBgColor1ByIndex (goodInfo.getColor());
						// Each selected item adds its sell exp plus its accumulated strength exp,
						// and cost and exp are the same sum.
						cost += goodInfo.getSellexp() + goodInfo.getStrengthexps();
						exp += goodInfo.getSellexp() + goodInfo.getStrengthexps();
					} else {
							Viewer.AddGoodsIcons[i].gameObject.SetActive(false);	
					}	
				}
				// The coin cost is the exp total times 150. For example, 120 exp shows 18000.
				Viewer.CostCoin.text = (cost * 15 * 10).ToString();
				Viewer.GetExp.text = exp.ToString();
				refreshStrengthBar(exp);
		}
		void StrengthSuccessAnimation()
		{
				if(animationBoo) return;
				animationBoo = true;
				// The card animation is placed under the success panel, 40 units below center,
				// with one card per item sent. SuccessAnimation runs after CardTimeInvoke seconds.
				Transform animator = Instantiate(Viewer.CardAnimator) as Transform;
				animator.parent = Viewer.SuccessPanleObj;
				StrengthCombineAnimation card = animator.GetComponent<StrengthCombineAnimation>();
				animator.localPosition = new Vector3(0, -40, 0);
				animator.localScale = Vector3.one;
				card.init(cardNum);
				Invoke("SuccessAnimation", Viewer.CardTimeInvoke);
		}
		void SuccessAnimation(){
				int lv = goodInfo.getStrengthlevel();
				// If the level did not change, the screen is only redrawn and the lock released.
				if(lv == latestLevel){
						setInfo(goodInfo, markTag); 
						animationBoo = false;
						return;
				}
				Transform animator = Instantiate(Viewer.SuccessAnimator) as Transform;
				animator.parent = Viewer.SuccessPanleObj;
				animator.localPosition = Vector3.zero;
				animator.localScale = Vector3.one;
				EquipStrengthSuccess success = animator.GetComponent<EquipStrengthSuccess>();
				// The effect gets the gain and whether it exceeds one. For example, going from 3
				// to 5 gives init(2, true).
				success.init(lv - latestLevel, (1 < (lv - latestLevel)));
				latestLevel = lv;
				setInfo(goodInfo, markTag);
				animationBoo = false;
		}
		public	void Destroy ()
		{
				// Unsubscribing stops 13-10 replies reaching this model.
				EventCenter.instance().remove(this, "Php_13_10");
		}
}
