/*
 * Holds references for the PvP win screen: reward and name labels, open and closed transforms for
 * three boxes, bright and gray variants of three buttons, reward icon triggers with their
 * highlight objects, rob result markers, atlases, money effects and sound. It has no logic.
 */
using UnityEngine;

public class V_PvpWin : MonoBehaviour
{
	public UILabel GotSilver;
	public UILabel GotExp;
	public UILabel PowerReduce;   //精力
	public UILabel MyName;
	public UILabel EnemyName;
	public UILabel MyFightPoint;
	public UILabel EnemyFightPoint;
	public MVCEventTrigger EnemyHerosBtn;
	public MVCEventTrigger SendFightReportBtn;
	public MVCEventTrigger ReplayBtn;
	public MVCEventTrigger ConfirmBtn;
	/// <summary>
	/// Each box has a separate open and closed transform, so changing a box's state means switching
	/// which of the two is visible, not editing one object.
	/// </summary>
	public Transform LeftBoxOpenT;
	public Transform MiddleBoxOpenT;
	public Transform RightBoxOpenT;
	public Transform LeftBoxCloseT;
	public Transform MiddleBoxCloseT;
	public Transform RightBoxCloseT;
	/// <summary>
	/// Every button comes as a bright and a gray transform pair, so a button's state is shown by
	/// choosing which object of the pair to display.
	/// </summary>
	public Transform BrightBtnT;
	public Transform GrayBtnT;
	public Transform BrightArenaBtnT;     //竞技场
	public Transform GrayArenaBtnT;
	public Transform BrightRobBtnT;     // 争夺 
	public Transform GrayRobBtnT;
	public Transform ArenaPieceT;     //竞技场碎片
	public Transform RobPeiceT;          //争夺碎片
	/// <summary>
	/// Nothing in this class ties SelectOneRewards to SelectedStateT, so any pairing of an icon
	/// with its highlight by index is up to the code that uses them.
	/// </summary>
	public MVCEventTrigger[] SelectOneRewards;       //奖励物品图标
	public Transform[] SelectedStateT;      //物品背景高亮效果
	public Transform DarkT;          //争夺黑幕
	public Transform RobSuccessT;   //争夺成功字样
	public Transform RobFailedT;    // 争夺失败字样
	public UILabel RobGoodsName;   //争夺到的的物品名称
	public MVCEventTrigger SendFightReportBtn2;   //分享
	public MVCEventTrigger RobOnceTime;    //争夺一次
	public UIAtlas[] Atlas;            //宝箱使用的图集
	public UIAtlas HeroBgAtlas;     //武将头像使用的图集
	public UIPlaySound PvpWinMusic;
	
	public Transform[] MoneyEffects;
	public Transform RewardItemT;
	public Transform[] RewardParents;
}
