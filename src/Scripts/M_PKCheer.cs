/*
 * Lets the player bet coins on a finalist. setBetId and setBetPlayerInfo fill the target and the
 * cost. Confirm asks the server for championship info with 34-1. The reply is checked against the
 * final stage and the PKOver betting window before bet request 34-4 is sent. The panel closes
 * after any reply that arrives once confirm was clicked.
 */
using UnityEngine;
using SimpleJSON;

public class M_PKCheer : ModelBase
{
	public V_PKCheer Viewer;
	public C_PKCheer Controler;
	private JSONNode pkInfo;

	//button上被下注人的ID
	private int betId;
	//被下注人的信息
	private JSONNode betPlayer;
	//决赛状态
	private string pkStatus;
	//花费的银币
	private int costMoney;
	//为了防止数值没回来就点击
	private int onClickReceieve;

	public void init()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
		Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_ConfirmBtn_click", new EventData(this, null)));
		Viewer.CancelBtn.onClick.Add(new EventDelegate(this, "on_CancelBtn_click", new EventData(this, null)));

		EventCenter.instance().asyn_add (this, "Php_34_1");
	}

	public void on_CloseBtn_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_PKCheer");
	}

	/// <summary>
	/// The flag is set even when coins are short, so a later 34-1 reply would still be handled
	/// here.
	/// </summary>
	public void on_ConfirmBtn_click(EventData e)
	{
		onClickReceieve = 1;
		//先花钱，再执行操作
		if (_root.UserInfo ["copper"].AsInt >= costMoney) {
			RequestPKInfo ();
		} else {
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10380));
		}
	}

	public void on_CancelBtn_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_PKCheer");
	}

	//请求pk赛信息
	public void RequestPKInfo()
	{
		//发送查看pk赛
		JSONNode Json = new JSONClass ();
		Json ["code"] = "34-1";
		// The info request carries no payload.
		Json ["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php (Json, true);
	}

	/// <summary>
	/// The listener is global, so this flag keeps replies from before a confirm click from being
	/// acted on.
	/// </summary>
	public void Php_34_1(EventData e)
	{
		//拿到数据了可以点击了
		if (onClickReceieve == 0) {
			return;
		}

		pkInfo = (e.Data as JSONNode)["content"]["championshipinfo"];

		//决赛的状态
		pkStatus = (string)pkInfo ["status"];
		//竞猜定时器是否结束 0-未结束 1-已结束

		//没打开决斗前
		if (pkStatus != "final02") {
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10381));
		} 
		//打开决斗了
		else if(GameObject.Find ("PKOver").GetComponent<M_PKOver> ().getBetTime () == 1) {
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10382));
		}
		else {
			RequestBet ();
		}

		// Removed on every path that gets past the flag check, whether the bet was sent or
		// refused.
		_root.MVCManagerInc.del_control("C_PKCheer");
	}

	//请求押注
	public void RequestBet()
	{
		JSONNode Json = new JSONClass ();
		Json ["code"] = "34-4";
		Json ["data"] = new JSONClass ();
		//被猜想的uid
		Json ["data"] ["guess_user_id"].AsInt = betId;

		_root.NetProxyInc.send_to_socket_php (Json, true);
	}

	/// <summary>
	/// Needs betPlayer, so it is reached through setBetPlayerInfo.
	/// </summary>
	public void setInfo()
	{
		//拿到用户的信息
		JSONNode userInfo = betPlayer ["userinfo"];
		Viewer.BetPlayerName.text = (string)userInfo["nickname"];
		Viewer.BetPlayerLevel.text = (string)userInfo["level"];
		Viewer.BetPlayerPoint.text = (string)userInfo["strength"];
		
		//猜测谁
		string nickName = (string)userInfo ["nickname"];
		//押注指定金额
		costMoney = _root.UserInfo["level"].AsInt * 2000;

		Viewer.BetDes.text = string.Format ("{0}{1}{2}{3}{4}", _root.getLanguageByCode(10383),
		                                    costMoney.ToString () + "       ", _root.getLanguageByCode(10384), nickName, _root.getLanguageByCode(10385));

		//玩家头像
		if (userInfo ["dress_id"].AsInt > 0) {
			Viewer.BetPlayerHead.spriteName = HeroIconUtil.getHeadPicByOther (userInfo ["dress_id"].AsInt,
								userInfo ["gender"].AsInt,	_root);
		} else {
			Viewer.BetPlayerHead.spriteName = LoadHeadPicByHeroID (userInfo["hero_id"].AsInt);
		}
	}

	public void setBetId(int _id)
	{
		betId = _id;
	}

	//设置被下注人的属性信息
	public void setBetPlayerInfo(JSONNode _info, string _guessNum)
	{
		betPlayer = _info;
		Viewer.BetPlayerGotFans.text = _guessNum;
		setInfo ();
	}

	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_34_1");
	}

	/// <summary>
	/// Reads sg_hero by id and keeps the last matching row's headpic; if no row matches, it returns
	/// the empty string.
	/// </summary>
	public string LoadHeadPicByHeroID(int hero_id) {
		string pic = string.Empty;
		SQLiteQuery query;
		string q = "SELECT * FROM sg_hero WHERE id = " + hero_id;
		query = new SQLiteQuery(_root.ConnDBInc.DB, q);
		while (query.Step()) {
			pic = query.GetString("headpic");
		}
		query.Release();
		return pic;
	}

}
