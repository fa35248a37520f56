/*
 * Keeps the battle state of one fight card and drives its view: card type, slot, original
 * position, name, blood bar, power pips, head sprite and buff effects. init must run first,
 * because it creates the Buff dictionary and the view that the other methods use. set_type places
 * the view under the parent battle's enemy or own container. set_location adds the card to the
 * parent's CardList only when its slot is free. Buff effects are stored by name, and Destroy
 * removes them all.
 */
using System.Collections.Generic;

public class M_FightCard : ModelBase {

	// 父类反射
	public M_Battle _parent;

	// 自身对象
	public V_FightCard Viewer;

	// 控制反射对象
	public C_FightCard Controler;

	public string CardType = "own";

	public string Id = string.Empty;

	public int Location = -1;

	public Dictionary<string,M_FightFx> Buff;

	public UnityEngine.Vector3 OrPosition;

	private bool IsNotShowPower = false;

	public virtual void init() { 
		Buff = new Dictionary<string, M_FightFx>();
		Controler.create_view();
		this.Viewer.KuanMc.active = false;
	}

	/// <summary>
	/// 增加特效
	/// </summary>
	/// <param name='fxName'>
	/// Fx name.
	/// </param>
	public virtual void buff_fx_add(string fxName){
		// A name that is already present is ignored, so adding the same effect twice keeps only
		// one view.
		if (!Buff.ContainsKey(fxName)) {
			var c = new C_FightFx ();
			c.Build();
			Buff [fxName] = c.Modeler;
			Buff [fxName].Controler.create_view (fxName);
			Buff [fxName].Viewer.transform.parent = Viewer.BuffMc;
			Buff [fxName].Viewer.transform.localPosition = new UnityEngine.Vector3(0,0,0);
		}
	}

	public virtual void buff_fx_delete(string fxName){
		if (Buff.ContainsKey(fxName)) {
			Buff [fxName].Controler.Destroy();
			Buff.Remove(fxName);
		}
	}

	public virtual void buff_fx_clear(string fxNames){
		// The keys are copied first, because removing entries from Buff while looping over it
		// directly would break the enumeration.
		var ks = new List<string>(Buff.Keys);
		foreach(var k in ks){
			// Keys are matched as substrings of fxNames: with "burn,stun", the keys "burn" and
			// "stun" stay and "poison" is destroyed.
			if (fxNames.IndexOf(k) == -1) {
				Buff[k].Controler.Destroy();
				Buff.Remove(k);
			}
		}
	}

	/// <summary>
	/// 头像换皮肤
	/// </summary>
	public virtual void change_head(string _name){
		// The name and a comma are appended on every call, so the parent's string grows, for
		// example to "a,b,".
		this._parent.LastOwnCardName += _name + ",";
		Viewer.HeadTexture.sprite = SceneConfig.instance().LoadSprite("FightHead/" + _name,"Battle");
		Viewer.HeadHighLightTexture.sprite = SceneConfig.instance().LoadSprite("FightHead/" + _name,"Battle");
	}

	/// <summary>
	/// 神兵界面，头像固定大小倍率
	/// </summary>
	/// <param name="_name"></param>
	public virtual void change_bighead(string _name)
	{
		this._parent.LastOwnCardName += _name + ",";
		Viewer.HeadTexture.sprite = SceneConfig.instance().LoadSprite("FightHead/" + _name,"Battle");
		Viewer.HeadHighLightTexture.sprite = SceneConfig.instance().LoadSprite("FightHead/" + _name, "Battle");
		Viewer.HeadTexture.transform.localScale = new UnityEngine.Vector3(1.4f, 1.4f, 1);
	}

	/// <summary>
	/// 换背景底
	/// </summary>
	public virtual void change_background(string _name){
	}

	/// <summary>
	/// 播放动画
	/// </summary>
	public virtual void play_animation(string _name){
		Viewer.animation.Play (_name);
	}

	/// <summary>
	/// 设置坐标点
	/// </summary>
	public virtual void set_location(int _i,UnityEngine.Vector3 _v){
		// If the slot for this card type is already taken, this card destroys itself through its
		// controller and is never listed.
		if (_parent.get_card (this.CardType, _i) == null) {
			this.Location = _i;
			Viewer.transform.position = _v;
			this.OrPosition = _v;
			//加到BTL的名单
			this._parent.CardList.Add (this);
		} else {
			this.Controler.Destroy();
		}
	}

	/// <summary>
	/// 重置坐标位置
	/// </summary>
	public virtual void reset_location(){
		Viewer.transform.position = this.OrPosition;
	}

	/// <summary>
	/// 阵型类型
	/// </summary>
	public virtual void set_type(string _l){
		CardType = _l;
		if (CardType == "enemy") {
			this.Viewer.transform.parent = _parent.Viewer.EnemyContentMc;
		}else{
			this.Viewer.transform.parent = _parent.Viewer.ContentMc;
		}
	}

	/// <summary>
	/// 名字
	/// </summary>
	public virtual void set_name(string _v){
		Viewer.NameLabel.text = _v;
	}

	/// <summary>
	/// 血条
	/// </summary>
	public virtual void set_blood(float _n){
		// The bar is 104 wide at full blood, so 0.5 gives a width of 52.
		this.Viewer.Blood.width = System.Convert.ToInt32(104f * _n);
	}

	/// <summary>
	/// 能量条
	/// </summary>
	public virtual void set_power(int _n){
		// Up to four pips are shown. Four or more also shows the power picture, and above four
		// shows a label: 6 gives four pips, the picture and "+ 6".
		hide_all_power ();
		if (_n > 0 && !IsNotShowPower) {
			int i = 0;
			if (_n > 4) {
				i = 4;
			} else {
				i = _n;
			}
			for(var s = 0;s < i; s++){
				Viewer.PowerMc[s].active = true;
			}
			if (_n >= 4) {
				Viewer.PowerPicMc.active = true;
			}

			if (_n > 4) {
				Viewer.PowerNum.active = true;		
				Viewer.PowerNumLabel.text = "+ " + _n;
			}
		}
	}

	/// <summary>
	/// 比例
	/// </summary>
	public virtual void set_scale(float _v){
		Viewer.transform.localScale = new UnityEngine.Vector3(_v,_v,1);
	}

	//隐藏全部的power
	private void hide_all_power(){
		for (var i = 0; i < 4; i++) {
			Viewer.PowerMc [i].active = false;
			Viewer.PowerMc [i].active = false;
		}
		Viewer.PowerPicMc.active = false;
		Viewer.PowerNum.active = false;
	}

	public virtual void Destroy(){
		// The keys are snapshotted, because buff_fx_delete removes entries from Buff.
		var a = new List<string> ();
		var ks = Buff.Keys;
		foreach (var k in ks) {
			a.Add(k);
		}
		for (var i = 0; i < a.Count; i++) {
			this.buff_fx_delete (a [i]);
		}
	}
}
