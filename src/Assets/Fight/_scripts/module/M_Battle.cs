/*
 * Plays back one battle report. data_in stores the server JSON, and replay tears down the stage,
 * recreates the top banner and tokenises the report script with FightLexer. For story battles the
 * script first gets story dialogue spliced in. replay then hands the tokens to a new FightParse
 * whose parent is this model. The interpreter and its current state SM call back into the public
 * methods here to place cards, effects, map and dialogs, to wait, and to show or hide buttons and
 * power bars. clear is the teardown shared by init, replay and Destroy, and Destroy also restores
 * the global time scale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using Holoville.HOTween;

public class M_Battle : ModelBase
{
	/// <summary>
	/// Hides the base fields with the battle-specific view and controller; init uses both, so they
	/// must be assigned before init runs.
	/// </summary>
	public new V_Battle Viewer;
	public new C_Battle Controler;

	//战斗返回 {"code":0,"requestcode":"17-2","content":{"reporter":{"script":"...","allsoldiers":[...]},...}}
	public JSONNode BattleData;
	public string NowCode = string.Empty;
	public string PointId = string.Empty;
	/// <summary>
	/// When true, get_script wraps the script in story dialogue for PointId.
	/// </summary>
	public bool IsStory = false;

	//脚本解释器与当前状态
	public FightParse DTS;
	/// <summary>
	/// Current interpreter state; wait_second_yield calls back into it, so it must be set before
	/// any wait_second.
	/// </summary>
	public FightParseStateBase SM;

	public M_FightCard NowCard;
	public Vector3 NowCardPosition;
	/// <summary>
	/// Every card on the field; get_card searches it by side and seat, and clear destroys each
	/// entry.
	/// </summary>
	public List<M_FightCard> CardList = new List<M_FightCard>();
	public M_FightFx NowFx;
	public List<M_FightFx> FightFxList = new List<M_FightFx>();
	//掉落
	public List<M_FightFx> FxList = new List<M_FightFx>();
	public M_Dialog NowDialog;
	public List<M_Dialog> FightDialogList = new List<M_Dialog>();
	public M_FightSound NowSound;
	public List<M_FightSound> FightSoundList = new List<M_FightSound>();
	public M_FightMusic NowMusic;
	public M_FightMap NowBackGround;
	public M_FightYaoQianShu MoneyTree;
	public M_FightTop TopBanner;
	//结算窗口
	public List<ControlBase> NowShowWindowList = new List<ControlBase>();

	/// <summary>
	/// Reset to empty on every replay.
	/// </summary>
	public string LastOwnCardName = string.Empty;
	public int EliteSliverCoin;

	/// <summary>
	/// Creates the view first so the button references exist, then wires the skip and speed
	/// buttons; clear hides both until the script shows them.
	/// </summary>
	public virtual void init()
	{
		Controler.create_view();
		Viewer.BackwardBt.onClick.Add(new EventDelegate(this, "on_BackwardBt_click", new EventData(this)));
		Viewer.SpeedUpBt.onClick.Add(new EventDelegate(this, "on_SpeedUpBt_click", new EventData(this)));
		clear();
	}

	public virtual void set_data(string _code, JSONNode _pointId)
	{
		NowCode = _code;
		// A null stage node gives an empty PointId, which is what BattleStoryDecode then receives.
		PointId = _pointId == null ? string.Empty : _pointId.Value;
	}

	/// <summary>
	/// 收到战斗数据, 开始播放
	/// </summary>
	public virtual void data_in(EventData _ED)
	{
		BattleData = _ED.Data as JSONNode;
		// Every new report restarts playback from the beginning.
		replay();
	}

	/// <summary>
	/// 重新播放
	/// </summary>
	public virtual void replay()
	{
		// Result windows from the previous playback are destroyed first, so replaying from a
		// result screen starts on an empty stage.
		for (int i = 0; i < NowShowWindowList.Count; i++) {
			NowShowWindowList[i].Destroy();
		}
		NowShowWindowList.Clear();
		clear();
		LastOwnCardName = string.Empty;

		C_FightTop top = new C_FightTop();
		// The banner controller is removed and re-added under the same name, so each replay gets a
		// fresh banner instead of a second one.
		_root.MVCManagerInc.del_control("C_FightTop");
		_root.MVCManagerInc.add_control("C_FightTop", top);
		TopBanner = top.Modeler;

		FightLexer lexer = new FightLexer();
		lexer.run(get_script());
		// A new interpreter is built per replay; _root and _parent are set before std_in hands it
		// the tokens.
		DTS = new FightParse();
		DTS._root = _root;
		DTS._parent = this;
		DTS.std_in(lexer);
	}

	//脚本, 剧情战斗加上剧情对话
	private string get_script()
	{
		// Replace changes every match, so the victory dialogue lands before each "show win"; e.g.
		// "a show win" becomes StartStr + "a " + WinStr + "show win".
		string s = BattleData["content"]["reporter"]["script"].Value;
		if (IsStory) {
			BattleStoryDecode story = new BattleStoryDecode();
			story.ConnDBInc = _root.ConnDBInc;
			story.PointId = PointId;
			story.NowRound = (_root.MVCManagerInc.get_model("C_BattleProxy") as M_BattleProxy).NowRound;
			story.HeroName = _root.UserInfo["nickname"].Value;
			story.run();
			s = story.StartStr + s.Replace("show win", story.WinStr + "show win");
		}
		return s;
	}

	//清除场上所有对象
	private void clear()
	{
		// Coroutines stop first so a pending wait_second cannot call SM after the stage is gone.
		StopAllCoroutines();
		for (int i = 0; i < CardList.Count; i++) {
			CardList[i].Controler.Destroy();
		}
		if (NowCard != null) {
			NowCard.Controler.Destroy();
		}
		for (int i = 0; i < FightFxList.Count; i++) {
			destroy_fx(FightFxList[i]);
		}
		for (int i = 0; i < FightDialogList.Count; i++) {
			FightDialogList[i].Controler.Destroy();
		}
		for (int i = 0; i < FightSoundList.Count; i++) {
			FightSoundList[i].Controler.Destroy();
		}
		if (NowMusic != null) {
			NowMusic.Controler.Destroy();
		}
		if (NowBackGround != null) {
			NowBackGround.Controler.Destroy();
		}
		if (MoneyTree != null) {
			MoneyTree.Controler.Destroy();
		}
		// Lists and current references are emptied only after the destroy loops have used them;
		// FxList is cleared without destroying its entries here.
		CardList.Clear();
		FightFxList.Clear();
		FxList.Clear();
		FightDialogList.Clear();
		FightSoundList.Clear();
		NowCard = null;
		NowFx = null;
		NowDialog = null;
		NowSound = null;
		NowMusic = null;
		NowBackGround = null;
		MoneyTree = null;
		// Buttons and power bars start hidden; the script shows them as needed.
		hide_skipfight_bt();
		hide_speedup_bt();
		hide_toppower();
		hide_bottompower();
	}

	private void destroy_fx(M_FightFx fx)
	{
		// Null entries are ignored; elite panels are destroyed through the panel's own Controler
		// member, other effects only when they have a controller.
		if (fx == null) {
			return;
		}
		if (fx is M_FightElitePanel) {
			(fx as M_FightElitePanel).Controler.Destroy();
		} else if (fx.Controler != null) {
			fx.Controler.Destroy();
		}
	}

	public virtual void set_now_card(M_FightCard _card)
	{
		NowCard = _card;
		// Records the card's world position at the moment it becomes current; _card must not be
		// null.
		NowCardPosition = _card.Viewer.transform.position;
	}

	public virtual M_FightCard get_card(string _type, int _location)
	{
		// Linear search returning the first card with that side and seat, or null.
		for (int i = 0; i < CardList.Count; i++) {
			if (CardList[i].CardType == _type && CardList[i].Location == _location) {
				return CardList[i];
			}
		}
		return null;
	}

	//战报中的士兵 own=attacker enemy=defender
	public virtual JSONNode get_card_json(string _type, int _location)
	{
		// Any type other than "own" maps to defender; the first soldier with matching side and
		// site is returned, null when none.
		string side = _type == "own" ? "attacker" : "defender";
		foreach (JSONNode s in BattleData["content"]["reporter"]["allsoldiers"].Childs) {
			if (s["type"].Value == side && s["site"].AsInt == _location) {
				return s;
			}
		}
		return null;
	}

	public virtual void remove_fx_by_name(string _name)
	{
		// Walks backwards so RemoveAt does not shift unvisited entries; every effect with that
		// name is destroyed and also dropped from FxList.
		for (int i = FightFxList.Count - 1; i >= 0; i--) {
			M_FightFx fx = FightFxList[i];
			if (fx.Name == _name) {
				destroy_fx(fx);
				FxList.Remove(fx);
				FightFxList.RemoveAt(i);
			}
		}
	}

	public virtual void init_map()
	{
		// Replaces any existing background; the new map sits under the view's BackGround and
		// receives the view's TopPoint.
		if (NowBackGround != null) {
			NowBackGround.Controler.Destroy();
		}
		C_FightMap c = new C_FightMap();
		c.Build();
		c.create_view();
		c.Viewer.transform.parent = Viewer.BackGround;
		NowBackGround = c.Modeler;
		NowBackGround._parent = this;
		NowBackGround.TopPointPostion = Viewer.TopPoint;
	}

	/// <summary>
	/// 开战: 己方站好, 敌方从地图顶部进场
	/// </summary>
	public virtual void init_fight()
	{
		for (int i = 0; i < CardList.Count; i++) {
			M_FightCard card = CardList[i];
			// Enemy cards jump to the map's enemy point and tween linearly to OrPosition over the
			// map's Dtime; own cards, and all cards when no map exists, reset in place.
			if (card.CardType == "enemy" && NowBackGround != null) {
				card.Viewer.transform.position = NowBackGround.get_enemy_location_point();
				HOTween.To(card.Viewer.transform, NowBackGround.Dtime, new TweenParms().Prop("position", card.OrPosition).Ease(EaseType.Linear));
			} else {
				card.reset_location();
			}
		}
	}

	//地图移动完毕, 卡牌回到原位
	public virtual void finish_map_tween()
	{
		for (int i = 0; i < CardList.Count; i++) {
			CardList[i].reset_location();
		}
	}

	/// <summary>
	/// 下一回合: 向服务器请求
	/// </summary>
	public virtual void next_round()
	{
		M_BattleProxy proxy = _root.MVCManagerInc.get_model("C_BattleProxy") as M_BattleProxy;
		// Requests round NowRound + 1 for the same code; this model does not advance NowRound
		// itself.
		proxy.get_data(NowCode, proxy.NowRound + 1);
	}

	public virtual void play_camera_animation(string _name)
	{
		(Viewer.GetComponent("Animation") as Animation).Play(_name);
	}

	public virtual void wait_second(float _SecNum)
	{
		StartCoroutine(wait_second_yield(_SecNum));
	}

	public virtual IEnumerator wait_second_yield(float _SecNum)
	{
		// WaitForSeconds runs on scaled time, so at speed 2 a 1 second wait ends after 0.5 real
		// seconds; StopAllCoroutines in clear or skip cancels the callback.
		yield return new WaitForSeconds(_SecNum);
		SM.on_wait_second_callback();
	}

	public virtual void show_skipfight_bt()
	{
		Viewer.BackwardBt.gameObject.SetActive(true);
	}

	public virtual void hide_skipfight_bt()
	{
		Viewer.BackwardBt.gameObject.SetActive(false);
	}

	public virtual void show_speedup_bt()
	{
		Viewer.SpeedUpBt.gameObject.SetActive(true);
	}

	public virtual void hide_speedup_bt()
	{
		Viewer.SpeedUpBt.gameObject.SetActive(false);
	}

	/// <summary>
	/// 跳过: 跳到脚本中的 skip_fight_end
	/// </summary>
	public virtual void on_BackwardBt_click(EventData _ED)
	{
		// Does nothing unless skip_fight_end is found in lexerStack from lexerPoint on; pending
		// waits and any open dialog are cleared before the interpreter is flagged as skipping and
		// advanced.
		if (DTS == null || DTS.lexerStack.IndexOf("skip_fight_end", DTS.lexerPoint) < 0) {
			return;
		}
		hide_skipfight_bt();
		StopAllCoroutines();
		if (NowDialog != null) {
			NowDialog.Controler.Destroy();
		}
		DTS.IsSkipping = true;
		DTS.next();
	}

	public virtual void on_SpeedUpBt_click(EventData _ED)
	{
		// Toggles between normal and double speed.
		change_speed(Time.timeScale > 1f ? 1f : 2f);
	}

	public virtual void change_speed(float _v)
	{
		// Time.timeScale is global, so every scaled timer speeds up too; the sprite name comes
		// from the value, e.g. 2 gives "speed_2".
		Time.timeScale = _v;
		Viewer.SpeedUpPic.spriteName = "speed_" + _v;
	}

	public virtual void show_toppower()
	{
		Viewer.TopPowerMc.gameObject.SetActive(true);
	}

	public virtual void hide_toppower()
	{
		// Hiding a bar also hides its first-strike marker.
		Viewer.TopPowerMc.gameObject.SetActive(false);
		Viewer.TopPowerFirst.gameObject.SetActive(false);
	}

	public virtual void set_toppower(string _v)
	{
		Viewer.TopPower.text = _v;
	}

	public virtual void set_toppower_first()
	{
		// The top and bottom first-strike markers exclude each other: setting one hides the other.
		Viewer.TopPowerFirst.gameObject.SetActive(true);
		Viewer.BottomPowerFirst.gameObject.SetActive(false);
	}

	public virtual void show_bottompower()
	{
		Viewer.BottomPowerMc.gameObject.SetActive(true);
	}

	public virtual void hide_bottompower()
	{
		Viewer.BottomPowerMc.gameObject.SetActive(false);
		Viewer.BottomPowerFirst.gameObject.SetActive(false);
	}

	public virtual void set_bottompower(string _v)
	{
		Viewer.BottomPower.text = _v;
	}

	public virtual void set_bottompower_first()
	{
		Viewer.BottomPowerFirst.gameObject.SetActive(true);
		Viewer.TopPowerFirst.gameObject.SetActive(false);
	}

	public virtual void Destroy()
	{
		for (int i = 0; i < NowShowWindowList.Count; i++) {
			NowShowWindowList[i].Destroy();
		}
		clear();
		// Resets the global time scale so a sped-up battle does not leave the rest of the game
		// running fast.
		Time.timeScale = 1f;
	}
}
