/*
 * Fills a popup for one hero with the portrait, the lit stars and five stats before and after
 * advancing. On close it sends checkNextNode and removes itself. initData must be called before
 * the close button can fire, because it registers the handler.
 */
using System.Collections.Generic;
using UnityEngine;


public class HeroAdvanceSuccess : MonoBehaviour 
{
	public UITexture RoleIcon;
	public GameObject[] Stars;//1-5
	public MVCEventTrigger CloseBtn;
	public UILabel[] OldProperty;
	public UILabel[] NewProperty;
	
	private MainCore _root;

	public void initData(Hero heroinfo,MainCore root)
	{
		_root = root;
		CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click",new EventData(this,null)));
		
		RoleIcon.mainTexture = SceneConfig.instance().LoadTexture("DialogHead/"+heroinfo.getQuanjiangpic2(),"GeneralsAdvanced");
		RoleIcon.MakePixelPerfect();
		
		// Only the first getStars() entries are switched on, and none are switched off. The loop
		// is bounded by the array length, so a higher star count cannot index past the end.
		int starNum = heroinfo.getStars();
		int allStar = Stars.Length;
		for(int i=0;i<allStar;i++)
		{
			if(i < starNum)
				Stars[i].SetActive(true);
		}
		
		List<Hero> herolist =  _root.heroService.getAllHerosPositionGreaterThanZero();
		
		//进阶后的数据
		heroinfo.setForwardlevel(heroinfo.getForwardlevel()+1);
		// The forward level is one higher only while the new stats are computed with the false
		// flag. The decrement that follows restores heroinfo before the old stats are read, so the
		// caller's hero ends unchanged.
		NewProperty[0].text = heroinfo.getForwardlevel().ToString();
		NewProperty[1].text = HeroUtil.caculate_hp(heroinfo,herolist,false).ToString();
		NewProperty[2].text = HeroUtil.caculate_atk(heroinfo,herolist,false).ToString();
		NewProperty[3].text = HeroUtil.caculate_def(heroinfo,herolist,false).ToString();
		
		NewProperty[4].text = HeroUtil.caculateMagicDef(heroinfo,herolist,false).ToString();
		//--背包传来的数据
		heroinfo.setForwardlevel(heroinfo.getForwardlevel()-1);
		OldProperty[0].text = heroinfo.getForwardlevel().ToString();
		OldProperty[1].text = HeroUtil.caculate_hp(heroinfo,herolist).ToString();
		OldProperty[2].text = HeroUtil.caculate_atk(heroinfo,herolist).ToString();
		OldProperty[3].text = HeroUtil.caculate_def(heroinfo,herolist).ToString();
		OldProperty[4].text = HeroUtil.caculateMagicDef(heroinfo,herolist).ToString();
	}
	
	
	//关闭弹出层 返回上一级 
	private void on_close_click()
	{			
		// checkNextNode is sent before the popup's GameObject is destroyed.
		EventCenter.instance().asyn_send(this,"checkNextNode",null);
		
		DestroyObject(gameObject);
	}
}
