/*
 * init wires the five buttons, registers Php_34_1 and sends request 34-1. The reply sets the
 * inherited status and the countdown, and fills the two finalist portraits. on_EnteringBtn_click
 * later reads that stored status to choose which screen to open. Destroy cancels any pending
 * Invoke calls, removes the listener and releases the shared texture.
 */
using UnityEngine;
using SimpleJSON;

//擂台赛入口: 上届冠亚军, 开赛倒计时, 按阶段进入. 与跨服战入口共用顶部, 倒计时, 头像, 返回
public class M_PKPrepare : M_CrossServerFightPrepare
{
	public new V_PKPrepare Viewer;
	public new C_PKPrepare Controler;

	public override void init()
	{
		initTop(Viewer.Strength, Viewer.Copper, Viewer.Gold, Viewer.CompeteLeftOpenTime);
		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_backBtn_click", new EventData(this, null)));
		Viewer.PKRewardsBtn.onClick.Add(new EventDelegate(this, "on_PKRewardsBtn_click", new EventData(this, null)));
		Viewer.PKSilverPoolBtn.onClick.Add(new EventDelegate(this, "on_PKSilverPoolBtn_click", new EventData(this, null)));
		Viewer.PKExplainBtn.onClick.Add(new EventDelegate(this, "on_PKExplainBtn_click", new EventData(this, null)));
		Viewer.EnteringBtn.onClick.Add(new EventDelegate(this, "on_EnteringBtn_click", new EventData(this, null)));
		// The handler is registered before RequestInfo sends 34-1, so it is in place when the
		// reply arrives.
		EventCenter.instance().asyn_add(this, "Php_34_1");
		RequestInfo();
	}

	public override void Destroy()
	{
		CancelInvoke();
		EventCenter.instance().remove(this, "Php_34_1");
		SceneConfig.instance().ReleaseTexture("CrossServerFightPrepare");
	}

	protected override void RequestInfo()
	{
		JSONNode json = new JSONClass();
		json["code"] = "34-1";
		json["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(json, true);
	}

	//上届(本届已结束时为本届)的冠军和亚军
	public void Php_34_1(EventData e)
	{
		JSONNode content = (e.Data as JSONNode)["content"];
		JSONNode info = content["championshipinfo"];
		status = info["status"];
		// Only the prepare phase counts down; any other status starts the countdown at 0.
		startCount(status == "prepare" ? info["remainseconds"].AsInt : 0);

		// Once status is end, the current championship already holds its finalists, so it is shown
		// in place of the previous one.
		JSONNode prev = status == "end" ? info : content["prevchampionshipinfo"];
		string champion = prev["final01user"][0].Value;
		// final02user holds both finalists, and the runner-up is the entry that is not the
		// champion: with champion "b" and final02user ["b","c"], index 1 is taken, giving "c".
		string second = prev["final02user"][prev["final02user"][0].Value == champion ? 1 : 0].Value;
		string[] ids = { champion, second };
		for (int i = 0; i < ids.Length && i < Viewer.ChampionPic.Length; i++)
		{
			JSONNode user = M_CrossServerList.findUser(prev["final32userlist"], ids[i]);
			// An empty id or a user without userinfo leaves that portrait slot untouched.
			if (ids[i] != string.Empty && user["userinfo"] != null)
				showUser(Viewer.ChampionPic[i], Viewer.ChampionNameLevel[i], user["userinfo"]);
		}
	}

	public void on_PKRewardsBtn_click(EventData e)
	{
		_root.MVCManagerInc.add_control("C_PKRewards", new C_PKRewards());
	}

	public void on_PKSilverPoolBtn_click(EventData e)
	{
		_root.MVCManagerInc.add_control("C_PKSilverPool", new C_PKSilverPool());
	}

	public void on_PKExplainBtn_click(EventData e)
	{
		_root.MVCManagerInc.add_control("C_PKDescription", new C_PKDescription());
	}

	public void on_EnteringBtn_click(EventData e)
	{
		switch (status)
		{
			case "final32":
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["PKSignup"]);
				break;
			case "final16":
			case "final08":
			case "final04":
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["PKDetail"]);
				break;
			case "final02":
			case "final01":
			case "end":
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["PKOver"]);
				break;
			default:
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10381));
				break;
		}
	}
}
