/*
 * Fills the battle-lost screen and routes its buttons. init binds five buttons to on_click,
 * tagging each with a name. It enables the loss music's UIPlaySound only when music is on.
 * getFileContent takes SelectPointData from the battle proxy model and uses its code to choose the
 * level data, difficulty badge, stars and title. on_click later reads the same stored code to
 * decide which screen the confirm button opens, so getFileContent must run before that button is
 * used.
 */
using SimpleJSON;

public class M_FightLose : ModelBase
{

	//自身对象
	public V_FightLose Viewer;
	
	//控制反射对象
	public C_FightLose Controler;

	/// <summary>
	/// Set by getFileContent and read by the confirm branch of on_click.
	/// </summary>
	private JSONNode SelectPointData;

	public void init()
	{
		this.Viewer.HeroStrength.onClick.Add(new EventDelegate(this, "on_click",new EventData(this,"HeroStrength")));
		this.Viewer.EquipmentStrength.onClick.Add(new EventDelegate(this, "on_click",new EventData(this,"EquipmentStrength")));
		this.Viewer.FamousHero.onClick.Add(new EventDelegate(this, "on_click",new EventData(this,"FamousHero")));
		this.Viewer.PetFeed.onClick.Add(new EventDelegate(this, "on_click",new EventData(this,"PetFeed")));
		this.Viewer.ConfirmBtnClick.onClick.Add(new EventDelegate(this, "on_click",new EventData(this,"ConfirmBtnClick")));
		playMusicOrNot ();
	}

	/// <summary>
	/// 确定是否要播放音乐
	/// </summary>
	private void playMusicOrNot(){
		bool IsPlaySound = SceneConfig.instance().PlayMusic;
		if (IsPlaySound) {
			(Viewer.fightLoseMusic.transform.GetComponent("UIPlaySound") as UIPlaySound).enabled =true;
		} else {
			(Viewer.fightLoseMusic.transform.GetComponent("UIPlaySound") as UIPlaySound).enabled =false;
		}
	}

