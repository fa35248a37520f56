/*
 * Shows one battle effect. run waits DelayTime seconds when that is positive, then run2 creates
 * the view for FxName and places it at Postion, jittered if IsRandomPosition is set. It then
 * parents the view to BloodLayer or NormalLayer, fills labels or two sprites, and optionally
 * rotates it. A linear HOTween of Dtime seconds moves it to ToPosition or holds it at Postion; on
 * completion the effect is destroyed, unless it is a "diaoluo" drop, which stays in the parent's
 * FxList. Callers set the fields, and set_tween or set_roation, before run.
 */
using System;
using UnityEngine;

public class M_FightFx : ModelBase
{

	//父类反射
	public M_Battle _parent;
	
	//自身对象
	public V_FightFx Viewer;
	
	//控制反射对象
	public C_FightFx Controler;

	public string Name = string.Empty;

	public string FxName = string.Empty;

	//定位坐标
	public UnityEngine.Vector3 Postion;

	//1字对应内容
	public string Text1 = string.Empty;

	//2字对应内容
	public string Text2 = string.Empty;

	//3字对应内容
	public string Text3 = string.Empty;

	// 是否可以旋转
	public bool IsCanRotation = false;

	public UnityEngine.Vector3 OrFace;

	//间隔时间
	public float Dtime = 1.5f;

	//是否是落下
	public bool IsTween = false;

	// 目标坐标
	public UnityEngine.Vector3 ToPosition;

	public UnityEngine.Transform BloodLayer;
	public UnityEngine.Transform NormalLayer;

	//闪烁的间隔
	public float DelayTime = -1;

	//是否有随机坐标
	public bool IsRandomPosition = false;

	//屌爆是头像
	public string DiaoBaoPicName = string.Empty;

	//屌爆是名字
	public string SkillName = string.Empty;

	//爆炸单独的动画名字
	public string AnimationName = string.Empty;

	public virtual void init()
	{
		
	}

	/// <summary>
	/// Makes run2 tween toward _p instead of holding still, so it must be called before run.
	/// </summary>
	public virtual void set_tween(UnityEngine.Vector3 _p){
		ToPosition = _p;
		IsTween = true;
	}

	/// <summary>
	/// OrFace is combined with ToPosition in run2 to compute the rotation.
	/// </summary>
	public virtual void set_roation(UnityEngine.Vector3 _face)
	{
		OrFace = _face;
		IsCanRotation = true;
	}

	/// <summary>
	/// 运行
	/// </summary>
	public virtual void run()
	{
		// The default DelayTime of -1 runs immediately.
		if (this.DelayTime > 0) {
			Invoke ("run2",DelayTime);
		} else {
			this.run2();
		}
	}

	public virtual void run2()
	{
		Controler.create_view (this.FxName);
		if (this.Name == string.Empty) {
			this.Name = this.FxName;
		}
		if (IsRandomPosition) {
			// Each axis offset is rand_int(-10,10)/100, so a draw of 7 moves x by 0.07. z is left
			// unchanged.
			Postion = new UnityEngine.Vector3(DalnolixStd.rand_int(-10,10) / 100f +Postion.x,DalnolixStd.rand_int(-10,10) / 100f + Postion.y,Postion.z);
		}
		Viewer.transform.position = Postion;
		// The blood layer is used only when BloodLayer is assigned and FxName contains
		// "bloodeffect"; otherwise the view goes to NormalLayer.
		if (BloodLayer != null && FxName.IndexOf ("bloodeffect") != -1) {
			Viewer.transform.parent = BloodLayer;
		} else {
			Viewer.transform.parent = NormalLayer;
		}
		show_text ();
		if (FxName.Equals ("diaoluo")) {
			// Drop effects are kept in the parent's FxList because finish_tween does not destroy
			// them.
			_parent.FxList.Add (this);
		}
		if (DiaoBaoPicName != string.Empty) {
			diao_bao_show (DiaoBaoPicName);
		}
		//旋转
		if (IsCanRotation) {
			// Zeroing z keeps the rotation in the XY plane. It turns the direction toward OrFace
			// into the direction toward ToPosition.
			var faceVector = this.OrFace - Viewer.transform.position;
			var ToVector = this.ToPosition - Viewer.transform.position;
			faceVector.z = 0;
			ToVector.z = 0;
			var faceRotation = UnityEngine.Quaternion.FromToRotation (faceVector, ToVector);
			Viewer.transform.rotation = faceRotation;
		}
		if (IsTween) {
			Holoville.HOTween.HOTween.To(Viewer.transform, this.Dtime,new Holoville.HOTween.TweenParms().Prop("position", ToPosition).Ease(Holoville.HOTween.EaseType.Linear).OnComplete(finish_tween));
		} else {
			// Tweening to the current position does not move the effect, but it still delays
			// finish_tween by Dtime (1.5 s by default).
			Holoville.HOTween.HOTween.To(Viewer.transform, this.Dtime,new Holoville.HOTween.TweenParms().Prop("position", Postion).Ease(Holoville.HOTween.EaseType.Linear).OnComplete(finish_tween));
		}
		if (AnimationName != string.Empty) {
			var o =Viewer.HashMap["buffword"].GameObj.GetComponent("Animator") as UnityEngine.Animator;
			o.Play(AnimationName);
		}
	}

	private void diao_bao_show(string _v)
	{
		// Uses Map slots 0 and 1, the same slots show_text fills for Text1 and Text2.
		UnityEngine.SpriteRenderer sp1 =Viewer.Map[0].GameObj.GetComponent("SpriteRenderer") as UnityEngine.SpriteRenderer;
		sp1.sprite = SceneConfig.instance().LoadSprite("DialogHead/" + _v,"Battle");
		UnityEngine.SpriteRenderer sp2 =Viewer.Map[1].GameObj.GetComponent("SpriteRenderer") as UnityEngine.SpriteRenderer;
		sp2.sprite = SceneConfig.instance().LoadSprite("SkillName/" + this.SkillName,"Battle");
	}

	private void show_text()
	{
		if (Text1 != string.Empty) {
			var u = Viewer.Map[0].GameObj.GetComponent("UILabel") as UILabel;
			u.text = Text1;
		}
		if (Text2 != string.Empty) {
			var u = Viewer.Map[1].GameObj.GetComponent("UILabel") as UILabel;
			u.text = Text2;
		}
		if (Text3 != string.Empty) {
			var u = Viewer.Map[2].GameObj.GetComponent("UILabel") as UILabel;
			u.text = Text3;
		}
	}

	private void finish_tween()
	{
		if (this.FxName != "diaoluo") {
			Controler.Destroy();
		}
	}

}
