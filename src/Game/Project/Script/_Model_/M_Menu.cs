/*
 * Drives the settings menu. init binds six list buttons and three more buttons on V_Menu to
 * handlers here, registers http_response and Php_11_3 with EventCenter, and syncs the sound icons
 * and the review-mode layout. The music and effect toggles flip SceneConfig flags and redraw the
 * icons through setSoundIcon. Other buttons open the Atlas or AreaList controls, request the
 * notice list over HTTP, or send a card code under message code 11-3. A successful HTTP reply
 * opens an announce window, and the 11-3 reply passes its rewards to RewardData, refreshes the
 * purse and opens a reward window.
 */
using UnityEngine;
using SimpleJSON;

public class M_Menu : ModelBase
{
	public  V_Menu Viewer ;
	public C_Menu Controler;
	public string cardid;

	public void init()
	{
		// Only ListBtn indices 1 to 6 get handlers, so the array needs at least seven entries, and
		// on_click0 is never bound here. Each handler is found by its method name, so renaming an
		// on_ method breaks its button.
		Viewer.ListBtn[1].onClick.Add(new EventDelegate(this,"on_click1",new EventData(this,null)));
		Viewer.ListBtn[2].onClick.Add(new EventDelegate(this,"on_click2",new EventData(this,null)));
		Viewer.ListBtn[3].onClick.Add(new EventDelegate(this,"on_click3",new EventData(this,null)));
		Viewer.ListBtn[4].onClick.Add(new EventDelegate(this,"on_click4",new EventData(this,null)));
		Viewer.ListBtn[5].onClick.Add(new EventDelegate(this,"on_click5",new EventData(this,null)));
		Viewer.ListBtn[6].onClick.Add(new EventDelegate(this,"on_click6",new EventData(this,null)));


		Viewer.HideBtn.onClick.Add(new EventDelegate(this,"on_Hide",new EventData(this,null)));
		Viewer.ExcuteBtn.onClick.Add(new EventDelegate(this,"on_Excute",new EventData(this,null)));
		Viewer.ExchangeBtn.onClick.Add(new EventDelegate(this,"on_Exchange",new EventData(this,null)));

		// http_response is registered with add and Php_11_3 with asyn_add. Destroy removes both
		// names.
		EventCenter.instance().add(this, "http_response");
		EventCenter.instance().asyn_add(this,"Php_11_3");

		setSoundIcon();
        		checkReview();
		//更新程序包版本显示
		Viewer.Dataversion.text = "Ver.:" + _root.getLanguageByCode(99999);
	}
	
	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_11_3");
		EventCenter.instance().remove(this, "http_response");
	}

    	void checkReview()
    	{
    		// In review mode the parent object of ListBtn[5] is deactivated. This hides that
    		// button, which opens the Star_Reward panel, together with its container.
    		if(_root.Config["IsReview"].AsBool)
    		{
			Viewer.ListBtn[5].transform.parent.gameObject.SetActive(false);
    		}
    	}
    	
	void setSoundIcon()
	{
		// Index 0 is the sprite for an enabled channel and index 1 for a disabled one. The
		// button's normalSprite is set as well, because UIButton reapplies it when it returns to
		// its normal state.
		string[] icons = {"sound_h","sclience_h"};
		
		if(SceneConfig.instance().PlayMusic)
		{
			Viewer.BgMusic.spriteName = icons[0];
			Viewer.BgMusicButton.normalSprite=icons[0];
		}
		else
		{
			Viewer.BgMusic.spriteName = icons[1];
			Viewer.BgMusicButton.normalSprite=icons[1];

		}
		
		if(SceneConfig.instance().PlaySoundEffect)
		{
			Viewer.BgSoundEffect.spriteName = icons[0];
			Viewer.BgSoundEffectButton.normalSprite = icons[0];
		}
		else
		{
			Viewer.BgSoundEffect.spriteName = icons[1];
			Viewer.BgSoundEffectButton.normalSprite =  icons[1];
		}
	}
	public void on_click0(EventData e)
	{

	}
	public void on_click1(EventData e)
	{
		// The flag is flipped before setSoundIcon so the icon shows the new state. The choice is
		// saved under the PlayerPrefs key BgSound as 1 or 0.
		bool flag = !SceneConfig.instance().PlayMusic;
		
		SceneConfig.instance().PlayMusic = flag;
		setSoundIcon();
		if(flag)
		{
			SceneConfig.instance().PlayMainAudio();
			PlayerPrefs.SetFloat("BgSound",1);
		}
		else
		{
			SceneConfig.instance().StopMainAudio();
			PlayerPrefs.SetFloat("BgSound",0);
		}
	}

	public void on_click2(EventData e)
	{
		// Effects are switched by setting the NGUI sound volume to 1 or 0 before the SceneConfig
		// flag is stored and the icon is redrawn.
		bool flag = !SceneConfig.instance().PlaySoundEffect;
		if(flag)
		{
			NGUITools.soundVolume = 1f;
		}
		else
		{
			NGUITools.soundVolume = 0f;
		}
		SceneConfig.instance().PlaySoundEffect = flag;
		setSoundIcon();
	}
	public void on_click3(EventData e)
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Atlas"]);
	}
	public void on_click4(EventData e)
	{
		// The URL is the configured main server URL plus public/notice, with a code taken from
		// main_server_notice_list.
		string url=(string)_root.Config["MainServerURL"] +"public/notice?code="  + _root.NetDataPackInc.main_server_notice_list();
		_root.NetProxyInc.http_request(url);
	}
	public void on_click5(EventData e)
	{
		Viewer.Star_Reward.active=true;
	}
	public void on_click6(EventData e)
	{
		SceneConfig.instance().StopMainAudio();
		
		// Only when account switching is enabled does this mark the SDK as logged out, drop the
		// socket and open the AreaList control. The SDK logout below runs in every case.
		if(_root.Config["IsSwitchAccount"].AsBool)
		{
			TGameSDK.IsLogined = false;
			_root.NetProxyInc.OnSocketDisConnectServer();
			
			//切换账号
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["AreaList"]);
		}
		
		TGameSDK.logoutTGameSDK();

	}
	public void on_Hide(EventData e)
	{

		Viewer.Star_Reward.active=false;
	}
	public void on_Excute(EventData e)
	{
		
		Viewer.Star_Reward.active=false;
	}
	public void on_Exchange(EventData e)
	{
		JSONNode data = new JSONClass();
		data["code"] = "11-3";
		data["data"] = new JSONClass();
		// The card id is taken from the text of the cardid label. The panel is hidden right after
		// sending, without waiting for any reply.
		data["data"]["cardid"]=Viewer.cardid.text;
		_root.NetProxyInc.send_to_socket_php(data, true);


		Viewer.Star_Reward.gameObject.SetActive(false);
	}
	public void http_response(EventData _ED)
	{
		JSONNode ServerReturnData=JSONNode.Parse(_ED.Data as string);
		int errorcode=ServerReturnData["code"].AsInt;
		// A code of 0 opens the announce window with the whole reply. Any other code is shown as a
		// tip, using the language text looked up by that code.
		if (errorcode == 0) {
			C_Announce controler=new C_Announce();
			_root.MVCManagerInc.add_control("C_Announce",controler);
			// Modeler is assigned only in C_Announce.Build, so this call depends on add_control
			// having built the controller.
			controler.Modeler.SetInfo(ServerReturnData);
		} else {
		  SceneConfig.instance().show_systemTips(_root.getLanguageByCode(errorcode));
		}
		
	}
	
	public void Php_11_3(EventData e)
	{
		// Rewards and purse are both read from the reply's content object, and the purse is
		// refreshed before the reward window opens.
		JSONNode rewards = (e.Data as JSONNode)["content"]["rewards"];
		RewardData _rewards = new RewardData();
		_rewards.init(_root,rewards);

		JSONNode purse=(e.Data as JSONNode)["content"]["purse"];
		_root.RefreshPurse(purse);

		// A copy of the SignInRewardMC template is placed under the menu view at its origin with
		// unit scale. It is then bound to a new C_RewardWindow whose model is parented to this
		// model's transform.
		Transform win = Instantiate(Viewer.SignInRewardMC) as Transform;
		win.parent = Viewer.transform;
		win.localPosition = Vector3.zero;
		win.localScale = Vector3.one;
		
		C_RewardWindow _controler = new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow",_controler);
		_controler.Build(win.gameObject,transform);
		_controler.Modeler.setInfo(_rewards);
	}

}
