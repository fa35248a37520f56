/*
 * Renders one mail row and acts on its buttons. setInfo stores the mail's ids and texts and writes
 * the age label. typeMailInfo then picks which of the two buttons to show, with their labels and
 * positions, and sets choosebtn1 and choosebtn2, the action codes the click handlers branch on.
 * Depending on those codes, a click sends a claim ("21-7") or a friend answer ("14-6"), opens a
 * reply panel that sends "21-3", opens another system window, asks C_BattleProxy for a battle
 * report, or raises ShowRewardWin. init must run before setInfo, because setInfo reads mailDate
 * and btnPos.
 */
using System;
using UnityEngine;
using SimpleJSON;

public class M_MailItem : ModelBase {
	
	public V_MailItem		Viewer;
	public C_MailItem		Controler;

	private string			mailType;
	private string			tabType;

	/// <summary>
	/// Three button slots at x 225: top (y 50), middle (20) and bottom (-10). A pair of buttons
	/// uses top and bottom; a lone button uses the middle.
	/// </summary>
	private Vector3[]		btnPos;
	
	private string[]		mailDate = null;

	private int				user_mail_id;
	private string			mail_id;
	private int				sender_user_id;
	private string			title;
	private string			fightAction;
	private string			mineralAction;
	/// <summary>
	/// The whole reward mail node, raised with ShowRewardWin when Btn2 is pressed.
	/// </summary>
	public JSONNode			rewardInfo;
	private JSONNode		info;
	/// <summary>
	/// Parts of a fight mail's action, split on '/': [0] selects where Btn1 leads, [1] the flying
	/// sub-case, and [2] the report id sent for Btn2.
	/// </summary>
	private string[]		temp;
	/// <summary>
	/// Btn1 code: 1 claims the reward, 2 accepts a friend and 3 opens the reply panel. Anything
	/// else, including the default 0, opens the window named by temp[0].
	/// </summary>
	private int				choosebtn1;
	/// <summary>
	/// Btn2 code: 1 rejects a friend, 2 views the battle report and 3 shows the reward pop-up.
	/// </summary>
	private int				choosebtn2;
	/// <summary>
	/// Holds setInfo's status argument, sent as IsMinera with battle report requests.
	/// </summary>
	private int				IsMineral;


	public M_MailItem()
	{}
	
	// Use this for initialization
	public void init () {

		mailDate	=	new string[]{
			_root.getLanguageByCode(10275),
			_root.getLanguageByCode(10276),
			_root.getLanguageByCode(10277),
			_root.getLanguageByCode(10278),
			_root.getLanguageByCode(10279),
			_root.getLanguageByCode(10280),
			_root.getLanguageByCode(10281),
			_root.getLanguageByCode(10282)};
		
		btnPos	=	new Vector3[]{
			new Vector3(225f,50f,0f),
			new Vector3(225f,20f,0f),
			new Vector3(225f,-10f,0f)};

		Viewer.Btn1.onClick.Add(new EventDelegate(this,"on_Btn1_click",new EventData(this,null)));
		Viewer.Btn2.onClick.Add(new EventDelegate(this,"on_Btn2_click",new EventData(this,null)));
		Viewer.ReplayWordComfirm.onClick.Add(new EventDelegate(this,"on_send_replay",new EventData(this,null)));
		Viewer.LabelBtn.onClick.Add(new EventDelegate(this,"on_LabelBtn_click",new EventData(this,null)));
		Viewer.ReplayWordCancle.onClick.Add(new EventDelegate(this,"Alert_Panel_Close",new EventData(this,null)));
		Viewer.ReplayWordClose.onClick.Add(new EventDelegate(this,"Alert_Panel_Close",new EventData(this,null)));

		// Each row registers its own reply-sent handler, and Destroy removes it.
		EventCenter.instance().asyn_add(this,"Php_21_3");
	}

