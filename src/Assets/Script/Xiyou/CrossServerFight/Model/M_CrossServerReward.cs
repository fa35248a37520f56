/*
 * Shows the rank-reward table. Call init, then SetRewardInfo with the tier array, then
 * SetItemData. Each tier becomes a nested list panel that shows the tier name and splits the
 * tier's reward string into one common icon per reward.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// 排名奖励一览. rewarddata: [{"name":"冠军","reward":"1|0|1000,3|60005|1"},...]
/// 擂台赛的 M_PKRewards 继承它
/// </summary>
public class M_CrossServerReward : M_CrossServerList
{
	public V_CrossServerReward Viewer;
	public C_CrossServerReward Controler;

	/// <summary>
	/// Tier array kept until SetItemData builds the list from it.
	/// </summary>
	private JSONNode rewardInfo;

	public virtual void init()
	{
		initList("C_CrossServerReward", Viewer.CloseBtn, Viewer.RewardsListGrid, Viewer.RewardsItem, Viewer.scrollView);
	}

	public void SetRewardInfo(JSONNode info)
	{
		rewardInfo = info;
	}

	public void SetItemData()
	{
		setList(rewardInfo);
	}

	protected override ControlBase addItem(GameObject go, JSONNode data)
	{
		C_CrossServerRewardItem c = new C_CrossServerRewardItem();
		c.Build(go, transform);
		// Passes the tier's name text and its comma-separated reward string.
		c.Modeler.setInfo(data["name"], data["reward"]);
		return c;
	}
}

/// <summary>
/// 一档奖励: 名次和奖励图标. 擂台赛的 M_PKRewardsItem 继承它
/// </summary>
public class M_CrossServerRewardItem : M_CrossServerList
{
	public V_CrossServerRewardItem Viewer;
	public C_CrossServerRewardItem Controler;

	protected UILabel rewardType;

	public virtual void init()
	{
		rewardType = Viewer.RewardType;
		// Null control name and null close button: the nested tier list never closes itself.
		initList(null, null, Viewer.ItemGrid, Viewer.Item, Viewer.scrollView);
	}

	public void setInfo(string title, string rewards)
	{
		rewardType.text = title;
		JSONArray list = new JSONArray();
		// "1|0|1000,3|60005|1" splits into two entries, which give two icons, each receiving one
		// "a|b|c" piece.
		foreach (string reward in rewards.Split(','))
			list.Add(reward);
		setList(list);
	}

	protected override ControlBase addItem(GameObject go, JSONNode data)
	{
		C_CommonIcon c = new C_CommonIcon();
		c.Build(go, transform);
		c.Modeler.setRewardInfo(data);
		return c;
	}
}
