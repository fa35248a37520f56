/*
 * Fills and handles one entry of a drop list. setInfo draws the copy's background, head icon and
 * names from a JSON node and stores isOpen, and on_click passes that value to the M_PointDrop
 * model registered as "C_PointDrop". An isOpen of -1 marks a locked entry: it is greyed, the name
 * of the copy given by prev_copy_id is read from sg_copy into OpenTips, EnterTips is hidden and
 * clicks do nothing. init needs Viewer assigned before it runs.
 */
using UnityEngine;
using SimpleJSON;

public class M_PointDropItem : ModelBase
{
	public V_PointDropItem Viewer = null;
	public C_PointDropItem Controler = null;
	
	/// <summary>
	/// Value from setInfo; -1 means locked, and any other value is what on_click hands to
	/// point_click.
	/// </summary>
	private int isOpen;
	
	public void init(){
		
		Viewer.BgClick.onClick.Add(new EventDelegate(this,"on_click",new EventData(this)));
	}
	//设置信息
	public void setInfo(JSONNode _copyInfo,string _pointName,int _isOpen,int _index){
		isOpen = _isOpen;
		
		SceneConfig sceneConfig = SceneConfig.instance();
		//------背景-----
		Viewer.Bg.mainTexture = sceneConfig.LoadTexture("NormalCopyBg/" + _copyInfo["image"].Value,"PointDrop");
		Viewer.Bg.MakePixelPerfect();
		//----副本头像----
		Viewer.Icon.mainTexture = sceneConfig.LoadTexture("DialogHead/" + _copyInfo["icon"].Value,"PointDrop");
		Viewer.Icon.MakePixelPerfect();
		//-----副本名-----
		Viewer.Name.text = _copyInfo["name"].Value;
		//------据点名-----
		Viewer.PointName.text = _root.getLanguageByCode(10572) + _pointName;
		if(isOpen != -1){
			Viewer.OpenTips.gameObject.SetActive(false);
		}else{
			//----------------显示未开放提示-------------------
			Viewer.Gray.ChangeGrey();
			string sql_copy = "SELECT * FROM sg_copy WHERE id = " + _copyInfo["prev_copy_id"].AsInt;
			SQLiteQuery query_copy = new SQLiteQuery(_root.ConnDBInc.DB,sql_copy);
			// With no sg_copy row for prev_copy_id, OpenTips keeps its previous text.
			if(query_copy.Step()){
				Viewer.OpenTips.text = _root.getLanguageByCode(10001) + query_copy.GetString("name");
			}
			query_copy.Release();
			//---------------enter tips----------------
			Viewer.EnterTips.SetActive(false);
		}
		
		// Odd indexes (1, 3, 5 ...) get a mirrored layout, with the icon at x = 200, the labels
		// moved left and NameBg turned 180 degrees about Y; even indexes keep the prefab layout.
		if(_index%2 == 1){
			Viewer.Icon.transform.localPosition = new Vector3(200,13,0);
			Viewer.Name.transform.localPosition = new Vector3(-60,50,0);
			Viewer.PointName.transform.localPosition = new Vector3(-65,-5,0);
			Viewer.OpenTips.transform.localPosition = new Vector3(-65,-62,0);
			Viewer.EnterTips.transform.localPosition = new Vector3(-65,-62,0);
			Viewer.NameBg.localEulerAngles = new Vector3(0,180,0);
		}
	}
	//----------------------------------------列表点击------------------------------
	public void on_click(EventData e){
		if(isOpen != -1){
			M_PointDrop modelPD = _root.MVCManagerInc.get_model("C_PointDrop") as M_PointDrop;
			if(modelPD != null)modelPD.point_click(isOpen);
		}
	}
}

public class V_PointDropItem : MonoBehaviour {
	public MVCEventTrigger BgClick;
	
	public UILabel Name;
	
	public Transform NameBg;
	
	public UILabel PointName;
	
	public UITexture Bg;
	
	public UITexture Icon;
	
	public UILabel OpenTips;
	
	public GameObject EnterTips;
	
	public GrayColor Gray;
}
