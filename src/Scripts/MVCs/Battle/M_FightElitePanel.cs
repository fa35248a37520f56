/*
 * Drives the elite-battle revive panel. init wires the confirm and start buttons, and run places a
 * revive button over each own slot whose card has died. Clicking one stores that slot's hero id
 * and button, then opens the confirm panel. Confirming registers Php_17_7 with EventCenter and
 * sends a 17-7 request carrying the hero id; the Php_17_7 handler adds 200 to the parent's
 * EliteSliverCoin and removes the stored button. The start button tears the panel down through the
 * controller and advances the parent's DTS.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class M_FightElitePanel : M_FightFx {

	// 父类反射
	public M_Battle _parent;

	// 自身对象
	public V_FightElitePanel Viewer;

	// 控制反射对象
	public C_FightElitePanel Controler;

	// 已选择的英雄ID
	public string NowSelectHeroId = string.Empty;

	// 现在被点击的复活按钮
	public V_Revive NowReviveButton;

	// 复活按钮
	public List<V_Revive> ReviveList;

	/// <summary>
	/// 初始化
	/// </summary>
	public virtual void init()
	{
		Controler.create_view ();
		// The confirm panel starts hidden by reusing the cancel handler, which ignores its
		// argument, so null is passed.
		this.on_ConfirmPanelCancelBt_click (null);
		Viewer.ConfirmPanelOkBt.onClick.Add (new EventDelegate (this, "on_ConfirmPanelOkBt_click", new EventData (this)));
		Viewer.ConfirmPanelCancelBt.onClick.Add (new EventDelegate (this, "on_ConfirmPanelCancelBt_click", new EventData (this)));
		Viewer.ConfirmPanelCloseBt.onClick.Add (new EventDelegate (this, "on_ConfirmPanelCloseBt_click", new EventData (this)));
		Viewer.StartBattleBt.onClick.Add (new EventDelegate (this, "on_StartBattleBt_click", new EventData (this)));
	}

	/// <summary>
	/// 开始运行
	/// </summary>
	public virtual void run()
	{
		this.create_revive ();
	}

	/// <summary>
	/// 创建复活按钮
	/// </summary>
	public virtual void create_revive()
	{
		this.ReviveList = new List<V_Revive>();
		// Scans own slots 0 to 5. Only slots reported as "die" get a button, so empty slots and
		// living cards get none.
		for (var ii = 0; ii < 6; ii++) {
			if (is_card_live(ii) == "die") {

				var o = UnityEngine.GameObject.Instantiate (Viewer.RevivePreb) as UnityEngine.Transform;
				o.parent =Viewer.transform;
				// Each button sits at the world position of the matching own slot in the parent's
				// LocationOwn.
				o.position = this._parent.Viewer.LocationOwn[ii].position;
				o.localScale = new UnityEngine.Vector3(1,1,1);
				V_Revive script = o.GetComponent("V_Revive") as V_Revive;
				this.ReviveList.Add (script);
				// The EventData carries the button as sender and the slot's hero id as name, and
				// on_ReviveBt_click reads both back.
				script.ReviveBt.onClick.Add(new EventDelegate(this,"on_ReviveBt_click",new EventData(script,this.get_hero_id(ii))));
			}
		}
	}

	/// <summary>
	/// 卡牌是否活着  die/no card/live
	/// </summary>
	public virtual string is_card_live(int i)
	{
		var card = this._parent.get_card_json ("own",i);
		if (card == null) {
			return "no card";
		}
		// Only health strictly below zero counts as dead, so a card at health 0 returns "live".
		if (card ["health"].AsInt < 0) {
			return "die";
		}
		return "live";
	}

	private string get_hero_id(int _site)
	{
		// Finds the attacker entry whose site equals the slot. With no match the hero id is empty.
		var all = this._parent.BattleData["content"]["reporter"]["allsoldiers"];
		foreach(JSONNode jOut in all.Childs){
			if (jOut ["type"].Value == "attacker" && jOut ["site"].AsInt == _site) {
				return jOut ["hero_id"].Value;
			}
		}
		return string.Empty;;
	}

	public virtual void on_ReviveBt_click(EventData _ED){
		// Overwrites any earlier selection, so only the last clicked button is the one confirmed.
		this.NowSelectHeroId = _ED.Name;
		this.NowReviveButton = _ED.Sender as V_Revive;
		Viewer.ConfirmPanel.active = true;
		Viewer.EliteSliverCoin.text = _root.getLanguageByCode(10023) + this._parent.EliteSliverCoin.ToString () + _root.getLanguageByCode(10014);;
	}

	public virtual void on_ConfirmPanelOkBt_click(EventData _ED){
		// The request uses NowSelectHeroId and the reply handler uses NowReviveButton, so both
		// must still refer to the clicked slot when the reply arrives.
		this.get_data_17_7 ();
		this.on_ConfirmPanelCancelBt_click (null);
	}

	/// <summary>
	/// On_s the confirm panel cancel bt_click.
	/// </summary>
	public virtual void on_ConfirmPanelCancelBt_click(EventData _ED){
		Viewer.ConfirmPanel.active = false;
	}

	public virtual void on_ConfirmPanelCloseBt_click(EventData _ED){
		this.on_ConfirmPanelCancelBt_click (null);
	}

	public virtual void on_StartBattleBt_click(EventData _ED){
		Controler.Destroy();
		this._parent.DTS.next ();
	}

	public virtual void Destroy(){
		// Unregisters the reply listener, then removes any revive buttons still alive. Entries
		// already destroyed by Php_17_7 compare equal to null and are skipped.
		EventCenter.instance().remove (this,"Php_17_7");
		for (var i = 0; i < ReviveList.Count; i++) {
			if(ReviveList[i] != null){
				GameObject.Destroy(ReviveList[i].gameObject);
			}
		}
	}

	public virtual void get_data_17_7()
	{
		// The listener is registered before sending so that the reply reaches Php_17_7.
		EventCenter.instance().asyn_add (this, "Php_17_7");
		this.get_battle_data_17_7 ();
	}

	public virtual void get_battle_data_17_7()
	{
		var data = new JSONClass();
		data["code"] = "17-7";
		data["data"] = new JSONClass();
		data["data"]["hero_id"] = this.NowSelectHeroId;
		this._root.NetProxyInc.send_to_socket_php(data, true);
	}

	public virtual void Php_17_7(EventData _ED){
		// Each successful revive adds 200 to the parent's EliteSliverCoin, the value shown in the
		// confirm text.
		this._parent.EliteSliverCoin += 200;
		GameObject.Destroy (this.NowReviveButton.gameObject);
	}
}
