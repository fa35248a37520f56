using UnityEngine;

/// <summary>
/// Has the same fields as V_SoulItem, plus the ward button, its rotation tween and two description
/// labels.
/// </summary>
public class V_Soul : MonoBehaviour {
    public UITexture DragonIcon;//龙魂图标
    public UILabel DragonName;//龙魂名称
    public UISprite DragonQautity;//龙魂品质
    public UILabel DouDianValue;//斗点
	public MVCEventTrigger Selected;//选中按钮
	public UISprite SelectedBg;//选中背景
	public UISprite ThisItemBg;//该条目的自身背景
	
	public TweenRotation tweenRotation;//守护按钮的动画
	public MVCEventTrigger Ward;//守护按钮  
	public MVCEventTrigger FightSoulIntroduce;//法术介绍按钮 
	public UILabel IntroduceDescription;
	public UILabel DragonDescription;
}
