using UnityEngine;
using SimpleJSON;

public class V_LimitHero:ViewBase
{
		public UILabel	StartTime;//活动开始时间
		public UILabel	RemainTime;//活动剩余时间
		public UILabel	FreeTime;//转盘次数
		public UILabel	GoldCost;//转盘花费

		public MVCEventTrigger OpenInstructionBtn;//介绍按钮
		public MVCEventTrigger CloseInstructionBtn;//关闭按钮
		public MVCEventTrigger SureInstructionBtn;//确定按钮
		public GameObject InstructionPanel;//介绍面板

		public UILabel[] MyInfos;//自己的排名信息

		public Transform RankItem;//排名子物体
		public UIScrollView RankScrollView;

		public UIGrid RankGrid;//刷新使用的组件

		public UILabel[] Rank;//排行
		public UILabel[] RankRewards;//奖励描述

		public UILabel GetFiveStarts;

		public Transform HeroTexture;//贴图

		public MVCEventTrigger PreviousBtn;//上一个英雄按钮
		public MVCEventTrigger NextBtn;//下一个英雄按钮
		public Transform Hero;//临时英雄人物模型
		public UILabel heroName;//临时英雄名字
		public UISprite[] heroStarts;//临时英雄对应数量星星

		public MVCEventTrigger OneGodCard;//抽卡一次
		public MVCEventTrigger TenGodCard;//抽卡十次
		public MVCEventTrigger HandToTenBtn;//抽卡90次
		public MVCEventTrigger PreviewHeroBtn;//伙伴预览
		public MVCEventTrigger FreeGetBtn;//免费抽取
		public MVCEventTrigger GoldGetBtn;//花费钻石点召唤
		public MVCEventTrigger BuyGiftClose;//关闭按钮
		public Transform rewardMC;//抽卡奖励界面

		public Transform TipPanel;//切换伙伴对应的界面
		public GameObject ChouCard;//抽卡按钮界面
		public UILabel OneGodPrice;
		public UILabel TenGodOriginalPrice;
		public UILabel TenGodPrice;
		public UILabel GodNums;

		public UILabel Txt_Point;
		public UILabel Txt_Reward;
}
