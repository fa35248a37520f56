using UnityEngine;

/// <summary>
/// A subset of V_Soul with the same field names and types.
/// </summary>
public class V_SoulItem : MonoBehaviour {
    public UITexture DragonIcon;//龙魂图标
    public UILabel DragonName;//龙魂名称
    public UISprite DragonQautity;//龙魂品质
    public UILabel DouDianValue;//斗点
	public MVCEventTrigger Selected;//选中按钮
	public UISprite SelectedBg;//选中背景
	public UISprite ThisItemBg;//该条目的自身背景
}
