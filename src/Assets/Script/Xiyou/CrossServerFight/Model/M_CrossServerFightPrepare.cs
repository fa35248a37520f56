/*
 * Model for the cross-server entry screen. init wires the buttons, subscribes to the 47-1, 47-2
 * and 47-3 replies and requests 47-1. That reply stores matchInfo and status, starts a one-second
 * countdown and shows up to three champions. It shows sign-up only during "prepare" when the
 * player is not in final32user. Sign-up, refresh and an expired countdown all end by requesting
 * 47-1 again. Destroy cancels the timer, subscriptions and loaded textures.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// 跨服战入口: 上届前三, 开赛倒计时, 报名(47-2), 刷新(47-3), 进入赛区.
/// 擂台赛入口 M_PKPrepare 继承它(顶部, 倒计时, 头像, 返回)
/// </summary>
public class M_CrossServerFightPrepare : ModelBase
{
	public V_CrossServerFightPrepare Viewer;
	public C_CrossServerFightPrepare Controler;

	/// <summary>
	/// Last status from 47-1; on_goinBtn_click routes by it.
	/// </summary>
	protected string status;
	private UILabel strength;
	private UILabel copper;
	private UILabel gold;
	private UILabel leftTime;
	/// <summary>
	/// Seconds left, shown and decremented once per second by timerCount.
	/// </summary>
	private int remainTime;
	/// <summary>
	/// Null until the first 47-1 reply, so send sends an empty match_id before then.
	/// </summary>
	private JSONNode matchInfo;

	public virtual void init()
	{
		initTop(Viewer.Strength, Viewer.Copper, Viewer.Gold, Viewer.CompeteLeftOpenTime);
		Viewer.backBtn.onClick.Add(new EventDelegate(this, "on_backBtn_click", new EventData(this, null)));
		Viewer.rewardsBtn.onClick.Add(new EventDelegate(this, "on_rewardsBtn_click", new EventData(this, null)));
		Viewer.explainBtn.onClick.Add(new EventDelegate(this, "on_explainBtn_click", new EventData(this, null)));
		Viewer.refreshBtn.onClick.Add(new EventDelegate(this, "on_refreshBtn_click", new EventData(this, null)));
		Viewer.goinBtn.onClick.Add(new EventDelegate(this, "on_goinBtn_click", new EventData(this, null)));
		Viewer.signUpBtn.onClick.Add(new EventDelegate(this, "on_signUpBtn_click", new EventData(this, null)));
		EventCenter.instance().asyn_add(this, "Php_47_1");
		EventCenter.instance().asyn_add(this, "Php_47_2");
		EventCenter.instance().asyn_add(this, "Php_47_3");
		RequestInfo();
	}

	public virtual void Destroy()
	{
		// Stops the countdown before unsubscribing so no tick requests info after teardown.
		CancelInvoke();
		EventCenter.instance().remove(this, "Php_47_1");
		EventCenter.instance().remove(this, "Php_47_2");
		EventCenter.instance().remove(this, "Php_47_3");
		SceneConfig.instance().ReleaseTexture("CrossServerFightPrepare");
	}

	protected void initTop(UILabel _strength, UILabel _copper, UILabel _gold, UILabel _leftTime)
	{
		strength = _strength;
		copper = _copper;
		gold = _gold;
		leftTime = _leftTime;
		// Fills the currency labels from UserInfo immediately.
		setTop();
	}

	protected void setTop()
	{
		JSONNode user = _root.UserInfo;
		strength.text = user["strength"];
		copper.text = user["copper"];
		gold.text = user["gold"];
	}

	//开赛倒计时, 到点重新取信息
	protected void startCount(int seconds)
	{
		remainTime = seconds;
		// The running countdown is cancelled first so repeated 47-1 replies never stack timers;
		// with 0 or fewer seconds the label stays empty and no timer starts.
		CancelInvoke("timerCount");
		leftTime.text = string.Empty;
		if (remainTime > 0)
			InvokeRepeating("timerCount", 0, 1);
	}

	public void timerCount()
	{
		// Shows then decrements, so starting from 3 it shows 3, 2, 1, 0 and on the fifth tick, at
		// -1, stops and refetches.
		if (remainTime < 0)
		{
			CancelInvoke("timerCount");
			RequestInfo();
		}
		else
		{
			leftTime.text = StringUtil.getFormatTime(remainTime--);
		}
	}

	protected virtual void RequestInfo()
	{
		JSONNode json = new JSONClass();
		json["code"] = "47-1";
		json["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(json, true);
	}

	private void send(string code)
	{
		JSONNode json = new JSONClass();
		json["code"] = code;
		json["data"] = new JSONClass();
		json["data"]["match_id"] = matchInfo == null ? string.Empty : matchInfo["id"].Value;
		_root.NetProxyInc.send_to_socket_php(json, true);
	}

	//全身像和 "名字\nlv.等级"
	protected void showUser(UITexture pic, UILabel label, JSONNode user)
	{
		// Textures are loaded under the "CrossServerFightPrepare" group that Destroy releases.
		pic.mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + M_CrossServerList.heroPic(_root, user["hero_id"].AsInt, "quanjiangpic"), "CrossServerFightPrepare");
		label.text = user["nickname"] + "\nlv." + user["level"];
	}

	//{matchinfo, userlist, championuserinfo: 上届前三}
	public void Php_47_1(EventData e)
	{
		JSONNode content = (e.Data as JSONNode)["content"];
		matchInfo = content["matchinfo"];
		status = matchInfo["status"];
		startCount(matchInfo["remainseconds"].AsInt);

		JSONNode top = content["championuserinfo"];
		// Fewer than three champions leave the unused places as they were.
		if (top.Count > 0)
			showUser(Viewer.ChampionPic[0], Viewer.ChampionNameLevel[0], top[0]);
		if (top.Count > 1)
			showUser(Viewer.secondPic, Viewer.secondLevel, top[1]);
		if (top.Count > 2)
			showUser(Viewer.thirdPic, Viewer.thirdLevel, top[2]);

		bool signedUp = false;
		// Ids are compared as strings against the player's UserInfo id.
		for (int i = 0; i < matchInfo["final32user"].Count; i++)
		{
			if (matchInfo["final32user"][i].Value == _root.UserInfo["id"].Value)
				signedUp = true;
		}
		Viewer.signUpBtn.gameObject.SetActive(status == "prepare" && !signedUp);
	}

	//报名返回
	public void Php_47_2(EventData e)
	{
		// Refreshes the purse and top labels, then refetches so the sign-up button reflects the
		// new registration.
		_root.RefreshPurse((e.Data as JSONNode)["content"]["purse"]);
		setTop();
		RequestInfo();
	}

	//刷新后重新取信息
	public void Php_47_3(EventData e)
	{
		RequestInfo();
	}

	public void on_backBtn_click(EventData e)
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Activity"]);
	}

	public void on_rewardsBtn_click(EventData e)
	{
		C_CrossServerReward control = new C_CrossServerReward();
		_root.MVCManagerInc.add_control("C_CrossServerReward", control);
		control.Modeler.SetRewardInfo(matchInfo["rewarddata"]);
		control.Modeler.SetItemData();
	}

	public void on_explainBtn_click(EventData e)
	{
		_root.MVCManagerInc.add_control("C_CrossServerFightDescription", new C_CrossServerFightDescription());
	}

	public void on_refreshBtn_click(EventData e)
	{
		send("47-3");
	}

	public void on_signUpBtn_click(EventData e)
	{
		send("47-2");
	}

	public void on_goinBtn_click(EventData e)
	{
		// Rounds of 16, 8 and 4 open the bracket screen, the last two rounds and "end" open the
		// finished screen; any other status, including a null one before the first reply, shows
		// tip 10381.
		switch (status)
		{
			case "final16":
			case "final08":
			case "final04":
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["CrossServerFight"]);
				break;
			case "final02":
			case "final01":
			case "end":
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["CrossServerFightOver"]);
				break;
			default:
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10381));
				break;
		}
	}
}
