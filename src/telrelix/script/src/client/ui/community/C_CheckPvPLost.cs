/*
 * Controllers for community screens: PvP and friend-battle win/loss results, one friend list entry
 * and the friends main panel. Each Build names the controller, creates its model component, finds
 * its view, links the three, and only then calls the model's init. init can depend on the view
 * being linked, because the models bind the view's buttons there. Destroy lets the model clean up
 * first, for example by removing its event listeners, and then runs the base teardown.
 */
using UnityEngine;
//查看PVP 失败界面
public class C_CheckPvPLost : ControlBase
{
	public V_CheckPvPLost Viewer;
	public M_CheckPvPLost Modeler;
	
	public override void Build()
	{
		this.name = "CheckPvPLost";
		this.BuildModel(typeof(M_CheckPvPLost));
		// The model component can only be fetched after BuildModel has created ModelerGameObj.
		this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_CheckPvPLost)) as M_CheckPvPLost;
		Modeler.Controler = this;
		
		this.BuildView("V_CheckPvPLost");
		this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_CheckPvPLost)) as V_CheckPvPLost;
		// This link must be set before init, since init reads Viewer to attach button handlers.
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	public override void Destroy()
	{
		// The model goes first so its listeners are removed while the controller still exists.
		Modeler.Destroy();
		base.Destroy();
	}
}

//查看PVP 胜利界面
public class C_CheckPvPWin : ControlBase
{
	public V_CheckPvPWin Viewer;
	public M_CheckPvPWin Modeler;
	
	public override void Build()
	{
		this.name = "CheckPvPWin";
		this.BuildModel(typeof(M_CheckPvPWin));
		this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_CheckPvPWin)) as M_CheckPvPWin;
		Modeler.Controler = this;
		
		this.BuildView("V_CheckPvPWin");
		this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_CheckPvPWin)) as V_CheckPvPWin;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}

//好友战斗失败
public class C_FriendPvPLost : ControlBase
{
	public V_FriendPvPLost Viewer;
	public M_FriendPvPLost Modeler;
	
	public override void Build()
	{
		this.name = "FriendPvPLost";
		this.BuildModel(typeof(M_FriendPvPLost));		//指示View和Modeler的类型
		this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_FriendPvPLost)) as M_FriendPvPLost;
		Modeler.Controler = this;
		
		this.BuildView("V_FriendPvPLost");
		this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_FriendPvPLost)) as V_FriendPvPLost;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
		
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}

//好友战斗胜利
public class C_FriendPvPWin : ControlBase
{
	public V_FriendPvPWin Viewer;
	public M_FriendPvPWin Modeler;
	
	public override void Build()
	{
		this.name = "FriendPvPWin";
		this.BuildModel(typeof(M_FriendPvPWin));		//指示View和Modeler的类型
		this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_FriendPvPWin)) as M_FriendPvPWin;
		Modeler.Controler = this;
		
		this.BuildView("V_FriendPvPWin");
		this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_FriendPvPWin)) as V_FriendPvPWin;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
//好友
public class C_FriendsItem : ControlBase
{
	public V_FriendsItem Viewer;
	public M_FriendsItem Modeler;
	/// <summary>
	/// Unlike the other controllers, this one does not build its own view. The caller passes in an
	/// existing view object and a parent, which suits list rows created in bulk.
	/// </summary>
	public void Build( GameObject _viewer, Transform _parent)
	{
		this.name = "FriendItem";
		
		GameObject model = this.BuildModel(typeof(M_FriendsItem));
		
		// The model object is re-parented under the given row parent so it lives and dies with
		// that list.
		model.transform.parent = _parent;
		
		this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_FriendsItem)) as M_FriendsItem;
		Modeler.Controler = this;
		// The supplied view replaces a built one, so ViewerGameObj must already carry a
		// V_FriendsItem component.
		ViewerGameObj = _viewer;
		this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_FriendsItem)) as V_FriendsItem;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
//伙伴
public class C_FriendsMain : ControlBase
{
	public V_FriendsMain Viewer;
	public M_FriendsMain Modeler;
	
	public override void Build()
	{

		this.name = "Friends";
		this.BuildModel(typeof(M_FriendsMain));
		this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_FriendsMain)) as M_FriendsMain;
		Modeler.Controler = this;
		
		this.BuildView("V_FriendsMain");
		this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_FriendsMain)) as V_FriendsMain;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}

	/// <summary>
	/// Both handlers below are thin forwards to the model, which does the actual work.
	/// </summary>
	public void Tab_Alert_panel(SimpleJSON.JSONNode Info)
	{
		Modeler.Tab_Alert_panel(Info);
	}

	public void More_Friend(SimpleJSON.JSONNode MoreInfo)
	{
		Modeler.More_Friend();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
	
}
