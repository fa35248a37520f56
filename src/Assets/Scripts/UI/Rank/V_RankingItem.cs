using UnityEngine;
using SimpleJSON;


//排行榜条
public class V_RankingItem : MonoBehaviour
{
	public MVCEventTrigger IconClick;
	
	public UISprite Bg;
	
	public UISprite Icon;
	
	public UISprite IconBg;
	
	public UILabel Ranking;
	//Point 战力 key与值 名称战斗力   竞技显示队长  主角武将名    伙伴显示宠物名称  竞技场 名称与队长
	public UILabel MidLabel1;
	//FightPower 战力 value 名称数值   显示玩家等级 或者                           伙伴等级  
	
	public UILabel MidLabel2;
	//等级显示玩家名称 军团显示人数                                军团显示团长名称      竞技场主角名   伙伴主人名字
	
	public UILabel MidLabel3;
	//军团显示玩家名称
	
	public UILabel RightLabel1;
	//战力和等级  军团显示战力          竞技王排行 副本挑战排行 爬塔排行 显示战力 伙伴战力  校场排行  
	
	public UILabel RightLabel2;
	//军团显示军团名     竞技显示战力  伙伴显示主人名称             伙伴 显示宠物名称
}
