/*
 * Shows two list panels for one cross-server match and the rows inside them: the personal reward
 * list (request 47-6, rows claimed with 47-7) and, in the subclass, the player's own guess list
 * (request 47-10). The caller sets match_id, and users and owner when it has them, calls init,
 * then sends the request. The reply event passes the array to showList, and setList in
 * M_CrossServerList calls addItem once per entry. addItem hands every row the same users, match_id
 * and owner. A row subscribes to the 47-7 reply only when clicked; the reply hides its claim
 * button and refreshes the owner's top area when an owner was given.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// 个人奖励: 47-6 {match_id} 取列表, 列表项 47-7 {match_id, id} 领取.
/// 竞猜一览 M_CrossServerFightPrizes 继承它
/// </summary>
public class M_CrossServerFightReward : M_CrossServerList
{
	public V_CrossServerFightReward Viewer;
	public C_CrossServerFightReward Controler;

	/// <summary>
	/// Goes into every request and is copied into each row for its claim or replay, so it must be
	/// set through Setmatch_id or SetUserInfo before the request is sent.
	/// </summary>
	protected string match_id;
	/// <summary>
	/// Player records that rows search by user_id; a row whose player is not found gets an empty
	/// JSONClass from findUser.
	/// </summary>
	protected JSONArray users;
	/// <summary>
	/// May be null when the panel is not opened from the finals screen; rows check for null before
	/// calling setTop.
	/// </summary>
	protected M_CrossServerFightOver owner;
	//列表为空时的提示
	protected GameObject tip;

	/// <summary>
	/// Viewer must already be assigned. The Php_47_6 listener added here is removed again in
	/// Destroy.
	/// </summary>
	public virtual void init()
	{
		// The control name given here is the one that on_CloseBtn_click deletes.
		initList("C_CrossServerFightReward", Viewer.CloseBtn, Viewer.rewardListGrid, Viewer.rewarItem, Viewer.rewardScrollView);
		tip = Viewer.tip.gameObject;
		EventCenter.instance().asyn_add(this, "Php_47_6");
	}

	public override void Destroy()
	{
		EventCenter.instance().remove(this, "Php_47_6");
	}

	public void Setmatch_id(string id)
	{
		match_id = id;
	}

	//owner: 由决赛界面打开时领取后刷新它的顶部
	public void SetNeedInfo(JSONArray _users, M_CrossServerFightOver _owner)
	{
		users = _users;
		owner = _owner;
	}

	public void FightRewardRequest()
	{
		request("47-6");
	}

	/// <summary>
	/// Builds {code, data:{match_id}}. Both 47-6 and 47-10 use this, so both lists are fetched by
	/// match_id alone.
	/// </summary>
	protected void request(string code)
	{
		JSONNode json = new JSONClass();
		json["code"] = code;
		json["data"] = new JSONClass();
		json["data"]["match_id"] = match_id;
		_root.NetProxyInc.send_to_socket_php(json, true);
	}

	public void Php_47_6(EventData e)
	{
		showList((e.Data as JSONNode)["content"]["rewardlist"]);
	}

	/// <summary>
	/// The tip shows only for an empty reply: a list with Count 0 builds no rows and activates the
	/// tip, while any non-empty list hides it.
	/// </summary>
	protected void showList(JSONNode list)
	{
		setList(list);
		tip.SetActive(list.Count == 0);
	}

	/// <summary>
	/// Each entry gets its own controller built on the cloned template under this panel's
	/// transform. setInfo needs the Viewer that Build attaches, so it is called after Build.
	/// </summary>
	protected override ControlBase addItem(GameObject go, JSONNode data)
	{
		C_CrossServerFightRewardItem c = new C_CrossServerFightRewardItem();
		c.Build(go, transform);
		c.Modeler.setInfo(data, users, match_id, owner);
		return c;
	}
}

/// <summary>
/// 我的竞猜: 47-10 {match_id} 取列表 guesslist
/// </summary>
public class M_CrossServerFightPrizes : M_CrossServerFightReward
{
	/// <summary>
	/// These hide the base fields, so the overriding init and addItem below read the prizes view,
	/// not the reward view.
	/// </summary>
	public new V_CrossServerFightPrizes Viewer;
	public new C_CrossServerFightPrizes Controler;

	/// <summary>
	/// typeValue and page are only passed to rows so that a replay opened from a row knows where to
	/// return. Call SetType before the list is built.
	/// </summary>
	private int typeValue;
	private int page;

	/// <summary>
	/// Replaces the base init instead of calling it, so this panel listens only for Php_47_10 and
	/// closes under its own control name.
	/// </summary>
	public override void init()
	{
		initList("C_CrossServerFightPrizes", Viewer.CloseBtn, Viewer.rewardListGrid, Viewer.rewarItem, Viewer.rewardScrollView);
		tip = Viewer.tip.gameObject;
		EventCenter.instance().asyn_add(this, "Php_47_10");
	}

	public override void Destroy()
	{
		EventCenter.instance().remove(this, "Php_47_10");
	}

	/// <summary>
	/// Takes match_id from matchInfo["id"], so Setmatch_id is not needed before PrizesInfoRequest.
	/// </summary>
	public void SetUserInfo(JSONArray _users, JSONNode matchInfo, M_CrossServerFightOver _owner)
	{
		SetNeedInfo(_users, _owner);
		match_id = matchInfo["id"];
	}

	//看录像后返回的界面, 赛区页
	public void SetType(int type, int _page)
	{
		typeValue = type;
		page = _page;
	}

	public void PrizesInfoRequest()
	{
		request("47-10");
	}

	public void Php_47_10(EventData e)
	{
		showList((e.Data as JSONNode)["content"]["guesslist"]);
	}

	protected override ControlBase addItem(GameObject go, JSONNode data)
	{
		C_CrossServerFightPrizesItem c = new C_CrossServerFightPrizesItem();
		c.Build(go, transform);
		c.Modeler.setInfo(data, users, match_id, owner, typeValue, page);
		return c;
	}
}

/// <summary>
/// 个人奖励一项: {id, race, user_id, status(1 已领)}
/// </summary>
public class M_CrossServerFightRewardItem : ModelBase
{
	public V_CrossServerFightRewardItem Viewer;
	public C_CrossServerFightRewardItem Controler;

	/// <summary>
	/// Protected so the guess row can give initItem its own view's button, head and label.
	/// </summary>
	protected MVCEventTrigger getRewardBtn;
	protected UISprite headPic;
	protected UILabel nameLabel;
	protected string match_id;
	private string id;
	private M_CrossServerFightOver owner;

	public virtual void init()
	{
		initItem(Viewer.getRewardBtn, Viewer.headPic, Viewer.name);
	}

	protected void initItem(MVCEventTrigger btn, UISprite head, UILabel label)
	{
		getRewardBtn = btn;
		headPic = head;
		nameLabel = label;
		btn.onClick.Add(new EventDelegate(this, "on_getRewardBtn_click", new EventData(this, null)));
	}

	/// <summary>
	/// Removes the claim listener in case the row is destroyed while a claim reply is still
	/// pending.
	/// </summary>
	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_47_7");
	}

	/// <summary>
	/// The claim button shows only while status is 0. For example {status:1} hides it, because the
	/// reward is already taken.
	/// </summary>
	public void setInfo(JSONNode info, JSONArray users, string _match_id, M_CrossServerFightOver _owner)
	{
		setUser(info, M_CrossServerList.findUser(users, info["user_id"]), info["status"].AsInt == 0, _match_id, _owner);
		Viewer.rewardTitle.text = M_CrossServerList.raceName(_root, info["race"]);
	}

	/// <summary>
	/// Keeps id, match_id and owner for the 47-7 claim. The head sprite comes from the local hero
	/// table via the player's hero_id.
	/// </summary>
	protected void setUser(JSONNode info, JSONNode user, bool canGet, string _match_id, M_CrossServerFightOver _owner)
	{
		id = info["id"];
		match_id = _match_id;
		owner = _owner;
		headPic.spriteName = M_CrossServerList.heroPic(_root, user["hero_id"].AsInt, "headpic");
		nameLabel.text = user["nickname"];
		getRewardBtn.gameObject.SetActive(canGet);
	}

	/// <summary>
	/// The listener is added per click and removed in Php_47_7, so the row handles the reply only
	/// after it has asked to claim.
	/// </summary>
	public void on_getRewardBtn_click(EventData e)
	{
		EventCenter.instance().asyn_add(this, "Php_47_7");
		JSONNode json = new JSONClass();
		json["code"] = "47-7";
		json["data"] = new JSONClass();
		json["data"]["match_id"] = match_id;
		json["data"]["id"] = id;
		_root.NetProxyInc.send_to_socket_php(json, true);
	}

	/// <summary>
	/// After the reply, the rewards go into RewardData, the purse is refreshed and the button is
	/// hidden so the same reward cannot be claimed twice from this row.
	/// </summary>
	public void Php_47_7(EventData e)
	{
		EventCenter.instance().remove(this, "Php_47_7");
		JSONNode content = (e.Data as JSONNode)["content"];
		RewardData rewardData = new RewardData();
		rewardData.init(_root, content["rewards"]);
		_root.RefreshPurse(content["purse"]);
		getRewardBtn.gameObject.SetActive(false);
		if (owner != null)
			owner.setTop();
	}
}

/// <summary>
/// 竞猜一项: {id, race, guesswinner, winner_user_id, money, profit, status, fightlist}
/// 押注的选手, 输赢, 押注与盈亏, 赢了可领取, 各局录像
/// </summary>
public class M_CrossServerFightPrizesItem : M_CrossServerFightRewardItem
{
	public new V_CrossServerFightPrizesItem Viewer;
	public new C_CrossServerFightPrizesItem Controler;

	/// <summary>
	/// The whole entry is kept because a replay click later reads info["fightlist"] by button
	/// index.
	/// </summary>
	private JSONNode info;
	private JSONArray users;
	private int typeValue;
	private int page;

	/// <summary>
	/// Each replay button i carries i in its EventData, and on_zhanbaoBtn_click uses it as the
	/// fightlist index.
	/// </summary>
	public override void init()
	{
		initItem(Viewer.getRewardBtn, Viewer.headPic, Viewer.name);
		for (int i = 0; i < Viewer.zhanbaoBtn.Length; i++)
			Viewer.zhanbaoBtn[i].onClick.Add(new EventDelegate(this, "on_zhanbaoBtn_click", new EventData(this, null, i)));
	}

	/// <summary>
	/// The head shows the player who was guessed. For example, guesswinner "5" with winner_user_id
	/// "5" and status 0 gives win = true, the "win" sprite and a claim button; winner_user_id "7"
	/// gives "lost" and no button.
	/// </summary>
	public void setInfo(JSONNode _info, JSONArray _users, string _match_id, M_CrossServerFightOver _owner, int _typeValue, int _page)
	{
		info = _info;
		users = _users;
		typeValue = _typeValue;
		page = _page;
		bool win = info["guesswinner"].Value == info["winner_user_id"].Value;
		setUser(info, M_CrossServerList.findUser(users, info["guesswinner"]), win && info["status"].AsInt == 0, _match_id, _owner);
		Viewer.title.text = M_CrossServerList.raceName(_root, info["race"]);
		Viewer.loseWin.spriteName = win ? "win" : "lost";
		Viewer.money.text = info["money"];
		Viewer.Profitloss.text = info["profit"];
		// Buttons past the fight count are hidden. With 3 buttons and 2 fights, button 2 is
		// hidden, so a click's index is always inside fightlist.
		for (int i = 0; i < Viewer.zhanbaoBtn.Length; i++)
			Viewer.zhanbaoBtn[i].gameObject.SetActive(i < info["fightlist"].Count);
	}

	/// <summary>
	/// Both fighters are looked up in users by the report's ids, then the replay is started with
	/// this row's match_id, typeValue and page.
	/// </summary>
	public void on_zhanbaoBtn_click(EventData e)
	{
		JSONNode report = info["fightlist"][(int)e.Data];
		M_CrossServerList.seeFight(_root, report, M_CrossServerList.findUser(users, report["attacker_user_id"]), M_CrossServerList.findUser(users, report["defender_user_id"]), match_id, typeValue, page);
	}
}
