/*
 * Model for one normal-copy entry. init marks it open and hooks the click, and setInfo then fills
 * the view from JSON and may lock it. A click either requests the point list or shows the lock
 * reason.
 */
using UnityEngine;
using SimpleJSON;
public class M_NormalCopy : ModelBase {
	public V_NormalCopy Viewer;
	public C_NormalCopy Controler;
	private bool isOpen;
	private string openCond;
	private int index;
	public M_NormalCopy()
	{
		
	}
	public void init()
	{
		isOpen = true;
		Viewer.BgClick.onClick.Add(new EventDelegate(this,"on_click",new EventData(this)));
	}
	public void setInfo(JSONNode info,int _index)
	{
		index = _index;
		SceneConfig config = SceneConfig.instance ();
		Viewer.Bg.mainTexture = config.LoadTexture ("NormalCopyBg/"+info["image"],"Duplicate");
		Viewer.Bg.MakePixelPerfect ();
		Viewer.Icon.mainTexture = config.LoadTexture ("DialogHead/"+info["icon"],"Duplicate");
		Viewer.Icon.MakePixelPerfect ();
		Viewer.Name.text = info ["name"];
		Viewer.CurrentStars.text = info["stars"];
		Viewer.MaxStars.text = "/"+info ["maxStars"];
		openCond = info["openCond"];
		Viewer.OpenCondition.text = openCond;
		// Any nonzero passtime counts as passed: passtime 3 shows the tag, while 0 hides it.
		bool isPass = info["passtime"].AsInt != 0 ? true : false;
		Viewer.PassTag.SetActive (isPass);
		// A non-empty openCond locks the entry, so stars and link hide, the entry greys out and
		// clicks only show the condition.
		if(openCond != string.Empty)
		{
			isOpen = false;
			Viewer.StarObj.SetActive(false);
			Viewer.Gray.ChangeGrey ();
			Viewer.Link.gameObject.SetActive(false);
		}
		// Odd indices such as 1 and 3 get a mirrored layout, with the name background turned 180
		// degrees about Y.
		if(_index%2 == 1)
		{
			Viewer.Link.spriteName = "guanka_000a";
			Viewer.Link.MakePixelPerfect ();
			Viewer.Link.transform.localPosition = new Vector3 (220f,54f,0f);
			Viewer.PassTag.transform.localPosition = new Vector3 (-100f,0f,0f);
			Viewer.Icon.transform.localPosition = new Vector3 (200f,13f,0f);
			Viewer.Name.transform.localPosition = new Vector3 (-60f,50f,0f);
			Viewer.NameBg.localEulerAngles = new Vector3 (0f,180f,0f);
		}
	}
	public void on_click(EventData e)
	{
		if (isOpen) 
		{
			// The stored index tells C_Duplicate which entry to fetch, and a next-node check is
			// then sent asynchronously.
			_root.MVCManagerInc.send("C_Duplicate","get_point_list",index);
			EventCenter.instance().asyn_send(this,"checkNextNode",null);
		} 
		else 
		{
			SceneConfig.instance().show_systemTips(openCond);
		}
	}
} 
