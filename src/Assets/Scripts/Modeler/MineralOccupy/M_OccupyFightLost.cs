/*
 * Drives the defeat screen shown after a mineral-area fight. init ties each viewer button to
 * on_click with a name tag and subscribes to the 18-20 reply events. getFileContent then reads the
 * selected point from the battle proxy model, and SetInfo stores the sending user's id. Most
 * buttons open another module through the MVC manager. FriendTeam hides the battle and requests
 * that user's squad, and the battle comes back when the squad view closes or the request fails.
 */
using UnityEngine;
using SimpleJSON;

public class M_OccupyFightLost : ModelBase
{
	public V_OccupyFightLost Viewer;
	public C_OccupyFightLost Controler;
	private int user_id;
	private string minearea_id;
	private JSONNode SelectPointData;

	public M_OccupyFightLost ()
	{
	}

	public void init()
	{
		// Each EventData carries the name that on_click switches on, so every name here must match
		// a case label there.
		Viewer.WeaponStrengthen.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"WeaponStrengthen"))) ;
		Viewer.RoleStrengthen.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"RoleStrengthen"))) ;
		Viewer.GetNewRole.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"GetNewRole"))) ;
		Viewer.RaisePet.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"RaisePet"))) ;
		Viewer.FriendTeam.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"FriendTeam"))) ;
		Viewer.FightReport.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"FightReport"))) ;
		Viewer.FightReplay.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"FightReplay"))) ;
		Viewer.Comfirm.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"Comfirm"))) ;
		EventCenter.instance().asyn_add( this, "Php_18_20");
		EventCenter.instance().asyn_add( this, "Php_18_20_error" );
	}
	

	public void getFileContent(JSONNode data){
		
		// The data argument is not read; the selection comes from the model registered under
		// "C_BattleProxy", which must exist before this runs.
		SelectPointData = (_root.MVCManagerInc.get_model("C_BattleProxy") as M_BattleProxy).SelectPointData;
		
		
		
		SetInfo();
	}
	public void SetInfo(){		
		user_id = SelectPointData["send_user_id"].AsInt;
		minearea_id = SelectPointData["flying_id"];
		
		// For id 900001 the friend button is disabled and tinted blue, so it cannot be clicked to
		// start a squad lookup.
		if(user_id == 900001){
			UIButton uiButton = Viewer.FriendTeam.GetComponent("UIButton") as UIButton;
			UISprite uiSprite = Viewer.FriendTeam.GetComponent("UISprite") as UISprite;
			uiButton.enabled = false;
			uiSprite.color = new Color(0,0,1);
		}
	}
	public void on_click(EventData e){
		
		switch (e.Name)
		{	
			case "WeaponStrengthen":
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["Generals"]);
				break;
			case "RoleStrengthen":
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["EquipBag"]);
				break;
			case "GetNewRole":
				if(SceneConfig.instance().checkSystemOpen(SystemType.FamousGeneral,true) == true){
					_root.MVCManagerInc.add_control_json(_root.MVCConfig["FamousGeneral"], false );
				}
				break;
			case "RaisePet":
				// The pet module flag is checked before the system-open check; when it is false a
				// tip is shown and nothing opens.
				if(_root.Modules["pet"].AsBool == false){
					SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
					return;
				}
				
				if(SceneConfig.instance().checkSystemOpen(SystemType.Pet,true) == true){
					_root.MVCManagerInc.add_control_json(_root.MVCConfig["PetMain"]);
					// Opening the pet screen resets its red-dot counter to 0.
					_root.RedModeulesInfo["pet"].AsInt = 0;
				}
				break;
			case "FriendTeam":
				
				// Ids of zero or less skip the lookup entirely and leave the battle and this
				// screen as they are.
				if(user_id > 0){
					checkInfo();			
					_root.MVCManagerInc.hide_control("C_Battle");
					Viewer.Self.SetActive(false);
				}
				
				break;
			case "FightReport":
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
				break;
			case "FightReplay":
				Controler.hide();
				M_Battle battle = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
				battle.replay();
				break;
			case "Comfirm":
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["Mineral"]);
				SceneConfig.instance().PlayMainAudio();
				break;
		}
	}
	
	
	private bool viewOtherSquadListen = false;
	private void checkInfo(){
		// Set before sending so that Php_18_20 and its error handler act only on replies to a
		// request made here; both clear it, so a later 18-20 reply is ignored.
		viewOtherSquadListen = true;
		JSONNode obj = new JSONClass();
		
		obj["code"] = "18-20";
		
		obj["data"] = new JSONClass();
		
		obj["data"]["user_id"] = user_id+"";
		
		_root.NetProxyInc.send_to_socket_php(obj,true);
	}
	
	public void Php_18_20(EventData e){
		if(!viewOtherSquadListen){
			return;
		}
		viewOtherSquadListen =false;
		
		// A fresh squad viewer is built from the reply, and closing it calls
		// onViewOtherSquadClose.
		C_Squad control = new C_Squad();
		control.BuildViewOtherSquad();
		control.ViewOtherModeler.initData(e.Data as JSONNode);
		
		control.ViewOtherModeler.confirm = new M_ViewOtherSquad.OnCloseCallBack(onViewOtherSquadClose);
		
	}
	
	private void onViewOtherSquadClose(){
		// The battle controller was hidden when FriendTeam was pressed, so a new one is registered
		// here before this screen is shown again.
		C_Battle control = new C_Battle();
		_root.MVCManagerInc.add_control("C_Battle", control);
		Viewer.Self.SetActive(true);
	}
	
	public void Php_18_20_error(EventData e){
		if(!viewOtherSquadListen){
			return;
		}
		viewOtherSquadListen =false;
		// On failure the battle and this screen are restored just as if the squad view had been
		// closed.
		onViewOtherSquadClose();
	}
	
	public void Destroy(){
		// Removes the Php_18_20 subscription made in init.
		EventCenter.instance().remove( this, "Php_18_20");
	}
}
