/*
 * Shows the advice group list. init binds the close and atlas buttons, listens for 18-21 and then
 * sends the 18-21 request. Each reply entry becomes a row cloned from the view's AdviceItem
 * template and driven by its own C_AdviceGroupItem. The grid and scroll view are reset once all
 * rows are in.
 */
using UnityEngine;
using SimpleJSON;

public class M_AdviceGroup:ModelBase
{
	public V_AdviceGroup Viewer;
	public C_AdviceGroup Controler;

	#region MVC标准函数
	//[Invoked when script is loaded]
	public void init()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this,"on_close_click",new EventData(this)));
		Viewer.AtlasBtn.onClick.Add(new EventDelegate(this,"on_atlas_click",new EventData(this)));

		// extra events in here:
		EventCenter.instance().asyn_add(this,"Php_18_21");
		init_data();
	}

	public void Destroy()
	{
		EventCenter.instance().remove(this,"Php_18_21");
	}

	#endregion

	#region 关闭按钮事件
	public void on_close_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_AdviceGroup");
	}
	#endregion

	#region 锦囊图鉴
	public void on_atlas_click(EventData e)
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Atlas"]);
	}
	#endregion


	private void init_data()
	{
		JSONNode json = new JSONClass();
		json["code"] = "18-21";
		json["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(json, true);
	}

	#region 18-21锦囊界面
	public void Php_18_21(EventData e)
	{
		// Rows are only ever added here, never cleared, so each 18-21 reply appends to the grid.
		JSONArray advicegrouplist = (e.Data as JSONNode) ["content"]["advicegrouplist"] as JSONArray;
		int cout = advicegrouplist.Count;
		for(int i =0; i<cout; i++)
		{
			JSONNode tmp = advicegrouplist[i];
			// All four fields pass through as strings; member is a comma-separated hero id list
			// that the row parses.
			setList(tmp["member"].Value, tmp["desc"].Value, tmp["recive"].Value, tmp["advice"].Value);
		}

		// Layout is recalculated once after the loop rather than per row.
		Viewer.Grid.Reposition();
		Viewer.ScrollView.ResetPosition();
	}

	#endregion
	
	private void setList(string member, string desc, string recive, string advice)
	{
		Transform tmp = Instantiate(Viewer.AdviceItem) as Transform;
		tmp.parent = Viewer.Grid.transform;
		tmp.localScale = Vector3.one;

		C_AdviceGroupItem controler = new C_AdviceGroupItem();
		// The row's model sits under this model's transform while its view sits in the grid.
		controler.Build(tmp.gameObject, base.transform);
		controler.Modeler.setInfo(member, desc, recive, advice);

	}
}
