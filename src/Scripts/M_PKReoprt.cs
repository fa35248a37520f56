/*
 * init hands the shared tab and list widgets to initTabs, listens for both replies and opens on
 * the all-reports tab. reportRequest sends 34-5 when reportType is 0, else 34-6. Both replies end
 * in setList, and addItem builds each row as a C_PKFightItem with the current typeValue,
 * reportType and page.
 */
using UnityEngine;
using SimpleJSON;

//擂台赛战报: 34-5 全部, 34-6 我的; 列表项为 C_PKFightItem. 标签与列表同跨服战报
public class M_PKReoprt : M_CrossServerFightReoprt
{
	public new V_PKReoprt Viewer;
	public new C_PKReoprt Controler;

	public override void init()
	{
		initTabs("C_PKReoprt", Viewer.CloseBtn, Viewer.AllReport, Viewer.OwnerReport, Viewer.ReportListGrid, Viewer.FightItem, Viewer.ReportScrollView);
		EventCenter.instance().asyn_add(this, "Php_34_5");
		EventCenter.instance().asyn_add(this, "Php_34_6");
		allReportRequest();
	}

	public override void Destroy()
	{
		EventCenter.instance().remove(this, "Php_34_5");
		EventCenter.instance().remove(this, "Php_34_6");
	}

	//看录像后返回的界面(M_PkFightResult): 2 决赛, 3 赛区
	public void setTypeValue(int value)
	{
		// addItem reads this value, so set it before the list is built for it to reach new rows.
		typeValue = value;
	}

	public void setPage(int _page)
	{
		page = _page;
	}

	public void ownerReport()
	{
		on_OwnerReport_click(null);
	}

	public void allReportRequest()
	{
		on_AllReport_click(null);
	}

	protected override void reportRequest()
	{
		JSONNode json = new JSONClass();
		json["code"] = reportType == 0 ? "34-5" : "34-6";
		json["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(json, true);
	}

	public void Php_34_5(EventData e)
	{
		setList((e.Data as JSONNode)["content"]["fightlist"]);
	}

	public void Php_34_6(EventData e)
	{
		Php_34_5(e);
	}

	protected override ControlBase addItem(GameObject go, JSONNode data)
	{
		C_PKFightItem c = new C_PKFightItem();
		c.Build(go, transform);
		c.Modeler.setInfo(data, typeValue, reportType, page);
		return c;
	}
}
