using UnityEngine;

public class V_PointDifficult : MonoBehaviour
{    
    public MVCEventTrigger CloseBtn;   

    public UILabel Name;//节点名称
    public UISprite Icon;//节点头像
    public UISprite IconBg;//节点头像背景
    public UISprite BossTag;//bosstag

    public UILabel TodayNums;//今日挑战次数
    public UILabel CostPhy;//消耗体力数
    public UISprite[] Stars;//三个星级 是否点亮
    public UISprite BgObj;//底部背景，根据掉落和开放难度数量调整大小

    public UISprite DiffBgObj;//三个难度层次的背景

    public Transform TopObj;//头像，名称等icon的transform移动位置
    public Transform DropObj;//掉落道具显示
    public Transform[] DiffObjs;//三个难度

    public UIGrid Grid;
    public UILabel[] Coppers;//金币奖励数量
    public UILabel[] Souls;//将魂奖励数量
    public UILabel[] Maxfights;//今日挑战次数
    public UILabel[] MulpTimes;//扫荡结束时间
    

    public MVCEventTrigger[] Fight;//挑战按按钮
    public MVCEventTrigger[] MupFight;//扫荡战斗按钮
    public GrayColor[] Gray;//不允许挑战的难度等级
    public UISprite[] DiffStars;//第二第三是否点亮

    public Transform RewardMC;//奖励物品容器
    public UIGrid RewardGrid;//奖励物品排列

    public GameObject ResetObj;
    public MVCEventTrigger ResetBtn;

    public MVCEventTrigger ConfirmResetBtn;
    public MVCEventTrigger CancelResetBtn;

    public UILabel Tips;

}
