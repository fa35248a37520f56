/*
 * Runs the guild temple visit screen, where a member makes up to two visits. init wires the
 * buttons, subscribes to replies for requests 36-31 and 36-32, fills labels from cached user and
 * guild data, then asks the server for the temple state. Each reply sets alreadytypelistL from the
 * length of alreadytypelist. That count drives the button state and picks the visit type that the
 * next request sends. Destroy drops the two event subscriptions.
 */
using UnityEngine;
using SimpleJSON;
	public class M_GuildVisitsGuangong : ModelBase {

		public C_GuildVisitsGuangong Controler;
		public V_GuildVisitsGuangong Viewer;
		/// <summary>
		/// Number of visits already made, as the server reports it. It indexes type in
		/// sendCodeCanbai, so only 0 and 1 are valid when a visit is sent.
		/// </summary>
		private int alreadytypelistL;
		/// <summary>
		/// Visit type sent for each visit: with a count of 0 the request sends "worth", with a
		/// count of 1 it sends "gold".
		/// </summary>
		private string[] type = new string[2]{"worth","gold"};


		public M_GuildVisitsGuangong() {
		}
		public void init()
		{
			alreadytypelistL = 0;
			// Subscribes before sendCode runs at the end of init, so the handlers are in place
			// when the reply arrives.
			EventCenter.instance ().asyn_add (this, "Php_36_31");
			EventCenter.instance ().asyn_add (this, "Php_36_32");
			Viewer.CloseBtn.onClick.Add(new EventDelegate (this, "on_close_click", new EventData (this)));
			Viewer.RewardsPrevCloseBtn.onClick.Add (new EventDelegate (this, "on_rewardsPrevClose_click", new EventData (this)));
			Viewer.CanbBaiBtn.onClick.Add (new EventDelegate (this, "on_canbai_click", new EventData (this)));
			Viewer.RewardsPrevBtn.onClick.Add (new EventDelegate (this, "on_rewardsprev_click", new EventData (this)));
			initData ();
			sendCode ();
			(_root.MVCManagerInc.get_model ("C_GuildMain") as M_GuildMain).refrashGuildStatus (GuildMain_Btn_Type.VisitGuanGong);


		}

		private void on_close_click()
		{
			// Reopens the guild main screen before removing this one.
			_root.MVCManagerInc.add_control ("C_GuildMain", null);
			_root.MVCManagerInc.del_control ("C_GuildVisitsGuangong");
			
		}
		private void on_rewardsprev_click()
		{
			Viewer.RewardPop.SetActive (true);
		}
		private void on_rewardsPrevClose_click()
		{
			Viewer.RewardPop.SetActive (false);
		}
		private void on_canbai_click()
		{
			// At two or more visits nothing happens. At one visit a TipPanel asks for
			// confirmation, and its confirm callback sends the request. At zero visits the request
			// goes out at once. For example, a count of 1 followed by confirm sends type "gold".
			if(alreadytypelistL>=2)
			{
				return;
			}
			else if(alreadytypelistL == 1)
			{
				Transform tipObj = GameObject.Instantiate(Viewer.CanbaiPop) as Transform;
				tipObj.parent = this.Viewer.transform;
				tipObj.localPosition = Vector3.zero;
				tipObj.localScale = Vector3.one;
				TipPanel tipPanel = tipObj.GetComponent<TipPanel>();
				tipPanel.confirm = sendCodeCanbai;
				return;
			}
			else
			{
				sendCodeCanbai();
			}
		}
		private void Php_36_31(EventData _v)
		{
			int code = (_v.Data as JSONNode) ["code"].AsInt;
			if (code == 0) {
				JSONNode guildVisitsGuangongInfo = (_v.Data as JSONNode) ["content"];
				JSONArray alreadytypelist = guildVisitsGuangongInfo["teamtempleinfo"]["alreadytypelist"].AsArray;
				alreadytypelistL = alreadytypelist.Count;
				setCanbaiBtnStatus(alreadytypelistL);
				Viewer.LeftNum.text = ((string)guildVisitsGuangongInfo["teamtempleinfo"]["remains"]);
			}
		}

		private void Php_36_32(EventData _v)
		{
			int code = (_v.Data as JSONNode) ["code"].AsInt;
			if (code == 0) {
				JSONNode guildVisitsGuangongInfo = (_v.Data as JSONNode) ["content"];
				JSONNode teamtempleinfo = guildVisitsGuangongInfo["teamtempleinfo"];
				JSONArray alreadytypelist = teamtempleinfo["alreadytypelist"].AsArray;
				alreadytypelistL = alreadytypelist.Count;
				// Updates the button from the new count, so after the second visit it hides and
				// CanbaiOver shows.
				setCanbaiBtnStatus(alreadytypelistL);
				Viewer.LeftNum.text = ((string)teamtempleinfo["remains"]);
				// Stores the updated member info in the shared guild cache, so a later initData
				// shows the new contribution.
				_root.GuildInfo["teammemberinfo"] = guildVisitsGuangongInfo["teammemberinfo"];
				Viewer.PersonalContribute.text = (string)guildVisitsGuangongInfo["teammemberinfo"]["worth"];

				JSONNode rewards = guildVisitsGuangongInfo["rewards"];
				RewardData rData = new RewardData ();
				rData.init (_root, rewards);
				// Builds the reward window from the template and registers its controller, then
				// fills it with the rewards once Build has run.
				Transform rewardWindow = GameObject.Instantiate (Viewer.GetRewardPop) as Transform;
				rewardWindow.parent = this.Viewer.transform;
				rewardWindow.localPosition = Vector3.zero;
				rewardWindow.localScale = Vector3.one;
				C_RewardWindow rewardWin = new C_RewardWindow ();
				_root.MVCManagerInc.add_control ("C_RewardWindow", rewardWin);
				rewardWin.Build (rewardWindow.gameObject, transform);
				rewardWin.Modeler.setInfo (rData);
				_root.RefreshPurse (guildVisitsGuangongInfo["purse"]);
			}
		}
		public void initData(){
			Viewer.Coin.text = (string)_root.UserInfo["copper"];
			Viewer.Gold.text = (string)_root.UserInfo["gold"];
			Viewer.PersonalContribute.text = (string)_root.GuildInfo["teammemberinfo"]["worth"];
			int templelevel = _root.GuildInfo["teaminfo"]["templelevel"].AsInt;
			// The next-level cost comes from row levelUpIds[1] of sg_levelup, in the column "lv"
			// plus the next level. At temple level 3 it reads lv4. If the row is missing, the
			// label is left as it is.
			JSONNode guildVisitsGuangongLevelUpInfo = _root.getData("sg_levelup",M_GuildMain.levelUpIds[1]);
			if (null != guildVisitsGuangongLevelUpInfo)
			{
				Viewer.NextLevelNeed.text = (string)guildVisitsGuangongLevelUpInfo["lv"+(templelevel+1).ToString()];
			}
			Viewer.Lv.text = ("lv." + templelevel.ToString());
			Viewer.Exp.text = (string)_root.GuildInfo["teaminfo"]["exp"];
		}
		private void sendCodeCanbai(){
			JSONNode data=new JSONClass();
			data["code"]="36-32";
			data["data"]=new JSONClass();
			data["data"]["type"]=type[alreadytypelistL];
			_root.NetProxyInc.send_to_socket_php(data,true);
		}
		public void sendCode(){
			JSONNode data=new JSONClass();
			data["code"]="36-31";
			data["data"]=new JSONClass();
			_root.NetProxyInc.send_to_socket_php(data,true);
		}
		/// <summary>
		/// Counts outside 0 to 2 leave the view unchanged. A count of 1 also reveals the gold icon
		/// and cost label. A count of 2 hides the button and shows CanbaiOver.
		/// </summary>
		private void setCanbaiBtnStatus(int _alreadytypelist)
		{
			switch(_alreadytypelist)
			{
			    case 0:
					Viewer.CanbBaiBtn.gameObject.SetActive(true);
				    Viewer.CanbaiBtnLabel.text = _root.getLanguageByCode(10249);
				    Viewer.GoldCanbaiNum.text = string.Empty;
					break;

			    case 1:
				    Viewer.CanbBaiBtn.gameObject.SetActive(true);
				    Viewer.GoldIconObj.SetActive(true);
				    Viewer.GoldCost.gameObject.SetActive(true);
				    Viewer.GoldCanbaiNum.text = _root.getLanguageByCode(10250);
				    Viewer.CanbaiBtnLabel.text = _root.getLanguageByCode(10249);
				    break;

			    case 2:
					Viewer.CanbBaiBtn.gameObject.SetActive(false);
					Viewer.CanbaiOver.SetActive(true);
				    Viewer.GoldCanbaiNum.text = _root.getLanguageByCode(10251);
				    break;
			}

		}

		public void Destroy()
		{
			// Removes both subscriptions made in init.
			EventCenter.instance ().remove (this, "Php_36_31");
			EventCenter.instance ().remove (this, "Php_36_32");
		}
	}