	/// <summary>
	/// Both buttons start hidden; typeMailInfo re-shows the ones the mail type needs.
	/// </summary>
	public void setInfo(JSONNode info,int status = 0)
	{

		this.info = info;
		Viewer.Btn1.gameObject.SetActive(false);
		Viewer.Btn2.gameObject.SetActive(false);

		IsMineral = status;
		// tabType and mailType get the same value; only mailType is read afterwards.
		tabType	= (string)info["type"];
		mailType	= (string)info["type"];
		user_mail_id = info["id"].AsInt;
		mail_id		= (string)info["mail_id"];
		title		= (string)info["title"];

		Viewer.Title.text	= title;
		Viewer.Content.text	= (string)info["content"];

		sender_user_id		= info["sender_user_id"].AsInt;

		float curTimer = _root.UserInfo["servertime"].AsFloat;
		float sendTimer = info["sendtime"].AsFloat;

		// Uses the same day count as M_Mail.ShowRewardWin. For example, 200000 elapsed seconds
		// land on 3 January, so Day is 2, and indexes 0 to 7 choose a mailDate label.
		DateTime temTime = new DateTime();
		temTime = temTime.AddSeconds(Mathf.Abs(curTimer - sendTimer));

		int Day = temTime.Day - 1;

		if( Day< mailDate.Length){
			Viewer.DataTime.text = mailDate[Day];
		}else{
			Viewer.DataTime.text = Day + _root.getLanguageByCode(10285);
		}

		typeMailInfo(info);
	}
	public void Php_21_3(EventData e){
		SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10658));
	}
	private void typeMailInfo(JSONNode info)
	{
		if(mailType == "friend")
		{
			string action = (string)info["action"];
			// Friend application: both buttons show, Btn1 accepts (code 2) and Btn2 rejects (code
			// 1).
			if(action == "apply")
			{
				//有申请好友 并且需要同意或拒绝
				Viewer.Btn1Label.text	= _root.getLanguageByCode(10286);
				choosebtn1 = 2;
				Viewer.Btn2Label.text	= _root.getLanguageByCode(10287);//"拒 绝";
				choosebtn2 = 1;
				
				Viewer.Btn1.transform.localPosition = btnPos[0];
				Viewer.Btn2.transform.localPosition = btnPos[2];
				
				Viewer.Btn1.gameObject.SetActive(true);
				Viewer.Btn2.gameObject.SetActive(true);
			}else if(action=="agree")
			{
				setOneBtn(_root.getLanguageByCode(10288),true);//"添 加");
			}else if(action=="rejecte")
			{
				setOneBtn(_root.getLanguageByCode(10289),true);//"拒 绝");
			}else if(action.Contains("message"))
			{
				choosebtn1 = 3;
				setOneBtn(_root.getLanguageByCode(10657),false);//"回 复");
			}
		}else if(mailType == "reward")
		{
			// Both buttons show. Btn1 claims when ispull is 0; otherwise it is greyed and its
			// collider disabled, so it cannot be clicked again.
			Viewer.Btn1.gameObject.SetActive(true);
			Viewer.Btn2.gameObject.SetActive(true);
			setRewards((string)info["rewarddata"]);
			if(info["ispull"].AsInt==0)
			{
				choosebtn1 = 1;
				Viewer.Btn1Label.text	= _root.getLanguageByCode(10290);//"领 取";
				Viewer.Btn2Label.text	= _root.getLanguageByCode(10291);//"查 看";
			}else
			{
				Viewer.Btn1Label.text	= _root.getLanguageByCode(10202);//"已领取";
				Viewer.BtnGray.ChangeGrey();
				(Viewer.Btn1.transform.GetComponent("BoxCollider") as BoxCollider).enabled = false;
				Viewer.Btn2Label.text	= _root.getLanguageByCode(10291);//"查 看";
			}
			choosebtn2 = 3;
			rewardInfo = info;
		}else if(mailType == "fight")
		{
			Viewer.Content.text = (string)info["content"];
			fightAction = (string)info["action"];
			
			// An action "a/b/c" gives temp {"a","b","c"}; the flying branch needs temp[1], and the
			// battle report needs temp[2].
			temp = fightAction.Split('/');
			if(temp[0] == "snatch")
			{
				Viewer.Btn2Label.text	= _root.getLanguageByCode(10292);//"查 看";
				Viewer.Btn1Label.text	= _root.getLanguageByCode(10293);//"夺宝中心";
				Viewer.Btn1.transform.localPosition = btnPos[0];
				Viewer.Btn2.transform.localPosition = btnPos[2];
				Viewer.Btn1.gameObject.SetActive(true);
				Viewer.Btn2.gameObject.SetActive(true);
			}else if(temp[0] == "arena"){
				// Both branches set the same buttons; only the red title differs, applied when the
				// title equals the localized text.
				if(this.title == _root.getLanguageByCode(10294)){// "您已經被罷免競技場親王"
					Viewer.Title.color = Color.red;

					Viewer.Btn2Label.text	= _root.getLanguageByCode(10292);//"查 看";
					Viewer.Btn1Label.text	= _root.getLanguageByCode(10295);//"邊 境";
					Viewer.Btn1.transform.localPosition = btnPos[0];
					Viewer.Btn2.transform.localPosition = btnPos[2];
					Viewer.Btn1.gameObject.SetActive(true);
					Viewer.Btn2.gameObject.SetActive(true);
				}else{
					Viewer.Btn2Label.text	= _root.getLanguageByCode(10292);//"查 看";
					Viewer.Btn1Label.text	= _root.getLanguageByCode(10295);//"邊 境";
					Viewer.Btn1.transform.localPosition = btnPos[0];
					Viewer.Btn2.transform.localPosition = btnPos[2];
					Viewer.Btn1.gameObject.SetActive(true);
					Viewer.Btn2.gameObject.SetActive(true);
				}
			}else if(temp[0] == "team"){
				Viewer.Btn2Label.text	= _root.getLanguageByCode(10292);//"查 看";
				Viewer.Btn1Label.text	= _root.getLanguageByCode(10296);//"团 长";
				Viewer.Btn1.transform.localPosition = btnPos[0];
				Viewer.Btn2.transform.localPosition = btnPos[2];
				Viewer.Btn1.gameObject.SetActive(true);
				Viewer.Btn2.gameObject.SetActive(true);
			}else if(temp[0] == "flying"){
				if(temp[1] == "robbed"){
					Viewer.Btn2Label.text	= _root.getLanguageByCode(10292);//"查 看";
					Viewer.Btn1Label.text	= _root.getLanguageByCode(10297);//"开采中心";
					Viewer.Btn1.transform.localPosition = btnPos[0];
					Viewer.Btn2.transform.localPosition = btnPos[2];
					Viewer.Btn1.gameObject.SetActive(true);
					Viewer.Btn2.gameObject.SetActive(true);
				}else if(temp[1] == "rob"){
					Viewer.Btn2Label.text	= _root.getLanguageByCode(10292);//"查 看";
					Viewer.Btn2.transform.localPosition = btnPos[1];
					Viewer.Btn2.gameObject.SetActive(true);
					Viewer.Btn1.gameObject.SetActive(false);
				}
			}else if(temp[0] == "assault"){
				Viewer.Btn2Label.text	= _root.getLanguageByCode(10292);//"查 看";
				Viewer.Btn1Label.text	= _root.getLanguageByCode(10298);//"战 局";
				Viewer.Btn1.transform.localPosition = btnPos[0];
				Viewer.Btn2.transform.localPosition = btnPos[2];
				Viewer.Btn1.gameObject.SetActive(true);
				Viewer.Btn2.gameObject.SetActive(true);
			}
			// Every fight mail views its report with Btn2. choosebtn1 is not set here, so on a
			// fresh row it is 0 and Btn1 takes the navigation branch.
			choosebtn2 = 2;
		}else if(mailType == "system")
		{
			// System mails show no buttons.
			Viewer.Btn1.gameObject.SetActive(false);
			Viewer.Btn2.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Shows only Btn1, in the middle slot. With gray set it is greyed and its collider disabled;
	/// otherwise its colour is restored and its collider enabled.
	/// </summary>
	private void setOneBtn(string btntext,bool gray)
	{
		Viewer.Btn1Label.text	= btntext;
		Viewer.Btn1.transform.localPosition = btnPos[1];
		Viewer.Btn1.gameObject.SetActive(true);
		Viewer.Btn2.gameObject.SetActive(false);

		if(gray)
		{
			Viewer.BtnGray.ChangeGrey();
			(Viewer.Btn1.transform.GetComponent("BoxCollider") as BoxCollider).enabled = false;
		}else
		{
			Viewer.BtnGray.ResetColor();
			(Viewer.Btn1.transform.GetComponent("BoxCollider") as BoxCollider).enabled = true;
		}
		
	}

	/// <summary>
	/// Builds one C_CommonIcon per comma-separated reward entry in the row's own grid and hides the
	/// content text. A null value or "||" adds nothing and leaves the content visible.
	/// </summary>
	private void setRewards(string _rewarddata)
	{
		if(_rewarddata == null || _rewarddata == "||")return;
		
		Viewer.Content.gameObject.SetActive(false);

		string[] rewarddata = _rewarddata.Split(',');

		int rewardCount = rewarddata.Length;

		UIScrollView	uiscroll = (Viewer.ScrollView.GetComponent("UIScrollView") as UIScrollView);

		// Scrolling is enabled only for more than five icons, for example six entries.
		if(rewardCount<=5)
		{
			uiscroll.enabled = false;
		}else
		{
			uiscroll.enabled = true;
		}

		Transform Grid = (Viewer.Grid as UIGrid).transform;
		for(int i=0;i<rewardCount;i++)
		{
			string temp = rewarddata[i];

			Transform item = (Instantiate(Viewer.RewardMC) as Transform);
			item.name = "icon"+i;
			item.parent = Grid ;
			item.localPosition = Vector3.zero;
			item.localScale = Vector3.one;
			
			C_CommonIcon icon = new C_CommonIcon();
			icon.Build(item.gameObject,this.transform);
			icon.Modeler.setRewardInfo(temp);
		}

		// The icons were all placed at zero, so Reposition lays them out; the scroll view is then
		// reset to its start.
		Viewer.Grid.Reposition();
		Viewer.ScrollView.ResetPosition();
	}

	public void on_Btn1_click(EventData e)
	{
		if(choosebtn1 == 1)
		{
			int result = 0;
			
			// The claim goes out only when checkBagFull returns 0. Codes 1 to 4 each show their
			// own tip, and any other value does nothing.
			result = _root.BagDataInc.checkBagFull();
			if(result == 1)
			{
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10019));
			}else if(result == 2)
			{
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10020));
			}else if(result == 3)
			{
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10021));
			}else if(result == 4)
			{
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10022));
			}else if(result == 0)
			{
				JSONNode json = new JSONClass();
				json["code"] = "21-7";
				json["data"] = new JSONClass();
				json["data"]["user_mail_id"].AsInt	= user_mail_id;
				_root.NetProxyInc.send_to_socket_php(json);
			}
		}else if(choosebtn1==2)
		{
			JSONNode json = new JSONClass();
			json["code"] = "14-6";
			json["data"] = new JSONClass();
			json["data"]["friend_user_id"] = sender_user_id.ToString();
			json["data"]["type"] = "agree";
			json["data"]["mail_id"] = mail_id;
			_root.NetProxyInc.send_to_socket_php(json);	
		}else if(choosebtn1==3)
		{
			Viewer.ReplayWord.gameObject.SetActive(true);
		}else
		{
			// temp[0] chooses the window, and each opens only if checkSystemOpen passes for its
			// system type.
			if(temp[0] == "arena"){
				if(SceneConfig.instance().checkSystemOpen(SystemType.Arena,true))
				{
					_root.MVCManagerInc.add_control_json(_root.MVCConfig["Arena"]);
				}
			}else if(temp[0] == "snatch"){
				if(SceneConfig.instance().checkSystemOpen(SystemType.RobTreasure,true))
				{
					_root.MVCManagerInc.add_control_json(_root.MVCConfig["Treasure"]);
					EventCenter.instance().asyn_send(this,"checkNextNode",null);
				}
			}else if(temp[0] == "team"){
				if(SceneConfig.instance().checkSystemOpen(SystemType.Army,true))
				{
					// A positive team_id opens Guild; otherwise GuildCreate opens and its model is
					// tagged 1.
					int team_id = _root.UserInfo["team_id"].AsInt;
					if(0 < team_id){
						_root.MVCManagerInc.add_control_json(_root.MVCConfig["Guild"]);
					}else{
						_root.MVCManagerInc.add_control_json(_root.MVCConfig["GuildCreate"]);
						(_root.MVCManagerInc.get_model("C_GuildCreate") as M_GuildCreate).setTag(1);
					}
				}
			}else if(temp[0] == "flying"){
				if(SceneConfig.instance().checkSystemOpen(SystemType.Resources,true))
				{
					_root.MVCManagerInc.add_control_json(_root.MVCConfig["Mineral"]);
				}
			}else if(temp[0] == "assault"){
				if(SceneConfig.instance().checkSystemOpen(SystemType.Contest,true))
				{
					_root.MVCManagerInc.add_control_json(_root.MVCConfig["Contest"]);
				}
			}


		}
	}

	public void on_Btn2_click(EventData e)
	{
		if(choosebtn2 == 1)
		{
			JSONNode json = new JSONClass();
			json["code"] = "14-6";
			json["data"] = new JSONClass();
			json["data"]["friend_user_id"] = sender_user_id.ToString();
			json["data"]["type"] = "reject";
			json["data"]["mail_id"] = mail_id;
			_root.NetProxyInc.send_to_socket_php(json);	
		}else if(choosebtn2 == 2)
		{
			// Creates and registers C_BattleProxy only when none is registered, so repeated views
			// reuse it.
			if(_root.MVCManagerInc.get_model("C_BattleProxy") == null)	//查看战报的控制器
			{
				C_BattleProxy control = new C_BattleProxy();
				_root.MVCManagerInc.add_control("C_BattleProxy",control);
			}
			
			JSONNode json = new JSONClass();
			json["code"] 	 = "11-6";
			// The request carries round 1, the mineral flag, temp[2] as the reporter id and the
			// sender's id.
			json["round"].AsInt 	 = 1;
			json["IsMinera"].AsInt 	 = IsMineral;
			json["reporter_id"] 	 = temp[2];
			json["send_user_id"] 	 = sender_user_id.ToString();
			_root.MVCManagerInc.send("C_BattleProxy","get_data",json);
		}else if(choosebtn2 == 3)
		{
			// Passes the stored reward node, which M_Mail.ShowRewardWin reads for content and
			// sendtime.
			EventCenter.instance().send(this,"ShowRewardWin",rewardInfo);
		}
		
	}
	/// <summary>
	/// The panel is hidden after leaveWords even when the text was empty and nothing was sent.
	/// </summary>
	private void on_send_replay()
	{
		leaveWords();
		Viewer.ReplayWord.gameObject.SetActive(false);
	}
	/// <summary>
	/// Null or empty text gets a tip and no request. Otherwise "21-3" goes to the mail's sender
	/// with a fixed localized title and the typed text, and mail_id holds the player's own id from
	/// UserInfo.
	/// </summary>
	public void leaveWords(){
		
		if(Viewer.ReplayWordText.value == null|| Viewer.ReplayWordText.value == string.Empty)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10659));//("发送内容不能为空哦！");
			return;
		}
		
		JSONNode json = new JSONClass();
		json["code"] = "21-3";
		json["data"] = new JSONClass();
		json["data"]["user_id"] = info["sender_user_id"].Value;
		json["data"]["title"] = _root.getLanguageByCode(10179);//"Do not Reply";
		json["data"]["content"] = Viewer.ReplayWordText.value;
		json["data"]["mail_id"] = _root.UserInfo["id"].Value;
		
		_root.NetProxyInc.send_to_socket_php(json);
	}
	
	/// <summary>
	/// Bound to both the cancel and close buttons of the reply panel.
	/// </summary>
	private void Alert_Panel_Close()
	{
		Viewer.ReplayWord.gameObject.SetActive(false);
	}

	/// <summary>
	/// Only unregisters the Php_21_3 handler.
	/// </summary>
	public void Destroy()
	{
		EventCenter.instance().remove(this,"Php_21_3");
	}
}