	/// <summary>
	/// Every case except PetFeed plays the main audio before opening a screen through
	/// MVCManagerInc. FamousHero does both only when checkSystemOpen allows that system, and
	/// PetFeed just shows the tip for language code 10024.
	/// </summary>
	private void on_click(EventData e){
		switch(e.Name){
			case "HeroStrength": SceneConfig.instance().PlayMainAudio(); this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Generals"]); break;
			case "EquipmentStrength": SceneConfig.instance().PlayMainAudio(); this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["EquipBag"]); break;
			case "FamousHero":
				if(SceneConfig.instance().checkSystemOpen(SystemType.FamousGeneral, true))
				{
					SceneConfig.instance().PlayMainAudio();
					this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["FamousGeneral"], false);
				}
				break;
			case "PetFeed":
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
				break;
			case "ConfirmBtnClick":
				SceneConfig.instance().PlayMainAudio();
				// Several codes share a target: 17-3 and 17-4 open DuplicateOther, 33-2 and 33-7
				// open TrialTower, and 29-2, 29-9 and 29-4 open Mineral. An unlisted code opens
				// nothing beyond the click sound.
				switch((string) this.SelectPointData["code"]){
					case "17-2": this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["DuplicateNode"]); break;
					case "17-3": this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["DuplicateOther"]); break;
					case "17-4": this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["DuplicateOther"]); break;
					case "28-5": this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Arena"]); break;
					case "33-2": this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["TrialTower"]); break;
					case "33-7": this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["TrialTower"]); break;
					case "29-2":this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Mineral"]); break;
					case "29-9":this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Mineral"]); break;
					case "29-4":this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Mineral"]); break;
					case "11-6": this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Mail"]); break;
				}
				break;
		}
	}

	/// <summary>
	/// 处理界面上的数据
	/// </summary>
	public void getFileContent(JSONNode data){
		bool IsCopyElite = false;
		var M_MB = _root.MVCManagerInc.get_model("C_BattleProxy") as M_BattleProxy;
	 	SelectPointData = M_MB.SelectPointData;
		// File starts as an empty node and is replaced only for 17-2, 33-2 and 33-7. Every other
		// code keeps the empty node.
		JSONNode File = new JSONClass();
		// 关卡难度  0-简单,1-普通,2-困难
		var difficultyLevel = 0;
		// 设置敌人模型和判断
		switch ((string) SelectPointData ["code"]) {
		case "17-2":
				var model_CP = _root.MVCManagerInc.get_model("C_CopyPoint") as M_CopyPoint;
				File = model_CP.getPointData();
				difficultyLevel = model_CP.getDifficultyLevel();
				break;
			case "17-3": 
				var model_CN = _root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate;
				// This is the only branch that uses the data argument.
				model_CN.refreshEliteData(data["content"]["elitecopy"]);	// 修改对应的n+1的数据
				break;
			case "17-4" :
				break;
			case "28-5" :
				break;
			case "33-2" :
				// Trial tower levels use the selected point itself as level data and skip the star
				// check below.
				File = this.SelectPointData;
				difficultyLevel = 0;
				IsCopyElite = true;
				break;
			case "33-7" :
				File = this.SelectPointData;
				difficultyLevel = 0;
				IsCopyElite = true;
				break;
		}
		// 设置关卡名字
		Viewer.EnemyName.text = (string)File["name"];
		// 设置关卡难度
		switch(difficultyLevel){
			// Only activates the badge for the level; nothing is turned off here, and any other
			// value shows no badge.
			case 0: this.Viewer.FightModeSimple.active = true;break;
			case 1: this.Viewer.FightModeNormal.active = true;break;
			case 2: this.Viewer.FightModeHard.active = true;break;
		}
		// 消灭星数检测
		if (!IsCopyElite) {
			// Star i is shown only if winstar i equals 1, and it turns white when more than i
			// passes are recorded. For example, two passtimes entries with all winstar values at 1
			// show three stars: the first two white, the third keeping its prefab color.
			var NowStar = File ["passtimes"].AsArray.Count;
			// 设置星星1/2/3
			for (var i = 0; i < 3; i++) {
				if(File ["winstar"+i].AsInt == 1){
					this.Viewer.Stars[i].gameObject.SetActive(true);
					if(NowStar > i){
						this.Viewer.Stars[i].color = UnityEngine.Color.white;
					}
				} else {
					this.Viewer.Stars[i].gameObject.SetActive(false);
				}
			}
		}
		// 设置困难难度等级
		switch ((string) this.SelectPointData ["code"]) {
			// These cases override the earlier setup. The simple badge and all three stars become
			// active whatever File held.
			case "17-3": this.Viewer.FightModeSimple.active = true;this.Viewer.Stars[0].gameObject.SetActive(true); this.Viewer.Stars[1].gameObject.SetActive(true); this.Viewer.Stars[2].gameObject.SetActive(true); break;
			case "17-4":
				this.Viewer.FightModeSimple.active = true;
				this.Viewer.Stars[0].gameObject.SetActive(true); 
				this.Viewer.Stars[1].gameObject.SetActive(true); 
				this.Viewer.Stars[2].gameObject.SetActive(true);
			// For activity copies the title is replaced by the name from the sg_activitycopy row
			// matching activitycopy_id, if that row exists. The query is released either way.
			var GyCopySql = "SELECT * FROM sg_activitycopy WHERE id = " + SelectPointData["activitycopy_id"].AsInt;
			var GyCopySql_Query = new SQLiteQuery(this._root.ConnDBInc.DB,GyCopySql);
			if (GyCopySql_Query.Step()) {
				var GyData = GyCopySql_Query.GetOneData();
				Viewer.EnemyName.text = (string)GyData["name"];
			}
			GyCopySql_Query.Release();
			GyCopySql_Query = null;
				break;
			case "33-2":  this.Viewer.FightModeSimple.active = true;this.Viewer.Stars[0].gameObject.SetActive(true); this.Viewer.Stars[1].gameObject.SetActive(true); this.Viewer.Stars[2].gameObject.SetActive(true);break;
			case "33-7":  this.Viewer.FightModeSimple.active = true;this.Viewer.Stars[0].gameObject.SetActive(true); this.Viewer.Stars[1].gameObject.SetActive(true); this.Viewer.Stars[2].gameObject.SetActive(true);break;
		}
	}

	public void Destroy()
	{
	}
}
