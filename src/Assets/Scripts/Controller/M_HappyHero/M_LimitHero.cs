/*
 * Runs a time-limited hero draw event screen. init wires the buttons and asks the server for event
 * data with a code "38-9" request. Php_38_9 handles each reply: it fills the timers, ranking,
 * rewards and instructions, and then either builds the hero carousel or passes draw results to the
 * shop card model. Two one-second Invoke timers count down the event and the free draw, and both
 * ask the server to refresh when they reach zero. A second repeating Invoke advances the carousel
 * every three seconds. The isPlaying flag stops a new slide from starting while a 0.2 second tween
 * is still running.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_LimitHero : ModelBase {

	public C_LimitHero Controler ;
	public V_LimitHero Viewer;
	private long remainTime;
	private long  freeTime;
	private string _goldCost;
	private bool isPlaying;
	private Transform middleHero;
	private Transform leftHero;
	private Transform rightHero;
	private int heroIndex;
	private string freeState;
	private string targetScore;
	private string targetScoreReward;
	private	bool isEnableInvoke;
	private float time;
	/// <summary>
	/// Filled from the comma-separated "rewarddata" list in the same order as that list; heroIndex
	/// points into it.
	/// </summary>
	private List<HeroInfo1> heroInfosList = new List<HeroInfo1>();
	private JSONNode jsonContent;
	struct HeroInfo1{
		public string id;
		public string name;
		public string textureName;
		public string stars;
		public int color;
	}
	/// <summary>
	/// Owns the rank rows made in setRankList, so destroyRankList can remove them before the list
	/// is rebuilt.
	/// </summary>
	private	List<GameObject> rankList = new List<GameObject>();

	/// <summary>
	/// Holds the last reply's "content" node, so on_card_click can read the prices long after the
	/// reply is handled.
	/// </summary>
	private	JSONArray chouCardDatas;
	private int currentIndex;
	/// <summary>
	/// Sent as the request type by on_god_click for both the single and the ten-times draw.
	/// </summary>
	int PHP_38_9_tag = 3;
	/// <summary>
	/// Both the gold button and the hand button pass 110, the value on_card_click checks before it
	/// opens the draw panel. The listeners are registered before sendPhp, so the first reply is
	/// caught.
	/// </summary>
	public void init()
	{
		EventCenter.instance().asyn_add(this, "Php_38_9");	
		EventCenter.instance ().asyn_add (this, "Php_38_9_error");
		Viewer.OpenInstructionBtn.onClick.Add(new EventDelegate (this, "on_instruction_click", new EventData(this, "open")));
		Viewer.CloseInstructionBtn.onClick.Add(new EventDelegate (this, "on_instruction_click", new EventData(this, "close")));
		Viewer.SureInstructionBtn.onClick.Add(new EventDelegate (this, "on_instruction_click", new EventData(this, "close")));
		Viewer.PreviousBtn.onClick.Add(new EventDelegate (this, "on_previous_click", new EventData(this)));
		Viewer.NextBtn.onClick.Add(new EventDelegate (this, "on_next_click", new EventData(this)));
		Viewer.PreviewHeroBtn.onClick.Add(new EventDelegate (this, "on_preview_hero_click", new EventData(this)));
		Viewer.FreeGetBtn.onClick.Add(new EventDelegate (this, "on_free_get_click", new EventData(this)));
		Viewer.GoldGetBtn.onClick.Add(new EventDelegate (this, "on_card_click", new EventData(this,null,110)));
		Viewer.BuyGiftClose.onClick.Add(new EventDelegate (this, "on_gifthide_click", new EventData(this)));
		Viewer.OneGodCard.onClick.Add(new EventDelegate (this, "on_god_click", new EventData(this,null,1)));
		Viewer.TenGodCard.onClick.Add(new EventDelegate (this, "on_god_click", new EventData(this,null,10)));
		Viewer.HandToTenBtn.onClick.Add(new EventDelegate (this, "on_card_click", new EventData(this,null,110)));
		isEnableInvoke = true;
		sendPhp();
	}

	/// <summary>
	/// This takes no arguments, so it is a separate method from Unity's Destroy(Object), which is
	/// used elsewhere to remove objects. It frees the "LimitHero" texture group that initHeroInfo
	/// loads into.
	/// </summary>
	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_38_9");	
		EventCenter.instance().remove(this, "Php_38_9_error");
		SceneConfig.instance().ReleaseTexture("LimitHero");
	}

	private void sendPhp()
	{
		JSONNode sendclass = new JSONClass();
		sendclass["code"]="38-9";
		sendclass["data"]["type"] = "1"; 
		_root.NetProxyInc.send_to_socket_php(sendclass, true);
	}

	/// <summary>
	/// freeremaintime goes through int.Parse, so a value outside the int range throws here. Both
	/// timers are cancelled before they restart, so repeated replies never run two countdowns at
	/// once.
	/// </summary>
	private void Php_38_9(EventData e)
	{
		var jsonData = e.Data as JSONNode;
		jsonContent = jsonData["content"];
		string tag = (string)jsonContent["tag"];
		long startTime = long.Parse((string)jsonContent["starttime"]);
		long endTime = long.Parse((string)jsonContent["endtime"]);
		remainTime = long.Parse((string)jsonContent["remaintime"]);
		freeTime = int.Parse((string)jsonContent["freeremaintime"]);
		_goldCost = (string)jsonContent["cost"];
		Viewer.GoldCost.text = _goldCost;
		freeState = (string)jsonContent["freestatus"];
		setActivityTime(startTime,endTime);
		CancelInvoke ("remainCountTime");
		CancelInvoke ("freeCountTime");
		if (remainTime > 0)
			InvokeRepeating("remainCountTime",0,1);
		else
			Viewer.RemainTime.text = _root.getLanguageByCode(10257);
		if (freeTime > 0)
			InvokeRepeating("freeCountTime",0,1);
		else
			Viewer.FreeTime.text = string.Empty;
		//ranklist
		//我的排名
		string rank = (string)jsonContent["ranklist"]["my"]["rank"];
		Viewer.MyInfos[0].text = rank;
		//得分
		string socre = (string)jsonContent["ranklist"]["my"]["score"];
		Viewer.MyInfos[1].text = socre;
		//钻石
		int coinBalance = _root.UserInfo["gold"].AsInt;
		Viewer.MyInfos[2].text = coinBalance.ToString();
		//榜上排名
		JSONArray jsonArr = jsonContent["ranklist"]["top"] as JSONArray;
		setRankList(jsonArr);
		//活动奖励
		JSONArray rewardJsonArr = jsonContent["rankrewardlist"] as JSONArray;
		setReward(rewardJsonArr);
		string getFiveStarts = (string)jsonContent["getfivestart"];
		Viewer.GetFiveStarts.text = getFiveStarts;
		//活动英雄
		string rewardDataStr = (string)jsonContent["rewarddata"];
		heroInfosList.Clear();
		addTexturNames(rewardDataStr);
		//充值英雄获得
		if(tag =="2" || tag =="3")
		{
			var pPursedata = jsonContent["purse"];
			Viewer.MyInfos[2].text = jsonContent["purse"]["gold"].AsInt.ToString();
			_root.RefreshPurse(pPursedata);
			var jsonObj = jsonContent["rewards"];
			RewardData rewardData  = new RewardData();	
			rewardData.init(_root,jsonObj);

			M_ShopCard tModelShopCard = _root.MVCManagerInc.get_model("C_ShopCard") as M_ShopCard;
			if(tModelShopCard == null)
			{
				C_ShopCard tCShopCard = new C_ShopCard();
				_root.MVCManagerInc.add_control("C_ShopCard",tCShopCard);
				tModelShopCard = tCShopCard.Modeler;
			}
			JSONArray tHeroReward = jsonContent["rewards"]["herolist"] as JSONArray;
			JSONArray tData = new JSONArray ();
			tData[0]["id"] = tag;
			tData[0]["isLimitInto"] = "1";
			if(tHeroReward.Count>1)
			{
				tData[0]["tengold"] = jsonContent["tencost"];
				tData[0]["gold"] = jsonContent["cost"];
				tModelShopCard.setInfo(rewardData.getRewardHeros(),tData[0],2);
			}else
			{
				tData[0]["gold"] = jsonContent["cost"];
				tModelShopCard.setInfo(rewardData.getRewardHeros(),tData[0],1);
			}
		}else 
		{
			//点将首页
			if (middleHero != null)
			{
				Destroy(middleHero.gameObject);
			}
			middleHero = instantiateHero(1);
			heroIndex = 0;
			initHeroInfo(0, middleHero);
		}
				
		//活动说明
		targetScore = jsonData["content"]["targetscore"].Value ;
		targetScoreReward = jsonData["content"]["targetscorereward"].Value ;
		Viewer.Txt_Point.text = targetScore;
		Viewer.Txt_Reward.text = setInstrRewardInfo(targetScoreReward);
		
		// RefreshBySelf restarts the auto slide only while the event timer has time left.
		// remainCountTime sets the flag to false once the time runs out.
		if (isEnableInvoke) {
			RefreshBySelf ();
		} else {
			CancelInvoke("on_next_click");
			isEnableInvoke = false;
		}
	}
	
	/// <summary>
	/// Both Unix timestamps are shifted by 28800 seconds (eight hours) before formatting. The end
	/// time loses one more second, so an end of exactly 00:00 shows as 23:59 of the day before.
	/// </summary>
	private void setActivityTime(long startTime, long endTime)
	{
		DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(startTime+28800);
		
		DateTime end = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(endTime+28800-1);
						
		string _startTime = start.ToString("yyyy-MM-dd HH:mm");
		
		string _endTime = end.ToString("yyyy-MM-dd HH:mm");
		
		Viewer.StartTime.text = _startTime+"~\n"+_endTime;
	}
	
	/// <summary>
	/// Elapsed time is shown by adding the remaining seconds to DateTime's minimum date. For
	/// example, 90061 seconds gives the 2nd day of the year at 01:01:01, which is shown as 1 day, 1
	/// hour, 1 minute and 1 second. When time runs out and freeState is "false", a type "4" request
	/// is sent.
	/// </summary>
	private void remainCountTime()
	{
		if(remainTime <= 0)
		{
			isEnableInvoke = false;
			Viewer.RemainTime.text = _root.getLanguageByCode(10257);
			CancelInvoke("remainCountTime");
			if(freeState == "false")
			{
				JSONNode sendclass = new JSONClass();
				sendclass["code"]="38-9";
				sendclass["data"]["type"] = "4";
				_root.NetProxyInc.send_to_socket_php(sendclass, true);
			}
		}else
		{
			isEnableInvoke = true;
			DateTime now = new DateTime();
			DateTime time = now.AddSeconds(remainTime);
			Viewer.RemainTime.text = (time.DayOfYear-1)+_root.getLanguageByCode(10258)+time.Hour+_root.getLanguageByCode(10259)
				+time.Minute+_root.getLanguageByCode(10260)+time.Second+_root.getLanguageByCode(10261);
			remainTime --;
		}
	}

	/// <summary>
	/// Shows the seconds left through StringUtil.getFormatTime and counts down once per tick. At
	/// zero it clears the text, and it sends the same type "4" request when freeState is "false".
	/// </summary>
	private void freeCountTime()
	{
		if(freeTime <= 0)
		{
			Viewer.FreeTime.text = string.Empty;
			CancelInvoke("freeCountTime");
			if(freeState == "false")
			{
				JSONNode sendclass = new JSONClass();
				sendclass["code"]="38-9";
				sendclass["data"]["type"] = "4";
				_root.NetProxyInc.send_to_socket_php(sendclass, true);
			}
		}else
		{
			Viewer.FreeTime.text = StringUtil.getFormatTime(System.Convert.ToInt32(freeTime));
			freeTime --;
		}
	}
	
	/// <summary>
	/// The old rows are destroyed first, so the grid only ever holds the current top list. The grid
	/// and scroll view are reset after all rows are added.
	/// </summary>
	private void setRankList(JSONArray jsonArr)
	{
		destroyRankList();
		for(int i=0;i<jsonArr.Count;i++)
		{
			Transform tGameObj = Instantiate(Viewer.RankItem) as Transform;
			tGameObj.parent = Viewer.RankGrid.transform ;
			tGameObj.localPosition = Vector3.zero;
			tGameObj.localScale = Vector3.one;
			rankList.Add(tGameObj.gameObject);
			
			var data = jsonArr[i];
			string name = (string)data["userinfo"]["nickname"];
			string score = (string)data["score"];
			LimitHeroItem heroItem = tGameObj.GetComponent<LimitHeroItem>();
			
			heroItem.setInfo(i,name,score);
		}
		Viewer.RankGrid.Reposition();
		Viewer.RankScrollView.ResetPosition();
	}

	private void destroyRankList()
	{
		for(int i=0;i<rankList.Count;i++)
		{
			Destroy(rankList[i]);
		}
		rankList.Clear();
	}

	/// <summary>
	/// Each entry's "rewards" string is a comma-separated list of "type|id" items. Each item is
	/// turned into a name and the names are joined with "、". Rank and RankRewards must have at
	/// least as many slots as the array has entries.
	/// </summary>
	private void setReward(JSONArray jsonArr)
	{
		for (int i =0 ; i< jsonArr.Count ;i++ )
		{
			var data = jsonArr[i];
			string rewards = (string)data["rewards"];
			string rankTile = (string)data["rankblock"];
			Viewer.Rank[i].text = _root.getLanguageByCode(10084).Replace("$X$",rankTile);

			string[] rewardArr = rewards.Split(',');
			string tString = string.Empty;
			for(int j = 0 ;j<rewardArr.Length;j++)
			{
				tString += getNameFromDB(rewardArr[j]);
				if(j<rewardArr.Length-1)
				{
					tString += "、";
				}
			}
			Viewer.RankRewards[i].text = tString;
		}

	}
	//设置活动说明第2项
	private string setInstrRewardInfo (string data)
	{
		JSONNode tRewardInfo;
		string rewardStr = string.Empty;
		string tName = string.Empty;
		string tCount;
		string[] rewardStrs = data.Split(',');
		for(int i = 0 ; i< rewardStrs.Length ; i++)
		{
			tRewardInfo = StringUtil.getRewardInfo(_root,rewardStrs[i]);
			tName = ColorBgUtil.getNameColorBgIndex(tRewardInfo["mInfo"]["color"].AsInt) + tRewardInfo["name"].Value + "[-]";
			tCount = (string)tRewardInfo["count"];
			
			if(i == rewardStrs.Length -1)
			{
				rewardStr += tName + "*" + tCount + "。";
			}else
			{
				rewardStr += tName + "*" + tCount + "、";
			}
		}
		return rewardStr;
	}

	/// <summary>
	/// Unlike the other senders, this creates the "data" object itself before it adds both type and
	/// count. It also closes the draw panel.
	/// </summary>
	private void get_card(int id,int count)
	{
		JSONNode sendclass = new JSONClass();
		sendclass["code"]="38-9";
		sendclass["data"] = new JSONClass();
		sendclass["data"]["type"] = id.ToString(); 
		sendclass["data"]["count"] = count.ToString();
		_root.NetProxyInc.send_to_socket_php(sendclass, true);
		Viewer.ChouCard.SetActive(false);
	}

	/// <summary>
	/// On a failed request, clicks on an open shop card model are switched back on.
	/// </summary>
	public void Php_38_9_error(EventData e)
	{
		M_ShopCard tModelShopCard = _root.MVCManagerInc.get_model("C_ShopCard") as M_ShopCard;
		if(tModelShopCard != null)
		{
			tModelShopCard.setEnableClick();
		}
	}

	/// <summary>
	/// Returns the server time minus the given time. int.Parse throws if the difference is outside
	/// the int range.
	/// </summary>
	private int getRemainTime (long time)
	{
		long now = long.Parse((string)_root.UserInfo["servertime"]);
		return int.Parse( (now - time )+"");
	}
	//点击活动说明打开一个面板
	private void on_instruction_click(EventData e)
	{
		switch(e.Name)
		{
		case "open":
			Viewer.InstructionPanel.SetActive(true);
			break;
		case "close":
			Viewer.InstructionPanel.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// The new hero enters at the right slot (x = 500) and the current one slides to x = -500. The
	/// index wraps from 0 to the last hero. RefreshBySelf runs even while a slide is playing.
	/// </summary>
	private void on_previous_click()
	{
		if(!isPlaying)
		{
			CancelInvoke ("on_next_click");
			isEnableInvoke = false;
			isPlaying = true;
			if(heroIndex == 0)
			{
				heroIndex = heroInfosList.Count-1;
			}else
			{
				heroIndex --;
			}
			rightHero = instantiateHero(2);
			
			initHeroInfo(heroIndex,rightHero);		
			
			TweenPosition.Begin (middleHero.gameObject,0.2f,new Vector3(-500,0,0));
			TweenPosition.Begin (rightHero.gameObject,0.2f,new Vector3(0,0,0));
			
			StartCoroutine(destroyHero(middleHero.gameObject));
			middleHero = rightHero;
		}
		RefreshBySelf();
	}
		
	public void on_card_click(EventData e)
	{
		currentIndex = (int)e.Data;
		// Shows the single price, ten times that price as the original ten-draw price (a cost of
		// 200 gives 2000), and the server's ten-draw price.
		if(currentIndex==110)//转换一次，转换十次
		{
			Viewer.ChouCard.SetActive(true);
			int tCost = jsonContent["cost"].AsInt;
			Viewer.OneGodPrice.text = tCost.ToString();
			Viewer.TenGodOriginalPrice.text = (tCost*10).ToString();
			Viewer.TenGodPrice.text = jsonContent["tencost"].Value;
			Viewer.OneGodPrice.gameObject.SetActive(true);
			Viewer.GodNums.text = jsonContent["getfivestart"].AsInt.ToString();
		}
	}
	

	/// <summary>
	/// Mirrors on_previous_click. The new hero enters from x = -500 and the current one leaves to x
	/// = 500, with the index wrapping from the last hero back to 0. Cancelling its own Invoke
	/// before RefreshBySelf means the three-second auto-advance starts again after each slide.
	/// </summary>
	private void on_next_click ()
	{
		if(!isPlaying)
		{
			CancelInvoke ("on_next_click");
			isEnableInvoke = false;
			isPlaying = true;
			if(heroIndex == heroInfosList.Count-1)
			{
				heroIndex = 0 ;
			}
			else
			{
				heroIndex ++;
			}
			leftHero = instantiateHero(0);
			
			initHeroInfo(heroIndex,leftHero);
			
			TweenPosition.Begin (middleHero.gameObject,0.2f,new Vector3(500,0,0));
			TweenPosition.Begin (leftHero.gameObject,0.2f,new Vector3(0,0,0));
			
			StartCoroutine(destroyHero(middleHero.gameObject));
			
			middleHero = leftHero;
		}
		RefreshBySelf();
	}

	void on_preview_hero_click()
	{
		C_HeroInfo tControlHeroInfo = new C_HeroInfo();
		_root.MVCManagerInc.add_control("C_HeroInfo",tControlHeroInfo);
		// Opens the hero info view for the hero now in the middle, using mode 3.
		Hero hero = _root.heroService.LoadSampleById(heroInfosList[heroIndex].id);											
		tControlHeroInfo.Modeler.SetInfo(hero,3);
	}

	/// <summary>
	/// Starts the auto slide: on_next_click runs after 3 seconds and then every 3 seconds.
	/// </summary>
	private void RefreshBySelf()
	{
		InvokeRepeating("on_next_click",3,3);
		isEnableInvoke = true;
	}

	public void on_god_click (EventData e)
	{
		int times = (int)e.Data;
		int tag = PHP_38_9_tag;
		get_card(tag,times);
	}

	public void on_gifthide_click(EventData e)
	{
		Viewer.ChouCard.SetActive(false);
	}

	void on_free_get_click()
	{
		JSONNode sendclass = new JSONClass();
		sendclass["code"]="38-9";
		sendclass["data"]["type"] = "2";
		_root.NetProxyInc.send_to_socket_php(sendclass, true);
	}

	private void sendGoldMsg()
	{
		JSONNode sendclass = new JSONClass();
		sendclass["code"]="38-9";
		sendclass["data"]["type"] = "3";
		_root.NetProxyInc.send_to_socket_php(sendclass, true);
	}

	/// <summary>
	/// Waits for the same 0.2 seconds the tweens take, then removes the old hero and unlocks the
	/// next slide.
	/// </summary>
	private IEnumerator destroyHero(GameObject go)
	{
		yield return new WaitForSeconds(0.2f);
		Destroy (go);
		isPlaying = false;
	}

	/// <summary>
	/// The input reads "type|id". Type "4" looks up sg_hero and anything else looks up sg_item. An
	/// id that will not parse becomes 0. No matching row returns an empty string, and several rows
	/// return the last name.
	/// </summary>
	private string getNameFromDB(string str)
	{
		string tType = str.Split('|')[0];
		string tId = str.Split('|')[1];
		int tQueryId;
		int.TryParse(tId, out tQueryId);
	
		string goodsTable,tName =string.Empty;
		if(tType == "4")
		{
			goodsTable = "SELECT * FROM sg_hero where id=" + tQueryId;
		}else
		{
			goodsTable = "SELECT * FROM sg_item  where id=" + tQueryId;
		}

		SQLiteQuery qGoods = new SQLiteQuery(_root.ConnDBInc.DB, goodsTable);
		
		while(qGoods.Step())
		{
			tName = qGoods.GetString("name");
		}
		
		qGoods.Release();
		return tName;
	}

	private void addTexturNames(string str)
	{
		string[] data = str.Split(',');
		for (int i = 0 ; i<data.Length;i++)
		{
			getTextureName(data[i]);
		}
	}

	/// <summary>
	/// Adds exactly one entry for each item, even when no row is found. In that case the entry
	/// keeps its default fields, and its null stars would make setMidlleHeroInfo fail in int.Parse.
	/// </summary>
	private void getTextureName(string str)
	{
		string tType = str.Split('|')[0];
		string tId = str.Split('|')[1];
		int tQueryId;
		int.TryParse(tId, out tQueryId);
		string goodsTable;
		HeroInfo1 heroinfo ;
		heroinfo = new HeroInfo1();
		goodsTable = "SELECT * FROM sg_hero where id=" + tQueryId;
		
		
		SQLiteQuery qGoods = new SQLiteQuery(_root.ConnDBInc.DB, goodsTable);
		
		while(qGoods.Step())
		{
			heroinfo.id = qGoods.GetInteger("id")+"";
			heroinfo.name = qGoods.GetString("name");
			heroinfo.textureName = qGoods.GetString("quanjiangpic");
			heroinfo.stars = qGoods.GetString("stars");
			heroinfo.color = int.Parse(qGoods.GetString("color"));
		}
		
		qGoods.Release();
		heroInfosList.Add(heroinfo);
	}

	/// <summary>
	/// Slot 0, 1 and 2 give x = -500, 0 and 500, which are the left, middle and right positions the
	/// tweens use.
	/// </summary>
	private Transform instantiateHero(int index)
	{
		Transform hero = Instantiate(Viewer.HeroTexture) as Transform;
		hero.parent = Viewer.Hero.Find("Container").transform;
		hero.localPosition = new Vector3(-500+500*index,0,0);
		hero.localScale = Vector3.one;
		return hero;
		
	}

	/// <summary>
	/// The texture comes from the given index, but the name and stars come from heroIndex. Callers
	/// therefore set heroIndex before they call this.
	/// </summary>
	private void initHeroInfo(int index,Transform hero)
	{
		hero.GetComponent<UITexture>().mainTexture = SceneConfig.instance().LoadTexture("DialogHead/"+heroInfosList[index].textureName,"LimitHero");
		setMidlleHeroInfo();
	}

	private void setMidlleHeroInfo()
	{
		HeroInfo1 _info = heroInfosList[heroIndex];
		Viewer.heroName.text = ColorBgUtil.getNameColorBgIndex(_info.color) +_info.name;
		showStars(int.Parse(heroInfosList[heroIndex].stars));
	}
	
	private 
	void showStars(int stars)
	{
		for (int i = 0 ; i < stars ; i ++)
		{
			Viewer.heroStarts[i].gameObject.SetActive(true);
		}
		for(int i = stars ; i < 5 ; i ++)
		{
			Viewer.heroStarts[i].gameObject.SetActive(false);
		}

	}
}
