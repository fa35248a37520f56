using UnityEngine;

public class V_RankingWindow : MonoBehaviour {
	
	//总战力
	public UILabel FightPower;
	//铜钱
	public UILabel Copper;
	//总元宝
	public UILabel Gold;
	
	public MVCEventTrigger CloseBtn;
	
	
	//--------------------window-----------------
	//排行
	public UILabel Rankinglabel;
	//您的排行
	public UILabel Ranking;
	//您的...
	public UILabel OwnLabel;
	//您的结果
	public UILabel OwnTip;
	//星星显示
	public GameObject StarObj;
	
	//---------------------viewer---------------
	
	public MVCEventTrigger[] TabBtns;
	
	public UISprite LightBg;
	
	public UIScrollView ScrollView;
	
	public UIGrid Grid;
	
	//军团排行
	public Transform GuildRankItem;
	//副本挑战排行  
	public Transform CopyRankItem;
	//爬塔排行
	public Transform TowerRankItem;
	//竞技奖章排行
	public Transform ContestRankItem;
	//战力排行
	public Transform FightRankingItem;
	//灵兽排行 
	public Transform PetRankingItem;
	//竞技场排行
	public Transform ArenaRankingItem;
	//等级排行
	public Transform LevelRankingItem;
}
