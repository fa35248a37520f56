/*
 * init builds the list and requests 34-1 itself. The reply's rewarddata goes to SetRewardInfo,
 * then SetItemData, and addItem gives each row its name and reward. M_PKRewardsItem lays out one
 * row's reward items in its own grid.
 */
using UnityEngine;
using SimpleJSON;

//擂台赛排名奖励: 奖励表来自 34-1 的 championshipinfo.rewarddata, 显示同跨服战
public class M_PKRewards : M_CrossServerReward
{
	public new V_PKRewards Viewer;
	public new C_PKRewards Controler;

	public override void init()
	{
		initList("C_PKRewards", Viewer.CloseBtn, Viewer.RewardsListGrid, Viewer.RewardsItem, Viewer.scrollview);
		EventCenter.instance().asyn_add(this, "Php_34_1");
		JSONNode json = new JSONClass();
		json["code"] = "34-1";
		json["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(json, true);
	}

	public override void Destroy()
	{
		EventCenter.instance().remove(this, "Php_34_1");
	}

	public void Php_34_1(EventData e)
	{
		// The handler unhooks on the first reply, so later 34-1 replies do not rebuild the list;
		// Destroy still removes it if the window closes first.
		EventCenter.instance().remove(this, "Php_34_1");
		SetRewardInfo((e.Data as JSONNode)["content"]["championshipinfo"]["rewarddata"]);
		SetItemData();
	}

	protected override ControlBase addItem(GameObject go, JSONNode data)
	{
		C_PKRewardsItem c = new C_PKRewardsItem();
		c.Build(go, transform);
		c.Modeler.setInfo(data["name"], data["reward"]);
		return c;
	}
}

public class M_PKRewardsItem : M_CrossServerRewardItem
{
	public new V_PKRewardsItem Viewer;
	public new C_PKRewardsItem Controler;

	public override void init()
	{
		rewardType = Viewer.RewardType;
		initList(null, null, Viewer.ItemGrid, Viewer.Item, Viewer.scrollview);
	}
}
