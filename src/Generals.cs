/*
 * Holds the view references for a tab button and for the generals card screen, and a controller
 * that assembles the growth project screen. Build creates the model, links it back to this
 * controller, creates the view and hands it to the model, and only then calls the model's init, so
 * init can rely on both references being set.
 */
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Groups the parts of one tab: its button, background sprite, label and click trigger.
/// </summary>
public class TabButton : MonoBehaviour
{
	public UIButton button;
	public UISprite bgSprite;
	public UILabel text;
	public MVCEventTrigger eventTrigger;
}

//神将卡牌界面
public class V_Generals : MonoBehaviour
{
	public MVCEventTrigger GeneralsBtn;
	public MVCEventTrigger GeneralsSoulBtn;
	public MVCEventTrigger EnLargeTeamBtn;
	public MVCEventTrigger SellBtn;
	public UILabel GeneralsNum;
	public GameObject ScrollNode;
	public TabButton[] TabBtn;
	public GameObject CarrySign;
	public UIGrid Grid;
	public UIGrid SoulGrid;
	public Transform GeneralsItem;
	public Transform SoulItem;
	public Transform TipsPanel;
	public Transform CombineReward;
	public UIScrollView Scroll;
}

public class C_GrowthProject: ControlBase
{
	public V_GrowthProject Viewer;
	public M_GrowthProject Modeler;
	
	public C_GrowthProject() : base()
	{
		
	}
	public override void Build() { 
		name = "GrowthProject";//用于后面的MVC的添加删除操作
		BuildModel (typeof(M_GrowthProject));//构建model
		Modeler = (ModelerGameObj.GetComponent (typeof(M_GrowthProject))) as M_GrowthProject;
		Modeler.Controler = this;
		
		BuildView ("V_GrowthProject");//构建view
		Viewer = (ViewerGameObj.GetComponent (typeof(V_GrowthProject))) as V_GrowthProject;
		Modeler.Viewer = Viewer;
		
		Modeler.init ();//实例化modeler
	}
	public override void Destroy() {
		Modeler.Destroy ();
		base.Destroy();
	}
}
