/*
 * Inspector-assigned NGUI references for the famous general screen. They cover the triggers that
 * open the achievement and list views, labels for names, star count, experience, fight point and
 * currencies, grids with their item templates, scroll views, the centering helper, tweens and
 * effect transforms.
 */
using UnityEngine;

public class V_FamousGeneral : MonoBehaviour
{
    public MVCEventTrigger GeneralAchi = null;
    public MVCEventTrigger GeneralList = null;
    public Transform Showopen = null;
    public UILabel PlusGeneralName = null;
    public UILabel GeneralName = null;
    public UILabel GeneralStarNum = null;
    public Transform GeneralItem = null;
    public UIGrid GeneralGrid = null;
    public UIScrollView ScrollView = null;
    public UICenterOnChild CenterOnChild = null;
    public UISlider Slider = null;
    public UILabel ExpPercent = null;
    public UIGrid GoodsGrid = null;
    public Transform GoodsItem = null;
    public UIGrid LevelPlusGrid = null;
    public Transform PlusItem = null;
    public UIScrollView GoodsScrollView = null;
    public MVCEventTrigger OneKeyFavor = null;
    public UILabel FightPoint = null;
    public UILabel Endurance = null;
    public UILabel Silver = null;
    public UILabel Coin = null;
    public UILabel LevelupPercent = null;
    public UIScrollView LevelPlusScrollView = null;
    /// <summary>
    /// Tweens and effect transforms are only held here; nothing in this class plays or moves them.
    /// </summary>
    public TweenPosition Tp = null;
    public Transform Effect = null;

    public UISprite FlyKuang = null;

    public TweenPosition EffectStar = null;

    public Transform MoveTarget = null;
    public Transform LevelPlusEffect = null;
    //新手指引箭头
    public Transform HintT = null;
    /// <summary>
    /// Array lengths are whatever the Inspector assigns; this class sets no size.
    /// </summary>
    public SquadHeroBgDragOn[] DragOn = null;
    public UISprite[] SeniorHeroBg = null;
    public UISprite[] LowHeroBg = null;

    public Transform NoneObj = null;
    
}
