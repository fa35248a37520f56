/*
 * Drives the pet main screen: eight pet slots shown in a centred scroller, each either empty,
 * holding a pet, or still locked, plus feeding, eating (sacrifice), skill learning and reset, slot
 * unlocking and a battle-pet choice. Button handlers and timers send numbered "26-x" requests
 * through _root.NetProxyInc, and the replies arrive in the matching Php_26_x handlers registered
 * in init. Most replies end in petInfoRequest, whose reply Php_26_1 rebuilds the per-slot arrays
 * (positionTypes, positionPetId, positionPetInfo) and the special-skill timing arrays.
 * OnCenterCallback then reads those arrays for the centred slot mIndex to fill the detail, skill
 * and food panels from the local SQLite tables. init must run first, because it sizes every array
 * and registers the events that Destroy later removes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class M_PetMain : ModelBase {
    public V_PetMain Viewer;
    public C_PetMain Controler;
	/// <summary>
	/// Makes setAllPetShow build the all-pets grid only once; later calls just reposition it.
	/// </summary>
	private bool whetherFirstTime=true;
	/// <summary>
	/// Latch that lets Php_26_1 record the first maxpet value into firstPageNum exactly once.
	/// </summary>
	private int firstCome=1;
	/// <summary>
	/// Per-slot state read by OnCenterCallback: 0 is an empty open slot, 1 holds a pet, 2 is not
	/// yet unlocked.
	/// </summary>
	private int[] positionTypes;
	/// <summary>
	/// Per-slot server-side pet id (the petlist "id"), sent as user_pet_id in every pet request.
	/// </summary>
	private int[] positionPetId;
	/// <summary>
	/// Per-slot pet record; an unfilled slot holds a bare JSONNode placeholder whose ToString is
	/// "JSONNode", which the emptiness checks compare against.
	/// </summary>
	private SimpleJSON.JSONArray positionPetInfo;
	private SimpleJSON.JSONArray petListInfo;
	private int currentPosition;//当前坑位
	/// <summary>
	/// Also always equal to currentPosition after OnCenterCallback, since both are set from the
	/// centred child's name.
	/// </summary>
	private int mIndex;//所有宠物的当前坑位标记
	private int indexStar;//宠物星级，用于获取炼妖总注灵点数
	private int positionMark;
	/// <summary>
	/// Seconds before the first repeating 26-1 refresh in startAnimaGetExpPerMinute; seeded from
	/// the server's restoreremainseconds.
	/// </summary>
	private int animaRemainTimes=10;
	private List<C_PetFoodsItem> PetFoodsList;
	private List<C_PetIcon> AllPets;
	private int maxSkillNum;
	private int maxSkillLevel;
	private int currentPetLevel;
	private List<C_PetSkillItem> allSkills;
	
	/// <summary>
	/// One-element array holding the pet chosen for eating; element 0 is a placeholder until
	/// setEatPetInfo fills it.
	/// </summary>
	private SimpleJSON.JSONArray user_pet_ids;
	/// <summary>
	/// Skill-point text of the chosen sacrifice, substituted into the tip shown after the eat
	/// reply.
	/// </summary>
	private string skillP;
	private int openedPage;
	private int firstPageNum;
	/// <summary>
	/// Counts Php_26_1 replies; value 1 marks the first reply, which activates the initial run of
	/// slot views.
	/// </summary>
	private int first;
	/// <summary>
	/// Slot index string from the unlock button that opened the tip panel, read later by
	/// on_Confirm_Click2.
	/// </summary>
	private string clickOne;
	/// <summary>
	/// Single special-skill icon, created once and then reused; setNoSPSkill hides it by moving it
	/// off screen.
	/// </summary>
	private C_CommonIcon tempControl;
	/// <summary>
	/// Guards startAnimaGetExpPerMinute so the repeating 26-1 timer is not scheduled twice.
	/// </summary>
	private bool isActivieAnimaing;
	//通用
	private int remainTime;
	private float startTime;
	/// <summary>
	/// StartGroup, NeedGroup and PassGroup are indexed by slot: local start time, required seconds
	/// and seconds already passed for a special skill; NeedGroup 0 means no pending timer.
	/// </summary>
	private float[] StartGroup;
	private int[] NeedGroup;
	private int[] PassGroup;

	/// <summary>
	/// Slot count; the per-slot arrays, the placeholder list and the button loops in init are all
	/// sized from it.
	/// </summary>
	private int Open_Condition_Count=8;
	private int equipedCount;
	private bool isBagHasEquip;

	/// <summary>
	/// Number of pets in the last petlist, compared with equipedCount to tell whether any pet is
	/// outside the slots.
	/// </summary>
	private int allEquipCont;
	//修改buff
	private SimpleJSON.JSONNode BuffTempArray;
	/// <summary>
	/// Skill data of the centred pet as it was before a learn request, compared against the reply
	/// in Php_26_7 to detect level-ups.
	/// </summary>
	private SimpleJSON.JSONNode SkillDataNode;

    /// <summary>
    /// Wires buttons, allocates every per-slot array and registers the server events; it ends by
    /// requesting pet info so Php_26_1 can fill the slots.
    /// </summary>
    public void init(){
		Viewer.EatBtn.onClick.Add(new EventDelegate(this,"on_EatBtn_click",new EventData(this,null)));
		Viewer.FeedBtn.onClick.Add(new EventDelegate(this,"on_FeedBtn_click",new EventData(this,null)));
		Viewer.LearnSkillBtn.onClick.Add(new EventDelegate(this,"on_LearnSkillBtn_click",new EventData(this,null)));
		Viewer.PetBagBtn.onClick.Add(new EventDelegate(this,"on_PetBagBtn_click",new EventData(this,null)));
		Viewer.AvatorBtn.onClick.Add(new EventDelegate(this,"on_AvatorBtn_click",new EventData(this,null)));
		Viewer.CloseAvator.onClick.Add(new EventDelegate(this,"on_CloseAvator_click",new EventData(this,null)));
		Viewer.EatReturnBtn.onClick.Add(new EventDelegate(this,"on_EatReturnBtn_click",new EventData(this,null)));
		Viewer.EatExecuteBtn.onClick.Add(new EventDelegate(this,"on_EatExecuteBtn_click",new EventData(this,null)));
		Viewer.FeedReturnBtn.onClick.Add(new EventDelegate(this,"on_FeedReturnBtn_click",new EventData(this,null)));
		Viewer.OneKeyFeedBtn.onClick.Add(new EventDelegate(this,"on_OneKeyFeedBtn_click",new EventData(this,null)));
		Viewer.SkillReturnBtn.onClick.Add(new EventDelegate(this,"on_SkillReturnBtn_click",new EventData(this,null)));
		Viewer.ResettingBtn.onClick.Add(new EventDelegate(this,"on_ResettingBtn_click",new EventData(this,null)));
		Viewer.LearnExecuteBtn.onClick.Add(new EventDelegate(this,"on_LearnExecuteBtn_click",new EventData(this,null)));
		Viewer.GoFightBtn.onClick.Add(new EventDelegate(this,"on_GoFightBtn_click",new EventData(this,null)));
		Viewer.AddSacrifctBtn.onClick.Add(new EventDelegate(this,"on_AddSacrifctBtn_click",new EventData(this,null)));
		Viewer.PetDetailCloseBtn.onClick.Add(new EventDelegate(this,"on_PetDetailCloseBtn_click",new EventData(this,null)));


		// The first eight AddPets buttons open the pet picker and the next eight open pet details,
		// so Viewer.AddPets needs sixteen entries.
		for(int i=0;i<Open_Condition_Count;i++){
			Viewer.AddPets[i].onClick.Add(new EventDelegate(this,"on_AddPets1_click",new EventData(this,null)));
		}
		
		for(int i=Open_Condition_Count;i<(Open_Condition_Count*2);i++){
			Viewer.AddPets[i].onClick.Add(new EventDelegate(this,"on_AddPets2_click",new EventData(this,null)));
		}
		
		for(int i=0;i<Open_Condition_Count;i++){
			// Each unlock button carries its slot index as the event name, which on_Unlock_click
			// stores in clickOne.
			Viewer.Unlocks[i].onClick.Add(new EventDelegate(this,"on_Unlock_click",new EventData(this,i.ToString())));
		}


		positionTypes=new int[Open_Condition_Count];
		positionPetId=new int[Open_Condition_Count];
		StartGroup = new float[Open_Condition_Count];
		NeedGroup = new int[Open_Condition_Count];
		PassGroup = new int[Open_Condition_Count];
		positionPetInfo=new SimpleJSON.JSONArray();
		// One placeholder per slot, so indexing positionPetInfo[i] for any i below
		// Open_Condition_Count is always valid.
		positionPetInfo[0]=new SimpleJSON.JSONNode();
		positionPetInfo[1]=new SimpleJSON.JSONNode();
		positionPetInfo[2]=new SimpleJSON.JSONNode();
		positionPetInfo[3]=new SimpleJSON.JSONNode();
		positionPetInfo[4]=new SimpleJSON.JSONNode();
		positionPetInfo[5]=new SimpleJSON.JSONNode();
		positionPetInfo[6]=new SimpleJSON.JSONNode();
		positionPetInfo[7]=new SimpleJSON.JSONNode();
		PetFoodsList=new List<C_PetFoodsItem>();
		AllPets=new List<C_PetIcon>();
		allSkills=new List<C_PetSkillItem>();
		
		user_pet_ids=new SimpleJSON.JSONArray();
		user_pet_ids[0]=new SimpleJSON.JSONNode();

		BuffTempArray= new SimpleJSON.JSONNode();
		SkillDataNode = new SimpleJSON.JSONNode();
		
		// Each name matches a Php_26_x handler in this class; Destroy removes the same ten
		// registrations.
		EventCenter.instance().asyn_add(this,"Php_26_1");
		EventCenter.instance().asyn_add(this,"Php_26_2");
		EventCenter.instance().asyn_add(this,"Php_26_3");
		EventCenter.instance().asyn_add(this,"Php_26_4");
		EventCenter.instance().asyn_add(this,"Php_26_5");
		EventCenter.instance().asyn_add(this,"Php_26_6");
		EventCenter.instance().asyn_add(this,"Php_26_7");
		EventCenter.instance().asyn_add(this,"Php_26_9");
		EventCenter.instance().asyn_add(this,"Php_26_11");
		EventCenter.instance().asyn_add(this,"Php_26_12");
		petInfoRequest();
		setTopInfo();
    }
  
	/// <summary>
	/// Stops the repeating 26-1 timer, drops the event registrations made in init and releases
	/// textures loaded under the "PetMain" key in setPetInfo.
	/// </summary>
	public void Destroy(){

		CancelInvoke ("applyFormPhp_26_1");
		EventCenter.instance().remove(this,"Php_26_1");
		EventCenter.instance().remove(this,"Php_26_2");
		EventCenter.instance().remove(this,"Php_26_3");
		EventCenter.instance().remove(this,"Php_26_4");
		EventCenter.instance().remove(this,"Php_26_5");
		EventCenter.instance().remove(this,"Php_26_6");
		EventCenter.instance().remove(this,"Php_26_7");
		EventCenter.instance().remove(this,"Php_26_9");
		EventCenter.instance().remove(this,"Php_26_11");
		EventCenter.instance().remove(this,"Php_26_12");
		SceneConfig.instance().ReleaseTexture("PetMain");
	}

    public void petInfoRequest(){
         SimpleJSON.JSONNode node = new SimpleJSON.JSONClass ();
         node["code"] = "26-1";
         node["data"] = ""; 
         _root.NetProxyInc.send_to_socket_php(node,true);
    }
	
	/// <summary>
	/// Sends the centred slot's pet as the battle pet; the reply goes to Php_26_4.
	/// </summary>
	public void petGoFightRequest(){
		SimpleJSON.JSONNode node = new SimpleJSON.JSONClass ();
		node["code"] = "26-4";
		node["data"] = new SimpleJSON.JSONClass ();
		node["data"]["user_pet_id"].AsInt =  positionPetId[mIndex];
		_root.NetProxyInc.send_to_socket_php(node,true);
	}
	
	/// <summary>
	/// Sends the centred pet and the chosen sacrifice, then resets the sacrifice slot to its
	/// placeholder so the next eat needs a fresh selection.
	/// </summary>
	public void petEatRequest(){
		SimpleJSON.JSONNode node = new SimpleJSON.JSONClass ();
		node["code"] = "26-5";
		node["data"] = new SimpleJSON.JSONClass ();
		node["data"]["user_pet_id"].AsInt =  positionPetId[mIndex];
		node["data"]["user_pet_ids"]=user_pet_ids;
		_root.NetProxyInc.send_to_socket_php(node,true);
		user_pet_ids[0]=new SimpleJSON.JSONNode();
	}
	
	public void petLearnSkillRequest(){
		SimpleJSON.JSONNode node = new SimpleJSON.JSONClass ();
		node["code"] = "26-7";
		node["data"] = new SimpleJSON.JSONClass ();
		node["data"]["user_pet_id"].AsInt =  positionPetId[mIndex];
		_root.NetProxyInc.send_to_socket_php(node,true);
	}
	
	public void petSkillResetRequest(){
		SimpleJSON.JSONNode node = new SimpleJSON.JSONClass ();
		node["code"] = "26-9";
		node["data"] = new SimpleJSON.JSONClass ();
		node["data"]["user_pet_id"].AsInt =  positionPetId[mIndex];
		_root.NetProxyInc.send_to_socket_php(node,true);
	}
	/// <summary>
	/// Handles the full pet refresh: unlocks slot views up to maxpet, copies each listed pet into
	/// its slot arrays, loads special-skill timers, starts the one-second timer check, recentres
	/// the scroller and updates the equipped/opened count.
	/// </summary>
	public void Php_26_1(EventData e){

		SimpleJSON.JSONNode data=(e.Data as SimpleJSON.JSONNode)["content"] ;
		int index=data["petinfo"]["maxpet"].AsInt;
		openedPage=index;
		if(firstCome==1){
			firstPageNum=index;
			firstCome=firstCome+1;
		}
		// first becomes 1 on the first reply, selecting the branch that activates slots 0 through
		// firstPageNum.
		first++;
		//刷新显示开启的位置

		Transform grid = Viewer.PetPageGrid.transform;

		// Example: on the first reply with maxpet 3, slots 3 to 7 get type 2 and Positions 0 to 3
		// are activated; a later reply with maxpet 4 activates Positions 4 and moves firstPageNum
		// to 4.
		if(openedPage != Open_Condition_Count){
		for(int i=index;i<Open_Condition_Count;i++){

			// Slots below index are left as they are here; a newly unlocked slot is set back to
			// type 0 by addPetPositionView in Php_26_12.
			positionTypes[i]=2;

		}

		if(index != firstPageNum){
			for(int i=firstPageNum+1;i<index+1;i++){
				
				Viewer.Positions[i].active=true;
				firstPageNum=index;
				
			}
		}else if(first == 1){
			for(int i=0;i<(firstPageNum + 1);i++){
				Viewer.Positions[i].active=true;
			}
		}

			Viewer.PetPageGrid.Reposition();
			// Hides the plus sign on the first locked slot, the one just past the opened range.
			Viewer.NullPetsT[index].active=false;
		}else{
			if(index != firstPageNum){
				for(int i=firstPageNum+1;i<Open_Condition_Count;i++){
					Viewer.Positions[i].active=true;
					
					firstPageNum=index;
				}
			}else if(first == 1){
					for(int i=0;i<Open_Condition_Count;i++){
						Viewer.Positions[i].active=true;
					}
				}
			Viewer.PetPageGrid.Reposition();
		}

		SimpleJSON.JSONArray data1 =(data["petlist"] as SimpleJSON.JSONArray);

		allEquipCont=data1.Count;

		if(data1.Count>0){
			// Only the first pet's restore countdown is used to seed the refresh delay.
			animaRemainTimes=data1[0]["restoreremainseconds"].AsInt;
			setAnimaRemainTime();
		}
		petListInfo=data1;
		int position=-1;
		int petId=-1;

		int dataLength=data1.Count;
		// Pets with position -1 are not in a slot; setPositionViewShow returns without touching
		// them.
		for(int i=0;i<dataLength;i++){
			SimpleJSON.JSONNode temp=data1[i];
			//获取宠物id
			petId=temp["id"].AsInt;
			//获取宠物所在位置
			position=temp["position"].AsInt;
			setPositionViewShow(position,petId,temp);
            //获取特殊技能时间
            if( 0 <= position && position < Open_Condition_Count && temp["special_skill_id"].AsInt != 0) {
                // Records the local time the timer started, so elapsed time can later be
                // subtracted from the server's need and pass values.
                StartGroup[position] = Time.realtimeSinceStartup;
                petSQLData((string)temp["special_skill_id"], position, temp["forwardlevel"].AsInt, temp["specialpassseconds"].AsInt);
            }
		}

        // Checked before scheduling because this reply arrives many times and must not stack
        // one-second timers.
        if (!IsInvoking("mainInvoke")) InvokeRepeating("mainInvoke", 0f, 1f);
		Viewer.CenterOnChild.onCenter=OnCenterCallback;
		// Recentring fires OnCenterCallback, which redraws the panels for the centred slot from
		// the freshly filled arrays.
		Viewer.CenterOnChild.Recenter();
		//设置上阵宠物总数
		
		int Count=0;
		int dataLength1 = Open_Condition_Count;
		dataLength=0;
		for(int i=0;i<dataLength1;i++){
			if(positionPetInfo[i].ToString()!="JSONNode"){
				SimpleJSON.JSONNode BackPetTemp=positionPetInfo[i];
				int BackPetPosition=BackPetTemp["position"].AsInt;
				if(BackPetPosition!=-1){
					Count=Count+1;
				}
			}
		}

		// Counts slots of type 1; example: two filled slots with maxpet 4 shows "2/4".
		equipedCount=0;
		foreach(int num in positionTypes){
			if(num==1){
				equipedCount=equipedCount+1;
			}
		}
		
		Viewer.UplinePetCount.text=equipedCount+"/"+index.ToString();
		
    }
	public void Php_26_1_error(EventData e){
		
	}
	
	public void Php_26_2(EventData e){
		
	}
	
	public void Php_26_3(EventData e){
		
	}
	
	/// <summary>
	/// The battle-pet reply only refreshes the stored lineup pet; on_GoFightBtn_click already
	/// switched the buttons and asked for a full refresh.
	/// </summary>
	public void Php_26_4(EventData e){
		SimpleJSON.JSONNode data=(e.Data as SimpleJSON.JSONNode)["content"];
		refreshLineUpPetList(data);
	}
	
	public void Php_26_5(EventData e){
		SimpleJSON.JSONNode data=(e.Data as SimpleJSON.JSONNode)["content"];
		refreshLineUpPetList(data);
		// The tip text has "$X$" replaced by the sacrifice's skill points set in setEatPetInfo.
		SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10366).Replace("$X$",skillP));
	}
	
	/// <summary>
	/// Feed reply: updates the lineup pet and bag data from itemlist and petlist, plays the feed
	/// effect and asks for fresh pet info.
	/// </summary>
	public void Php_26_6(EventData e){
		SimpleJSON.JSONNode data=(e.Data as SimpleJSON.JSONNode)["content"];
		SimpleJSON.JSONArray dataItemList = ((data["itemlist"])as SimpleJSON.JSONArray);
		SimpleJSON.JSONArray dataPetList = ((data["petlist"])as SimpleJSON.JSONArray);
		refreshLineUpPetList(data);
		_root.BagDataInc.analyseArrayDatas(dataItemList,false);
		_root.BagDataInc.analyseArrayDatas(dataPetList,false);
		StartCoroutine("startFeedAnima");
		petInfoRequest();
	}
	
	/// <summary>
	/// Learn-skill reply; pulldata.type chooses the tip, and "failure" refreshes and returns before
	/// SkillDataNode is updated.
	/// </summary>
	public void Php_26_7(EventData e){
		SimpleJSON.JSONNode data=(e.Data as SimpleJSON.JSONNode)["content"];
		refreshLineUpPetList(data);
		SimpleJSON.JSONNode pullData=data["pulldata"];
		int position;
		string type=(string)pullData["type"];
		if(type.Equals("failure")){
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10367));
			this.petInfoRequest();
			return;
		}else if(type.Equals("open")){
			position=pullData["position"].AsInt;
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(2683));
		}else if(type.Equals("active")){
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(2684));
		}else if(type.Equals("levelup")){
			// Skill data is a comma list of "id|level|slot" entries; both old and new lists come
			// from ToString, so they are formatted alike.
			SimpleJSON.JSONNode backData=((data["petlist"]as SimpleJSON.JSONArray)[0]["skilldata"]);
			int BackPosition = data["pulldata"]["position"].AsInt;

			string[] BackSkillArray=backData.ToString().Split(',');
			string[] FrondSkillArray = SkillDataNode.ToString().Split(',');

			if(FrondSkillArray.Length > 0) {
				for(int i = 0;i < BackSkillArray.Length;i++){
					//遍历返回的技能组
					string[] TempFSkill = FrondSkillArray[BackPosition].Split('|');
					string[] TempLSkill = BackSkillArray[i].Split('|');
					if(TempFSkill[0] == TempLSkill[0]){
						//比较两个数
						if(int.Parse(TempFSkill[1]) < int.Parse(TempLSkill[1])){
							//正式开始
							int skillId;
							// The quote left by ToString on the first entry is stripped before
							// parsing the id.
							int.TryParse(TempFSkill[0].Replace("\"",""),out skillId);
							string SqlQuery="SELECT * FROM sg_pet_skill WHERE id="+skillId;
							SQLiteQuery m_query= new SQLiteQuery(_root.ConnDBInc.DB, SqlQuery);
							while(m_query.Step()){
								SimpleJSON.JSONNode temp = m_query.GetOneData();
								int SkillLevel = int.Parse(TempLSkill[1]);
								string str = _root.getLanguageByCode(2685);
								str = str.Replace("{0}",(string)temp["name"]);
								str = str.Replace("{1}",SkillLevel.ToString() + "");
								SceneConfig.instance ().show_systemTips (str);
							}
							m_query.Release();
						}
					}
				}
			}
				
		}
		// Captures the skill data held before the refresh below, so the next learn reply is
		// compared against it.
		SkillDataNode = positionPetInfo[mIndex]["skilldata"];
		petInfoRequest();
	}
	

	
	/// <summary>
	/// Skill reset reply: updates lineup pet, bag data and purse, redraws the top bar and asks for
	/// fresh pet info.
	/// </summary>
	public void Php_26_9(EventData e){
		SimpleJSON.JSONNode data=(e.Data as SimpleJSON.JSONNode)["content"];
		SimpleJSON.JSONArray dataPetList = ((data["petlist"])as SimpleJSON.JSONArray);
		refreshLineUpPetList(data);
		_root.BagDataInc.analyseArrayDatas(dataPetList,false);
		_root.RefreshPurse(data["purse"]);
		setTopInfo();
		petInfoRequest();
	}

	public void Php_26_11(EventData e){
		SimpleJSON.JSONNode data=(e.Data as SimpleJSON.JSONNode)["content"];
		
		SimpleJSON.JSONArray dataItemList = ((data["itemlist"])as SimpleJSON.JSONArray);
		
		refreshLineUpPetList(data);
		_root.BagDataInc.analyseArrayDatas(dataItemList,false);
		StartCoroutine("startFeedAnima");
		petInfoRequest();
	}
	
	/// <summary>
	/// Unlock reply: marks the centred slot as open and empty, then updates the strength, copper
	/// and gold labels from the returned purse.
	/// </summary>
	public void Php_26_12(EventData e){
		addPetPositionView();
		SimpleJSON.JSONNode data=(e.Data as SimpleJSON.JSONNode)["content"];
		_root.RefreshPurse(data["purse"]);
		Viewer.PetFightPoint.text=(string)data["purse"]["strength"];
		Viewer.Copper.text = (string)data["purse"]["copper"];
		Viewer.Coin.text = (string)data["purse"]["gold"];
		petInfoRequest();
	}

	/// <summary>
	/// Pools food items: existing items are reused, new ones are made only for extra goods, and
	/// surplus items are hidden; example: 5 goods with 3 pooled reuses 3 and creates 2, and a later
	/// 2 goods reuses 2 and hides 3.
	/// </summary>
	public void getPetFoodsList(){
		List<Goods> goods = _root.BagDataInc.getGoodsByType(4);
		int goodsLength=goods.Count;
		int i=0,j=0;
		Transform grid = Viewer.FoodsGrid.transform;
		int FoodsLength=this.PetFoodsList.Count;
		for(i=0;i<goodsLength;i++){
			C_PetFoodsItem item;
			if(i<FoodsLength){
				item=PetFoodsList[i];
				// Each food item is bound to the centred slot's pet id so feeding targets that
				// pet.
				item.Modeler.setGoodsInfo(goods[i],positionPetId[mIndex]);
			}else{
				Goods temp=goods[i];
				Transform petFoodsItem=(GameObject.Instantiate(Viewer.FoodsItem) as Transform);
				petFoodsItem.name="item"+i;
				petFoodsItem.parent=grid;
				petFoodsItem.localPosition=Vector3.zero;
				petFoodsItem.localScale=Vector3.one;
				item = new C_PetFoodsItem();
				this.PetFoodsList.Add(item);
				item.Build(petFoodsItem.gameObject,base.transform);
				item.Modeler.setGoodsInfo(temp,positionPetId[mIndex]);
			}
			item.setViewActive(true);
		}

		for(j=goodsLength;j<FoodsLength;j++){
			C_PetFoodsItem item;
			item=PetFoodsList[j];
			item.setViewActive(false);
		}

		Viewer.FoodsGrid.repositionNow = true;
	}

	/// <summary>
	/// Fills the detail panel for one slot from its record and the sg_pet row; it sets maxSkillNum,
	/// which setSkillShow reads, so it must run first.
	/// </summary>
	public void setPetInfo(SimpleJSON.JSONNode _petInfo,int _index){
		//根据id从数据库中找出名字，图片、星级、颜色
		setSpSkill(_petInfo,_index);

		int petId=_petInfo["pet_id"].AsInt;
		Viewer.CurrentSkillPoint.text= (string)_petInfo["skillpoint"];
		
		SimpleJSON.JSONNode m_data;
		string SqlQuery="SELECT * FROM sg_pet WHERE id="+petId;
		SQLiteQuery m_query= new SQLiteQuery(_root.ConnDBInc.DB, SqlQuery);
		while(m_query.Step()){
			
			m_data = m_query.GetOneData();
			string PetPicIcon=(string)m_data["icon1"];
			
			//设置背景图片
			UITexture ut = ((Viewer.PetbgsT[currentPosition]).GetComponent("UITexture")) as UITexture;
			// Textures are loaded under the "PetMain" key, the key Destroy releases.
			ut.mainTexture=SceneConfig.instance().LoadTexture("pet/"+PetPicIcon,"PetMain");
			ut.MakePixelPerfect();

			//设置宠物名字
			Viewer.PetName.text = (string)m_data["name"];

			Viewer.MaxSkillNum.text=(string)m_data["maxskillnums"];
			
			Viewer.EachSkillMaxLevel.text=(string)m_data["maxskilllevel"];
			
			indexStar=m_data["stars"].AsInt;
			// Star counts other than 3, 4 or 5 leave all three star views as they were.
			if(indexStar==3){
				Viewer.ThreeStarT.active=true;
				Viewer.FourStarT.active=false;
				Viewer.FiveStarT.active=false;
			}else if(indexStar==4){
				Viewer.FourStarT.active=true;
				Viewer.ThreeStarT.active=false;
				Viewer.FiveStarT.active=false;
			}else if(indexStar==5){
				Viewer.FiveStarT.active=true;
				Viewer.ThreeStarT.active=false;
				Viewer.FourStarT.active=false;
			}
			Viewer.PetName.color = ColorBgUtil.getColorBgIndex(m_data["color"].AsInt);
			
			maxSkillNum=m_data["maxskillnums"].AsInt;
			maxSkillLevel=m_data["maxskilllevel"].AsInt;
			
		}
		m_query.Release();
		
		
		//设置战力
		Viewer.PetFightPoint.text=(string)_petInfo["strength"];
		currentPetLevel=_petInfo["forwardlevel"].AsInt;
		Viewer.PetLevel.text = (string)_petInfo["forwardlevel"];

	}

	/// <summary>
	/// Shows the special skill icon and countdown for a pet; a special_skill_id of 0 hides the icon
	/// instead.
	/// </summary>
	private void setSpSkill(SimpleJSON.JSONNode _petInfo, int _index){
		int petSpSkillId=_petInfo["special_skill_id"].AsInt;
		if(petSpSkillId==0){
			setNoSPSkill();
			return;
		}
		int petLevel=_petInfo["forwardlevel"].AsInt;
		int petSpPass=_petInfo["specialpassseconds"].AsInt;
		SimpleJSON.JSONNode m_data;
		string SqlQuery="SELECT * FROM sg_pet_skill WHERE id="+petSpSkillId;
		SQLiteQuery m_query= new SQLiteQuery(_root.ConnDBInc.DB, SqlQuery);
		while(m_query.Step()){
			m_data = m_query.GetOneData();
			string BuildNums=(string)m_data["buildnums"];
			string BuildTimes=(string)m_data["buildtimes"];
			string[] BuildNumSplit=BuildNums.Split(',');
			string[] BuildTimeSplit=BuildTimes.Split(',');
			// Only the first buildnums entry is shown as the skill icon.
			string firstBuild=BuildNumSplit[0];
			string firstTime=BuildTimeSplit[0];
			string[] buildId=firstBuild.Split('|');
			string[] time=firstTime.Split('|');
			setSpTime(_index);
			//创建技能
			if(tempControl==null){
				Transform spSkill=(GameObject.Instantiate(Viewer.SpSkill) as Transform);
				spSkill.name="Skill";
				spSkill.parent = Viewer.SpSkillParent.transform;
				spSkill.localPosition = Vector3.zero;
				spSkill.localScale= Vector3.one;
				
				tempControl = new C_CommonIcon();
				tempControl.Build(spSkill.gameObject,base.transform);
				tempControl.Modeler.setRewardInfo(firstBuild);
			}else{
				tempControl.Viewer.transform.localPosition = Vector3.zero;
				tempControl.Modeler.setRewardInfo(firstBuild);
				// Shows the countdown text again after setNoSPSkill hid it.
				Viewer.SpText.gameObject.SetActive(true);
			}
		}
		m_query.Release();
	}

	private void setNoSPSkill(){
		if(tempControl!=null){
			tempControl.Viewer.transform.localPosition = new Vector3(-1000,0,0);
			Viewer.SpText.gameObject.SetActive(false);
		}
	}

    /// <summary>
    /// Runs every second; for each slot with a pending timer, remaining = need − (now − start) −
    /// pass. Example: need 3600, pass 600, started 100 s ago gives 2900, and once the sum drops
    /// below zero the slot is cleared and pet info is requested.
    /// </summary>
    private void mainInvoke()
    {
		for(int i = 0; i < StartGroup.Length; i++) {
			if(NeedGroup[i] == 0) continue;
			if(NeedGroup[i] - Time.realtimeSinceStartup + StartGroup[i] - PassGroup[i] < 0f) {
				// Zeroing NeedGroup stops repeat requests until the next Php_26_1 reloads the
				// timer.
				NeedGroup[i] = 0;
				petInfoRequest();
            }
        }
    }
	
	/// <summary>
	/// Uses the same remaining-time formula as mainInvoke and starts the one-second display
	/// countdown only if time is left.
	/// </summary>
	private void setSpTime(int _index){
		remainTime = (int)(NeedGroup[_index] - Time.realtimeSinceStartup + StartGroup[_index] - PassGroup[_index]);
		
		if (remainTime > 0) {
			if(!IsInvoking("setSpCountDown")) InvokeRepeating ("setSpCountDown", 0, 1);
		} else {
			CancelInvoke("setSpCountDown");
		}
	}
	
	/// <summary>
	/// Counts the display down locally; it is reset whenever setSpTime recomputes from the timing
	/// arrays.
	/// </summary>
	private void setSpCountDown(){
		remainTime--;
		Viewer.SpText.text=StringUtil.getFormatTime(remainTime);
	}
	
	/// <summary>
	/// Loads the needed seconds for a slot's special skill from the second field of the first
	/// buildtimes entry and stores the server's passed seconds.
	/// </summary>
	private void petSQLData(string _skillId, int _index, int skillLv, int _pass){
		SimpleJSON.JSONNode m_data = new SimpleJSON.JSONNode();
		int skillId;
		int.TryParse(_skillId,out skillId);
		string SqlQuery="SELECT * FROM sg_pet_skill WHERE id="+skillId;
		SQLiteQuery m_query= new SQLiteQuery(_root.ConnDBInc.DB, SqlQuery);
		while(m_query.Step()){
			m_data = m_query.GetOneData();
			string BuildTimeList=(string)m_data["buildtimes"];
			string[] BuildTimeSplit=BuildTimeList.Split(',');
			string firstTime=BuildTimeSplit[0];
			string[] time=firstTime.Split('|');
			NeedGroup[_index] = int.Parse(time[1]);
			PassGroup[_index] = _pass;
		}
		m_query.Release();
	}
	//OnCenterCallback(GameObject)的GameObject参数为当前屏幕上被选中的GameObject
	private void OnCenterCallback(GameObject gameObj){

		// The centred child's name is parsed as the slot index, so Positions children must be
		// named "0" to "7"; with no child the first slot is used.
		if(gameObj==null){
			 mIndex=0;
		}else{
			 mIndex=int.Parse(gameObj.name);
		}

		currentPosition=mIndex;

		SkillDataNode = positionPetInfo[mIndex]["skilldata"];

		// Slots at or past openedPage show the locked-page overlay.
		if(mIndex>=openedPage){
			Viewer.PageOpensT[mIndex].active=true;
			Viewer.NullPetDesT.active=false;
			Viewer.StarsT.active=false;
		}else{
			Viewer.PageOpensT[mIndex].active=false;
		}
		

		int posType=positionTypes[mIndex];
		
		// A slot with a pet starts the per-minute refresh timer; any other type stops it.
		playAnimaByCurrentIndex(posType);
		
		switch(posType){
			
			//没有宠物存在，只有一个加号
		case 0:
			Viewer.NullPetsT[mIndex].active=true;

			Viewer.NullPetDesT.active=true;
			Viewer.BottomT.active=false;
			Viewer.StarsT.active=false;
			setNoSPSkill();
			break;
			//有一个宠物
		case 1:
			//检查宠物是否为参战宠物
			//positionMark表示已经被选中为参战宠物的标记，mIndex表示中心位置的宠物位置
			
			Viewer.NullPetDesT.active=false;
			Viewer.StarsT.active=true;
			Viewer.BottomT.active=true;
			
			
			setPetInfo(positionPetInfo[mIndex],mIndex);
			setSkillShow();
			if(mIndex!=positionMark){
				Viewer.GoFightT.active=true;
				Viewer.AlreadyFightT.active=false;
			}else{
				Viewer.GoFightT.active=false;
				Viewer.AlreadyFightT.active=true;
			}

			// The server's battle flag overrides the positionMark comparison just above.
			if(positionPetInfo[mIndex]["battle"].AsInt==1){
				Viewer.GoFightT.active=false;
				Viewer.AlreadyFightT.active=true;
			}else{
				Viewer.GoFightT.active=true;
				Viewer.AlreadyFightT.active=false;
			}
			
			break;
			//宠物位置是否激活
		case 2:
			Viewer.NullPetDesT.active=false;
			Viewer.NullPetsT[mIndex].active=false;
			Viewer.BottomT.active=false;
			setNoSPSkill();
			break;
		}


		//设置食品列表
		getPetFoodsList();
		
		//清除喂养属性
		for(int i=0;i<12;i++){
			Viewer.PlusTypeAndValues[i].text=string.Empty;
		}
		
		//当前宠物的喂养属性
		if(posType!=1){//0表示没有宠物，2表示宠物位置未开放，只有一个1时是有宠物
			return;
		}
		refreshFeedPetExp();
		
		string petBuff=positionPetInfo[mIndex]["buff"]["buff"].ToString();
		if(petBuff.Equals("[  ]")){
			return;
		}
		
		// Strips the outer brackets of the buff text; each entry such as "\"3\":\"50\"" loses
		// spaces, splits on the colon and loses its quotes, giving type 3 and value 50.
		string perpetBuff=petBuff.Substring(1,petBuff.Length-2);
		string[] buff=perpetBuff.Split(","[0]);
		string affixTypesSqlWhere="SELECT * FROM sg_affix WHERE A=";
		{
			SQLiteQuery m_query;
			SimpleJSON.JSONNode temp;
			for(int i=0;i<buff.Length;i++){
				buff[i]=buff[i].Replace(" ",string.Empty);
				string[] attr=buff[i].Split(":"[0]);
				int type=int.Parse(attr[0].Substring(1,attr[0].Length-2));
				affixTypesSqlWhere=affixTypesSqlWhere+type;
				m_query= new SQLiteQuery(_root.ConnDBInc.DB, affixTypesSqlWhere);
				affixTypesSqlWhere="SELECT * FROM sg_affix WHERE A=";
				while(m_query.Step()){
					
					temp = m_query.GetOneData();
					// The affix row's B column names the buff, and the matching value label shows
					// "+50".
					Viewer.PlusTypeAndValues[i].text=((string)temp["B"])+":";
					Viewer.PlusTypeAndValues[i+6].text="+"+attr[1].Substring(1,attr[1].Length-2);
				}m_query.Release();
			}
		}
	}

	//根据类型，宠物编号，星级，颜色名称来设置相应动画
	private void playAnimaByCurrentIndex(int type){
		if(type==1){//有宠物的情况下
			startAnimaGetExpPerMinute();
		}else{
			CancelInvoke("applyFormPhp_26_1");
			isActivieAnimaing=false;
		}
	}
	
	/// <summary>
	/// The first refresh waits animaRemainTimes seconds and later ones every 60 seconds.
	/// </summary>
	private void startAnimaGetExpPerMinute(){
		if(!isActivieAnimaing){
			InvokeRepeating("applyFormPhp_26_1",animaRemainTimes,60f);
		}
		isActivieAnimaing=true;
	}
	
	/// <summary>
	/// Timer body: sends the same request as petInfoRequest, plays the feed effect and redraws the
	/// experience bar.
	/// </summary>
	private void applyFormPhp_26_1(){
		SimpleJSON.JSONNode node = new SimpleJSON.JSONClass ();
		node["code"] = "26-1";
		node["data"] = ""; 
		StartCoroutine("startFeedAnima");
		_root.NetProxyInc.send_to_socket_php(node,true);
		refreshFeedPetExp();

	}


	
	/// <summary>
	/// Example: 10 becomes 9; a value of 0 or below wraps to 60, the repeat interval.
	/// </summary>
	private void setAnimaRemainTime(){
		animaRemainTimes--;
		if(animaRemainTimes<=0){
			animaRemainTimes=60;
		}
	}

	/// <summary>
	/// Position -1 means the pet is outside every slot; otherwise the slot is marked filled with
	/// its id and record.
	/// </summary>
	public void setPositionViewShow(int _position,int _petId,SimpleJSON.JSONNode _petItemInfo){

		if(_position==-1){
			return;
		}else{
			Viewer.NullPetsT[_position].active=false;//去掉加号
			Viewer.PetbgsT[_position].active=true;//显示宠物
			positionTypes[_position]=1;//设置类型为有宠物
			positionPetId[_position]=_petId;//宠物id
			positionPetInfo[_position]=_petItemInfo;

		}
	}
	
		/// <summary>
		/// Opens a confirm panel whose message depends on the slot; for slots 6 and 7 the slot-5
		/// message has "800" replaced by "1000" or "1200", the same numbers on_Confirm_Click2
		/// checks gold against.
		/// </summary>
		public void on_Unlock_click(EventData e){

			clickOne=e.Name;

			Transform temp=(GameObject.Instantiate(Viewer.TipsPanelT) as Transform);
			temp.parent= SceneConfig.instance().NGUIRoot;    
			temp.localScale=new Vector3(1,1,1);
			temp.localPosition=new Vector3(0,0,0);
			TipPanel tempControl=temp.GetComponent<TipPanel>();
			tempControl.confirm=on_Confirm_Click2;

			switch(clickOne){
			case "1":
				tempControl.init(_root.getLanguageByCode(10059),_root.getLanguageByCode(10368));
				break;
			case "2":
				tempControl.init(_root.getLanguageByCode(10059),_root.getLanguageByCode(10369));
				break;
			case "3":
				tempControl.init(_root.getLanguageByCode(10059),_root.getLanguageByCode(10370));
				break;
			case "4":
				tempControl.init(_root.getLanguageByCode(10059),_root.getLanguageByCode(10371));
				break;
			case "5":
				tempControl.init(_root.getLanguageByCode(10059),_root.getLanguageByCode(10372));
				break;
			case "6":
				tempControl.init(_root.getLanguageByCode(10059),_root.getLanguageByCode(10372).Replace("800","1000"));
				break;
			case "7":
				tempControl.init(_root.getLanguageByCode(10059),_root.getLanguageByCode(10372).Replace("800","1200"));
				break;
			}
		}

		/// <summary>
		/// The local currentPetLevel holds the user's level from UserInfo and hides the field of
		/// the same name.
		/// </summary>
		private void on_Confirm_Click2(){

		int currentPetLevel = _root.UserInfo["level"].AsInt;
		int gold = _root.UserInfo["gold"].AsInt;

		switch(clickOne){
		case "1":
			// Slots 1 to 3 send the user to recharge only when both level and gold are below the
			// thresholds; example: level 48 and gold 200 for slot 2 recharges, while level 55 with
			// the same gold goes on to the unlock request.
			if(currentPetLevel < 45 && gold < 100){
				_root.showGuideRecharge();
				return;
			}

			break;
		case "2":
			if(currentPetLevel < 50 && gold < 300){
				_root.showGuideRecharge();
				return;
			}

			break;
		case "3":
			if(currentPetLevel < 60 && gold < 500){
				_root.showGuideRecharge();
				return;
			}
			break;
		case "4":
			if( gold < 600){
				_root.showGuideRecharge();
				return;
			}
			break;
		case "5":
			if( gold < 800){
				_root.showGuideRecharge();
				return;
			}
			break;
		case "6":
			if( gold < 1000){
				_root.showGuideRecharge();
				return;
			}
			break;
		case "7":
			if(gold < 1200){
				_root.showGuideRecharge();
				return;
			}
			break;
		}

				// The unlock request carries no slot; the reply Php_26_12 acts on the centred slot
				// mIndex.
				SimpleJSON.JSONNode node = new SimpleJSON.JSONClass ();
				node["code"] = "26-12";
				node["data"] = ""; 
				_root.NetProxyInc.send_to_socket_php(node,true);
		}

	
	/// <summary>
	/// Returns the centred slot to the empty state with its plus sign.
	/// </summary>
	private void addPetPositionView(){
		positionTypes[mIndex]=0;
		Viewer.NullPetsT[mIndex].active=true;
		Viewer.NullPetDesT.active=true;
		Viewer.BottomT.active=false;
		Viewer.StarsT.active=false;
	}
	

	
	public void on_EatBtn_click(EventData e){
		Viewer.BasicT.active=false;
		Viewer.EatT.active=true;
	}
		
	public void on_FeedBtn_click(EventData e){
		Viewer.BasicT.active=false;
		refreshFeedPetExp();
		Viewer.feedT.active=true;
	}

	/// <summary>
	/// Example: at forwardlevel 4 the sg_levelup column lv5 gives the target; forwardexp 120
	/// against 300 shows "120/300" and a 0.4 bar. Runs for any slot type other than 0.
	/// </summary>
	private void refreshFeedPetExp(){
			int posType=positionTypes[mIndex];
			//刷新经验
			if(posType!=0){//0表示没有宠物，2表示宠物位置未开放，只有一个1时是有宠物
				
				string levelupSqlWhere="SELECT * FROM sg_levelup WHERE id=" +
					"(SELECT levelup_id FROM sg_pet WHERE id="+positionPetInfo[mIndex]["pet_id"].AsInt+")";
				SQLiteQuery m_query= new SQLiteQuery(_root.ConnDBInc.DB, levelupSqlWhere);
				SimpleJSON.JSONNode m_data;
				int currentLevel=positionPetInfo[mIndex]["forwardlevel"].AsInt;
				Viewer.PetLevelupLevel.text=currentLevel.ToString();
				while(m_query.Step()){
					
					m_data = m_query.GetOneData();
					string levelTypePets=(string)m_data["lv"+((currentLevel+1).ToString())];
					string petCurrentExp = positionPetInfo[mIndex]["forwardexp"];
					Viewer.PetExpPercentText.text = petCurrentExp +"/"+ levelTypePets;
					Viewer.PetExpPercentValue.value = ((Convert.ToInt32(petCurrentExp)*1f)/Convert.ToInt32(levelTypePets));
					
				}m_query.Release();
			}
		}
	public void on_LearnSkillBtn_click(EventData e){
		Viewer.BasicT.active=false;
		Viewer.LearnSkillT.active=true;
	}
	/// <summary>
	/// Opens the pet bag with the last petlist and hides this screen.
	/// </summary>
	public void on_PetBagBtn_click(EventData e){

		C_PetBag temp = new C_PetBag();
	
		_root.MVCManagerInc.add_control("C_PetBag",temp);
		_root.MVCManagerInc.hide_control("C_PetMain");
		temp.Modeler.petListInit(petListInfo);
	}
	public void on_AvatorBtn_click(EventData e){
		Viewer.AvatorT.active=true;
		setAllPetShow();
	}
	public void on_CloseAvator_click(EventData e){
		Viewer.AvatorT.active=false;
	}
	public void on_EatReturnBtn_click(EventData e){
		Viewer.EatT.active=false;
		Viewer.BasicT.active=true;
		Viewer.PlusIconT.active=true;//加号图片
		Viewer.SacrificePetPic.atlas=Viewer.Atlas[0];
		Viewer.SacrificePetPic.spriteName="officer_2";
		Viewer.SelectedPetBg.active=false;
		Viewer.EatSkillPoint.text=string.Empty;
		user_pet_ids[0]=new SimpleJSON.JSONNode();
	}
	public void on_EatExecuteBtn_click(EventData e){
		// A placeholder in slot 0 means no sacrifice was chosen, so a tip is shown and nothing is
		// sent.
		if(user_pet_ids[0].ToString()=="JSONNode" ){
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10374));
			return;
		}
		petEatRequest();
		Viewer.PlusIconT.active=true;//加号图片显示
		Viewer.SacrificePetPic.atlas=Viewer.Atlas[0];
		Viewer.SacrificePetPic.spriteName="officer_2";
		Viewer.SelectedPetBg.active=false;
		Viewer.EatSkillPoint.text=string.Empty;
		petInfoRequest();
	}
	public void on_AddSacrifctBtn_click(EventData e){
		C_PetList PetListInstance = new C_PetList();
		_root.MVCManagerInc.add_control("C_PetList",PetListInstance);
		_root.MVCManagerInc.hide_control("C_PetMain");
		// The last argument pair differs from on_AddPets1_click, and this path hides the main
		// screen first.
		PetListInstance.Modeler.petListInit(petListInfo, currentPosition, positionPetId[currentPosition], true, 0);
		// Example: 5 pets in the list with 3 in slots gives 2 outside, so the no-pet description
		// stays hidden.
		isBagHasEquip = allEquipCont - equipedCount > 0;
		PetListInstance.Modeler.setNoPetDesActive(!isBagHasEquip);
		PetListInstance.Modeler.setShowType();
	}
	public void on_FeedReturnBtn_click(EventData e){
		Viewer.FoodsScrollView.ResetPosition();
		Viewer.feedT.active=false;
		Viewer.BasicT.active=true;
	}
	public void on_OneKeyFeedBtn_click(EventData e){
		SimpleJSON.JSONNode node = new SimpleJSON.JSONClass ();
		node["code"] = "26-11";
		node["data"] = new SimpleJSON.JSONClass ();
		node["data"]["user_pet_id"].AsInt =  positionPetId[mIndex];
		_root.NetProxyInc.send_to_socket_php(node,true);
	}

	IEnumerator startFeedAnima(){
		Viewer.Anima_Feed.active=true;
		yield return new WaitForSeconds(0.6f);
		Viewer.Anima_Feed.active=false;
	}
	
	public void on_SkillReturnBtn_click(EventData e){
		Viewer.LearnSkillT.active=false;
		Viewer.BasicT.active=true;
	}
	public void on_ResettingBtn_click(EventData e){

			Transform temp=(GameObject.Instantiate(Viewer.TipsPanelT) as Transform);
			temp.parent= SceneConfig.instance().NGUIRoot;    
			temp.localScale=new Vector3(1,1,1);
			temp.localPosition=new Vector3(0,0,0);
			TipPanel tempControl=temp.GetComponent<TipPanel>();
			tempControl.confirm=on_Confirm_Click;
			// The message is formatted with indexStar*10; example: a 4-star pet gives 40.
			tempControl.init(_root.getLanguageByCode(10059),string.Format(_root.getLanguageByCode(10375),(indexStar*10)));
	}

	private void on_Confirm_Click(){
		petSkillResetRequest();
	}
	public void on_LearnExecuteBtn_click(EventData e){
		petLearnSkillRequest();
	}
	/// <summary>
	/// Switches the buttons at once and records the slot in positionMark before the server
	/// confirms.
	/// </summary>
	public void on_GoFightBtn_click(EventData e){
		Viewer.GoFightT.active=false;
		Viewer.AlreadyFightT.active=true;
		positionMark=mIndex;
		//保存切换宠物记录
		petGoFightRequest();
		petInfoRequest();

	}
	//宠物详情
	public void on_PetDetailCloseBtn_click(EventData e){
		Viewer.PetDetailT.active=false;
	}
	public void on_AddPets1_click(EventData e){
				
		C_PetList PetListInstance = new C_PetList();
				
		_root.MVCManagerInc.add_control("C_PetList",PetListInstance);
		PetListInstance.Modeler.petListInit(petListInfo,currentPosition,positionPetId[currentPosition],false,0);
		// Stops the per-minute refresh timer while the picker is open.
		CancelInvoke ("applyFormPhp_26_1");
		isBagHasEquip = allEquipCont - equipedCount > 0;
		PetListInstance.Modeler.setNoPetDesActive(!isBagHasEquip);
		
	}

		public void on_AddPets2_click(EventData e){

		C_PetDetailInfo PetDetailInfoInstance = new C_PetDetailInfo ();
		
		_root.MVCManagerInc.add_control("C_PetDetailInfo",PetDetailInfoInstance);
		
		
		isBagHasEquip = allEquipCont - equipedCount > 0;

		PetDetailInfoInstance.Modeler.setPetInfo(positionPetInfo[mIndex],petListInfo,!isBagHasEquip);

		}

		//-后面外部调用的--方法--以下是被外部调用的方法--------
		//------------------------------------------------卸载宠物
		public void setAfterUnloadInfo(){
			Viewer.PlusIconT.active=true;//加号图片显示
			Viewer.SacrificePetPic.atlas=Viewer.Atlas[0];
			Viewer.SacrificePetPic.spriteName="officer_2";
			Viewer.SelectedPetBg.active=false;
			Viewer.NullPetsT[mIndex].active=true;//加号位置显示
			Viewer.PetbgsT[mIndex].active=false;
			Viewer.StarsT.active=false;
			positionTypes[mIndex]=0;
			positionPetId[mIndex]=0;
			positionPetInfo[mIndex]=new SimpleJSON.JSONNode();
			setNoSPSkill();
		}

		public void setEatPetInfo(int _sacrificePetId,string _petIcon,int _petStar,int _petColor,string _skillPoint,int _petDbId){
			
			// The skill-point text is kept only when the sacrifice has the same pet_id as the
			// centred pet, otherwise "0" is used.
			if(positionPetInfo[mIndex]["pet_id"].AsInt == _petDbId){
				skillP = _skillPoint;
			}else{
				skillP = "0";
			}
			
			Viewer.EatSkillPoint.text = skillP;
			
			
			// Filling element 0 is what lets on_EatExecuteBtn_click send the eat request.
			user_pet_ids[0]=_sacrificePetId.ToString();
			
			Viewer.PlusIconT.active=false;//加号图片消失
			Viewer.SacrificePetPic.atlas=Viewer.Atlas[1];
			Viewer.SacrificePetPic.spriteName=_petIcon;//显示献祭的宠物图片
			Viewer.SelectedPetBg.spriteName = ColorBgUtil.getBgColor1ByIndex(_petColor);//显示宠物背景颜色边缘
			Viewer.SelectedPetBg.active=true;
		}
		
		
		public void setAllPetShow(){
			if (!whetherFirstTime) {
				Viewer.AllPetListGrid.Reposition ();
				return;
			}


			int temp=1;
		Transform grid = Viewer.AllPetListGrid.transform;
		SimpleJSON.JSONNode petAllData;
		// Builds one icon per sg_pet row with id up to 11, named item1, item2 and so on in id
		// order.
		string SqlQuery="SELECT * FROM sg_pet WHERE id<=11 ORDER BY id asc";
		SQLiteQuery m_query = new SQLiteQuery(_root.ConnDBInc.DB,SqlQuery);
		while(m_query.Step()){
			
			petAllData=m_query.GetOneData();
			Transform petAllItem=(GameObject.Instantiate(Viewer.PetItem) as Transform);
			petAllItem.name="item"+temp;temp=temp+1;
			petAllItem.parent=grid;
			petAllItem.localPosition=Vector3.zero;
			petAllItem.localScale=Vector3.one;

			C_PetIcon petIncon = new C_PetIcon();
			this.AllPets.Add(petIncon);
			petIncon.Build(petAllItem.gameObject,base.transform);
			petIncon.Modeler.setInfo(petAllData);

		}
		m_query.Release();
		Viewer.AllPetListGrid.Reposition();
		whetherFirstTime = false;
	}

	//设置宠物信息
	public void setPetDetailInfoView(SimpleJSON.JSONNode _info){
		Viewer.PetDetailT.active=true;
		Viewer.PetDetailName.text=(string)_info["name"];
		Viewer.PetDetailPic.spriteName=(string)_info["icon2"];
		int petStar=_info["stars"].AsInt;
		// Star count picks the colour of the name and background: 3 green, 4 cyan, 5 magenta;
		// other values keep the current colours.
		if(petStar==3){
			Viewer.PetDetailBg.color=new Color(0f,1f,0f,1f);
			Viewer.PetDetailName.color=new Color(0f,1f,0f,1f);
		}else if(petStar==4){
			Viewer.PetDetailBg.color=new Color(0f,1f,1f,1f);
			Viewer.PetDetailName.color=new Color(0f,1f,1f,1f);
		}else if(petStar==5){
			Viewer.PetDetailBg.color=new Color(1f,0f,1f,1f);
			Viewer.PetDetailName.color=new Color(1f,0f,1f,1f);
		}
		
		Viewer.PetDetailDes.text=(string)_info["skillnumsintro"];
	}

	public void setSkillShow(){
		// bufflist is sorted by petskill_id from high to low by swapping; example: ids 3, 7, 5
		// become 7, 5, 3.
		SimpleJSON.JSONNode tempSkillArray=positionPetInfo[mIndex]["buff"]["bufflist"];
		string skillString = (string)positionPetInfo[mIndex]["skilldata"];
		int bufflistlength=tempSkillArray.Count;
		{
			SimpleJSON.JSONNode temp;
			for(int i=0;i<(bufflistlength-1);i++){
				int itempid=tempSkillArray[i]["petskill_id"].AsInt;
				for(int j=i+1;j<bufflistlength;j++){
					itempid=tempSkillArray[i]["petskill_id"].AsInt;
					int jtempid=tempSkillArray[j]["petskill_id"].AsInt;
					if(jtempid>itempid){
						temp=tempSkillArray[i];
						tempSkillArray[i]=tempSkillArray[j];
						tempSkillArray[j]=temp;
					}
				}	
			}
		}

		Transform grid = Viewer.SkillListGrid.transform;
		int allSkillLength=this.allSkills.Count;
		int skillIndex = 0;
		//生成开放技能
		for(int i=0;i<maxSkillNum;i++){
		C_PetSkillItem itemControl;
		if(i<allSkillLength){
			itemControl=allSkills[i];
			if(i<bufflistlength){
					int idSkillTemp=tempSkillArray[i]["petskill_id"].AsInt;

					// Finds the slot number (third field) of the skilldata entry with this skill's
					// id; when none matches, skillIndex keeps the value from the previous cell.
					for(int j =0;j < skillString.Split(',').Length;j++){
						string id = skillString.Split(',')[j].Split('|')[0];
						if(int.Parse(id) == idSkillTemp){
							skillIndex = int.Parse(skillString.Split(',')[j].Split('|')[2]);
						}
					}
					itemControl.Modeler.setShowView(positionPetInfo[mIndex],tempSkillArray[i],skillIndex,true);

			}else{
				itemControl.Viewer.SkillPic.atlas = itemControl.Viewer.PetAtlas[1];
				itemControl.Viewer.SkillBg.spriteName="props_2";
				itemControl.Viewer.SkillPic.width = 38;
				itemControl.Viewer.SkillPic.height = 54;
				itemControl.Viewer.SkillPic.spriteName="suo";
				itemControl.Viewer.Lock.gameObject.SetActive(false);
				itemControl.Viewer.TextT.active=false;
				((BoxCollider)((itemControl.Viewer.SkillPic.transform).GetComponent("BoxCollider")) as BoxCollider).enabled = false;
			}
		
		}else{
			Transform skillItem=(GameObject.Instantiate(Viewer.SkillItemT) as Transform);
			skillItem.name="skill"+i;
			skillItem.parent=grid;
			skillItem.localPosition=Vector3.zero;
			skillItem.localScale=Vector3.one;
			itemControl = new C_PetSkillItem();
			allSkills.Add(itemControl);
			itemControl.Build(skillItem.gameObject,base.transform);
				if(i<bufflistlength){
					int idSkillTemp=tempSkillArray[i]["petskill_id"].AsInt;
					for(int j =0;j < skillString.Split(',').Length;j++){
						string id = skillString.Split(',')[j].Split('|')[0];
						if(int.Parse(id) == idSkillTemp){
							skillIndex = int.Parse(skillString.Split(',')[j].Split('|')[2]);
						}
					}
					itemControl.Modeler.setShowView(positionPetInfo[mIndex],tempSkillArray[i],skillIndex,true);
			}else{
				itemControl.Viewer.SkillPic.atlas = itemControl.Viewer.PetAtlas[1];
				itemControl.Viewer.SkillPic.width = 38;
				itemControl.Viewer.SkillPic.height = 54;
				itemControl.Viewer.SkillPic.spriteName="suo";
				itemControl.Viewer.Lock.gameObject.SetActive(false);
				itemControl.Viewer.TextT.active=false;			
				((BoxCollider)((itemControl.Viewer.SkillPic.transform).GetComponent("BoxCollider")) as BoxCollider).enabled = false;
			}
		}
		
		itemControl.setViewActive(true);
	}
		
		// Pooled cells beyond this pet's skill limit are hidden, not destroyed.
		for(int i=maxSkillNum;i<allSkillLength;i++){
			C_PetSkillItem itemControl;
			itemControl=allSkills[i];
			itemControl.setViewActive(false);
		}
		
		Viewer.SkillListGrid.Reposition();

		//重置按钮会灰掉
		string tempreset = (string)positionPetInfo[mIndex]["skilldata"];

		int skillpoints=positionPetInfo[mIndex]["skillpoints"].AsInt;
		int skillpoint=positionPetInfo[mIndex]["skillpoint"].AsInt;


		// The reset button is greyed out when skillpoint equals skillpoints.
		if(skillpoint == skillpoints){
			Viewer.ResetBtnT.active = false;
			Viewer.ResetGrayBtnT.active = true;
		}else{
			Viewer.ResetBtnT.active = true;
			Viewer.ResetGrayBtnT.active = false;
		}

			
		if(tempreset == null){
			return;
		}
		string[] arraytempreset = tempreset.Split(',');
		int arraytemprsetlength = arraytempreset.Length;
		int count = 0;
		// Counts entries whose id is "0"; example: "4|1|0,0|0|1,0|0|2" gives 2, so cells 2 and 1
		// are blanked with PetAtlas[0] and an empty sprite.
		for(int i = 0; i < arraytemprsetlength;i++){
			//获取内部的子项集合
			string[] skilllevel = arraytempreset[i].Split('|');
			if(skilllevel[0].Equals("0")){
				 count = count+1;
			}
		}
		for(int i = 0; i < count; i++){
			allSkills[arraytemprsetlength - i - 1].Viewer.SkillPic.atlas = allSkills[arraytemprsetlength - i - 1].Viewer.PetAtlas[0];
			allSkills[arraytemprsetlength - i - 1].Viewer.SkillPic.spriteName=string.Empty;
		} 
	}
	public void setTopInfo(){
		SimpleJSON.JSONNode userInfo=_root.UserInfo;
		Viewer.UserFightPoint.text=(string)userInfo["strength"];
		Viewer.Copper.text =(string)userInfo["copper"];
		Viewer.Coin.text =(string)userInfo["gold"];
	}
	/// <summary>
	/// Returns false when a pet with this pet_id already sits in any slot, otherwise true.
	/// </summary>
	public bool whetherCanUpline(int _id){
		SimpleJSON.JSONNode tempPetInfo;
		int positionPetInfoLength=Open_Condition_Count;
		for(int i=0;i<positionPetInfoLength;i++){
			if(positionPetInfo[i].ToString()!="JSONNode"){
				tempPetInfo=positionPetInfo[i];
				int tempPetId=tempPetInfo["pet_id"].AsInt;
				if(tempPetId==_id){
					return false;
				}
			}
		}
		return true;
	}
	//--添加食物，添加技能-----------------------------------
public void BagToMain(int _id,int _type){
	SimpleJSON.JSONNode tempPetInfo;
	int positionPetInfoLength=Open_Condition_Count;
	for(int i=0;i<positionPetInfoLength;i++){
		if(positionPetInfo[i].ToString()!="JSONNode"){
			tempPetInfo=positionPetInfo[i];
			int tempPetId=tempPetInfo["pet_id"].AsInt;
			if(tempPetId==_id){
			   Viewer.CenterOnChild.CenterOn(Viewer.Positions[i]);
			   if(_type==1){
					Viewer.BasicT.active=false;
					Viewer.LearnSkillT.active=false;
					Viewer.feedT.active=true;
				   getPetFoodsList();
				}else if(_type==2){
					Viewer.BasicT.active=false;
					Viewer.feedT.active=false;
					Viewer.LearnSkillT.active=true;
				}
			}
		}
	}
}	
	
	/// <summary>
	/// Returns the centred pet's table id (pet_id), unlike getCurrentBackPetId, which returns its
	/// server id (the petlist "id").
	/// </summary>
	public int getCurrentPetId(){
		return positionPetInfo[mIndex]["pet_id"].AsInt;
	}
	public int getCurrentBackPetId(){
		return positionPetId[mIndex];
	}

	/// <summary>
	/// Stores the first pet with battle 1 in HeroServiceDao, or null when none has it; example:
	/// battle flags 0, 1, 1 store the second pet.
	/// </summary>
	public void refreshLineUpPetList(SimpleJSON.JSONNode PetList) {
		var petlist = ((PetList ["petlist"]) as SimpleJSON.JSONArray);
		SimpleJSON.JSONArray temp = new SimpleJSON.JSONArray ();
		for (int i = 0; i < petlist.Count; i++) {
			SimpleJSON.JSONNode T = petlist [i];
			if(T["battle"].AsInt == 1) {
				temp.Add(T);
			}
		}
		if (temp.Count==0) {
			HeroServiceDao.instance ().Petlist = null;
		} else { 
			HeroServiceDao.instance ().Petlist = temp [0];
		}
	}
}
