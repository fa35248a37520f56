/*
 * Runs tutorial steps from a queue of JSON nodes. checkNextNode counts down the front node's
 * nextNodeShow and keeps the view hidden until the count runs out; it then shows the node through
 * setInfo, and an empty queue closes the guide. setInfo places the hole before the speech bubble.
 * Background clicks advance, and skip asks for confirmation before closing.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

public class M_Guide : ModelBase {
	public V_Guide Viewer;
	public C_Guide Controler;
	private List<JSONNode> nodeList;
	private int halfmanualHeight;
	
	public void init()
	{
		nodeList = new List<JSONNode>();
		// Half the UI root's design height, using integer division; it converts top- and
		// bottom-anchored y offsets into centre-based ones.
		halfmanualHeight = _root.NGUIRoot.GetComponent<UIRoot>().activeHeight/2;
		Viewer.BgBtn.onClick.Add(new EventDelegate(this, "on_BgBtn_Click", new EventData(this, null)));
		Viewer.SkipBtn.onClick.Add(new EventDelegate(this, "on_SkipBtn_Click", new EventData(this, null)));
		Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_ConfirmBtn_Click", new EventData(this, null)));
		Viewer.CancelBtn.onClick.Add(new EventDelegate(this, "on_CancelBtn_Click", new EventData(this, null)));
		EventCenter.instance().asyn_add(this, "checkNextNode");
	}
	
	public void Destroy()
	{
		this.nodeList = null;
		EventCenter.instance().remove(this, "checkNextNode");
	}
	
	public void on_BgBtn_Click(EventData e)
	{
		checkNextNode();
	}
	
	public void on_SkipBtn_Click(EventData e)
	{
		Viewer.SkipObj.SetActive(true);
	}
	
	public void on_ConfirmBtn_Click(EventData e)
	{
		SceneConfig.instance().closeGuide();
	}
	
	public void on_CancelBtn_Click(EventData e)
	{
		Viewer.SkipObj.SetActive(false);
	}
	
	public void setNodeList(JSONNode node)
	{
		nodeList.Add(node);
	}
	
	public void setInfo(JSONNode info)
	{
		string msg = (string)info["msg"];
		// bgclick and skip count as true only when exactly 1.
		bool bgClick = info["bgclick"].AsInt == 1 ? true : false;
		int showBg = info["showbg"].AsInt;
		int centerpointX = info["centerpointX"].AsInt;
		int centerpointY = info["centerpointY"].AsInt;
		int holeWidth = info["holewidth"].AsInt;
		int holeHeight = info["holeheight"].AsInt;
		bool skip = info["skip"].AsInt == 1 ? true : false;
		
		Viewer.SkipBtn.gameObject.SetActive(false);
		Viewer.Dialog.text = msg;
		Viewer.BgBtn.gameObject.SetActive(bgClick);
		float bgAlpha;
		if(showBg == 0) // not show bg and hole
		{
			// With no hole, a clickable background gets alpha 0 and a non-clickable one gets
			// 1/255; with a hole, the alpha is 1/255.
			if(bgClick)
				bgAlpha = 0f;
			else
				bgAlpha = 1f / 255;
			Viewer.Guide.localPosition = Vector3.zero;
			Viewer.Guide.gameObject.SetActive(false);
		}
		else
		{
			bgAlpha = 1f / 255;
			string holeDir = (string)info["holedir"];
			Viewer.Guide.gameObject.SetActive(true);
			setHole(holeDir, centerpointX, centerpointY, holeWidth, holeHeight);
		}
		
		if(msg == string.Empty)
		{
			Viewer.DialogBg.gameObject.SetActive(false);
		}
		else
		{
			Viewer.DialogBg.gameObject.SetActive(true);
			string npcDir = (string)info["npcdir"];
			setTalkPos(npcDir);
			// The bubble is the label height plus 70, at least 150: a label 60 high gives 130,
			// which is raised to 150.
			float tmpHeight = Viewer.Dialog.height + 70;
			tmpHeight = Mathf.Max(tmpHeight, 150);
			Viewer.DialogBg.height = (int)tmpHeight;
		}
		Viewer.UpBg.alpha = bgAlpha;
		Viewer.DownBg.alpha = bgAlpha;
		Viewer.LeftBg.alpha = bgAlpha;
		Viewer.RightBg.alpha = bgAlpha;
		
	}
	
	private void setHole(string dir, int center_x, int center_y, int width, int height)
	{
		Viewer.LeftBg.height = Viewer.RightBg.height = height;

		if(dir == "center")
		{
		
		}
		else if(dir == "top")
		{
			// With active height 640, half is 320: top y 100 becomes 220 and bottom y 100 becomes
			// -220; center keeps y.
			center_y = halfmanualHeight-center_y;
		}
		else if(dir == "bottom")
		{
			center_y -= halfmanualHeight;
		}
		Viewer.Guide.localPosition = new Vector3((float)center_x, (float)center_y, 0f);
		// The strips frame the hole: for centre (0, 220), width 200 and height 100, up sits at y
		// 270, down at 170, left at x -100 and right at x 100.
		Viewer.UpBg.transform.localPosition = new Vector3(0f, (float)(center_y + height / 2), 0f);
		Viewer.DownBg.transform.localPosition = new Vector3(0f, (float)(center_y - height / 2), 0f);
		Viewer.LeftBg.transform.localPosition = new Vector3((float)(center_x - width / 2), (float)center_y, 0f);
		Viewer.RightBg.transform.localPosition = new Vector3((float)(center_x + width / 2), (float)center_y, 0f);
		
	}
	
	private void setTalkPos(string dir)  // dir: topRight, topLeft, bottomRight, bottomLeft 引导npc的位置
	{
		// Starts from the hole's position, so setHole must run first. Bottom directions flip the
		// bubble about X and left ones about Y, and the text moves 20 units toward the top; an
		// unknown direction leaves the bubble unrotated on the hole.
		Vector3 talkPos = Viewer.Guide.localPosition;  
		int dirY = 0;
		int rotAngleX = 0;
		int rotAngleY = 0;
		switch(dir)
		{
		case "bottomRight":
			talkPos.x += 120f;
			talkPos.y -= 140f;
			rotAngleX = 180;
			rotAngleY = 0;
			dirY = -20;
			break;
		case "bottomLeft":
			talkPos.x -= 120f;
			talkPos.y -= 140f;
			rotAngleX = 180;
			rotAngleY = 180;
			dirY = -20;
			break;
		case "topLeft":
			talkPos.x -= 120f;
			talkPos.y += 140f;
			rotAngleX = 0;
			rotAngleY = 180;
			dirY = 20;
			break;
		case "topRight":
			talkPos.x += 120f;
			talkPos.y += 140f;
			rotAngleX = 0;
			rotAngleY = 0;
			dirY = 20;
			break;
		}
		Viewer.DialogBg.transform.localEulerAngles = new Vector3(rotAngleX, rotAngleY, 0);
		Viewer.DialogBg.transform.localPosition = talkPos;

		talkPos.y += dirY;
		Viewer.Dialog.transform.localPosition = talkPos;
		
	}
	
	/// <summary>
	/// Handler for the checkNextNode event subscribed in init.
	/// </summary>
	public void checkNextNode(EventData e)
	{
		checkNextNode();
	}
	
	public void checkNextNode()
	{
		if(nodeList.Count > 0)
		{
			JSONNode node = nodeList[0] as JSONNode;
			// With nextNodeShow 3, the first two calls store 2 and then 1 and hide the view, and
			// the third call shows the node; 0, 1 or a missing value shows it at once.
			int showNo = node["nextNodeShow"].AsInt - 1;
			if(showNo <= 0)
			{
				Viewer.gameObject.SetActive(true);
				setInfo(node);
				nodeList.RemoveAt(0);
			}
			else
			{
				node["nextNodeShow"].AsInt = showNo;
				Viewer.gameObject.SetActive(false);
			}
		}
		else
		{
			SceneConfig.instance().closeGuide();
		}
	}
}
