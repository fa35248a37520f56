/*
 * Hero strengthening view that also plays the strengthen effects. When flag is true, Awake wires
 * the card button and the one-time and five-time soul buttons. A soul click spawns the soul-stone
 * effect under RoleIconObj, and a card click spawns the card effect under this transform. After
 * SoulTimeInvoke or CardTimeInvoke seconds, a success panel appears under SuccessPanleObj.
 * animationBoo stays raised for that whole span, so further clicks are dropped. The remaining
 * fields are references used by other code.
 */
using UnityEngine;
using System.Collections.Generic;

public class V_HeroStrength : MonoBehaviour {

    public MVCEventTrigger ReturnBtn;
    public MVCEventTrigger AddAutoBtn;
    public MVCEventTrigger CardStrengthBtn;
    public MVCEventTrigger JianghunStrengthBtn;
    public MVCEventTrigger JianghunFiveStrengthBtn;
    public GameObject[] Stars;
    public UITexture HeroIcon;
    public UISprite HeroIconBg;
    public GameObject CardStrengthObj;
    public GameObject JiangHunStrengthObj;
    public UISprite[] AddHeroIcons;
    public MVCEventTrigger[] CardAddHeroBtn;
    public MVCEventTrigger[] CardHeroIconBtn;
    public UISprite[] CardHeroIconBg;
    public MVCEventTrigger JianghunBtn;
    public MVCEventTrigger CardBtn;
    public UILabel StrenghtLv;
    public UILabel NewStrengthLv;
    public UILabel Hp;
    public UILabel Act;
    public UILabel PhDef;
    public UILabel MagDef;
    public UISprite CurStrengthenBar;
    public UISprite StrengthAfterBar;
    public GameObject StarHeroIconObj;
    public UISprite NationIcon;
    public UILabel CurHeroSoul;
    public UILabel NextNeedSoul;
    public UILabel CostCoin;
    public UILabel GetExp;
    public UILabel NextLv;
    public UILabel CardCostCoin;//卡牌 消耗金币
    public UILabel CardGetExp;//卡牌获得经验
    public Transform CardAnimator;//卡牌强化特效
    public Transform SoulAnimator;//灵魂石强化特效
    public Transform SuccessAnimator;//成功特效
    public float CardTimeInvoke;//卡牌强化 等待特效时间
    public float SoulTimeInvoke;//灵魂石强化 等待特效时间
    public Transform RoleIconObj;
    public Transform SuccessPanleObj;//成功界面父物体
	public UILabel Power;
    public UILabel Coin;
    public UILabel Gold;
    public UIGrid StarGrid;

    public bool flag;

    private bool animationBoo = false;//特效播放标识
    private static Dictionary<string, int> jx;
	
	private void Awake ()
    {
        // With flag false, none of the three strengthen buttons get handlers from this class.
        if (!flag) return;
        CardStrengthBtn.onClick.Add(new EventDelegate(this, "on_cardStrength_click", new EventData(this, null)));
        // Both soul buttons share one handler, and the EventData name "1" or "5" tells them apart.
        JianghunStrengthBtn.onClick.Add(new EventDelegate(this, "on_jianghunStrength_click", new EventData(this, "1")));
        JianghunFiveStrengthBtn.onClick.Add(new EventDelegate(this, "on_jianghunStrength_click", new EventData(this, "5")));
    }

    private void on_jianghunStrength_click(EventData e)
    {
        // Clicks during a running effect are ignored.
        if (animationBoo) return;
        // A name other than "1" or "5" does nothing.
        switch (e.Name)
        {
            case "1":
                strength(1);
                break;
            case "5":
                strength(5);
                break;
        }
    }

    private void on_cardStrength_click()
    {
        StrengthSuccessAnimation(false);
    }

    private void strength(int auto)
    {
        StrengthSuccessAnimation(true);
    }

    /// <summary>
    /// 强化成功特效
    /// </summary>
    private void StrengthSuccessAnimation(bool flag)
    {
        // animationBoo is raised here and lowered only in SuccessAnimation, so while an effect
        // runs any new request returns at once.
        if (animationBoo) return;
        animationBoo = true;
        Transform obj;
        // Here flag is the parameter, not the field: true picks the soul-stone effect, false the
        // card effect.
        if (flag)
        {
            obj = Instantiate(SoulAnimator) as Transform;
            // The parent is set before resetting local position and scale, so both are relative to
            // RoleIconObj.
            obj.parent = RoleIconObj;
            StrengthAnimation sa = obj.GetComponent<StrengthAnimation>();
            sa.init(false);
            obj.localPosition = Vector3.zero;
            obj.localScale = Vector3.one;
            // Invoke finds the method by its name string, so renaming SuccessAnimation means
            // updating this string too.
            Invoke("SuccessAnimation", SoulTimeInvoke);
        }
        else
        { 
            // The card effect is placed under the view's own transform rather than the role icon.
            obj = Instantiate(CardAnimator) as Transform;
            obj.parent = transform;
            StrengthCombineAnimation sc = obj.GetComponent<StrengthCombineAnimation>();
            obj.localPosition = Vector3.zero;
            obj.localScale = Vector3.one;
            sc.init(2);
            // The card path waits CardTimeInvoke seconds instead of SoulTimeInvoke.
            Invoke("SuccessAnimation", CardTimeInvoke);
        }
    }

    /// <summary>
    /// 成功 特效
    /// </summary>
    private void SuccessAnimation()
    {
        // Each success adds a new panel instance under SuccessPanleObj. This method does not
        // remove earlier ones.
        Transform successPanel = Instantiate(SuccessAnimator) as Transform;
        successPanel.parent = SuccessPanleObj;
        successPanel.localPosition = Vector3.zero;
        successPanel.localScale = Vector3.one;
        EquipStrengthSuccess able = successPanel.GetComponent<EquipStrengthSuccess>();
        able.init(1, false);
        // Lowering the flag here lets the strengthen buttons respond again.
        animationBoo = false;
    }
}
