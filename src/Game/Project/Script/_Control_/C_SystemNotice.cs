/*
 * Runs a scrolling notice bar fed by "Socket_10_3" messages. A "notice" item is either queued at
 * once or kept in ServerList and re-queued every "interval" seconds until its "count" runs out.
 * Any other item type goes to a second popup instance, which plays its own queue and destroys
 * itself when that queue is empty. NoticeArr is ordered by "queue", and showNotice tweens one
 * message at a time, with flyFinished chaining to the next. A once-a-second checkAddQueue also
 * drops in a random local tip after 30 idle seconds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class M_SystemNotice : ModelBase
{
	public V_SystemNotice Viewer;
	public C_SystemNotice Controler;
	List< JSONNode > NoticeArr;
	List<string> fixedTips;
	/// <summary>
	/// 单位秒
	/// </summary>
	int fixedcount = 0;
	List< JSONNode> ServerList;

	bool PostTag = false;
	M_SystemNotice PostModel = null;

	DateTime time;

	public void init()
	{
		fixedcount = 0;
		PostTag = false;
		NoticeArr = new List<JSONNode>();
		fixedTips = new List<string>();
		ServerList = new List< JSONNode>();
		loadData();

		EventCenter.instance().asyn_add(this,"Socket_10_3" );

		// Guards against a repeated init starting a second one-second timer.
		if(!IsInvoking("checkAddQueue"))
		{
			InvokeRepeating("checkAddQueue",0,1);
		}
	}
	public void Socket_10_3(EventData  e)
	{
		JSONArray arr = (e.Data as JSONNode)["content"] as JSONArray;
		int count = arr.Count;
		for(int i=0;i<count;i++)
		{
			if (arr[i]["type"].Value == "notice") {
				// A count of 0 or 1 plays once now; higher counts start with timecount 0 and are
				// first shown when checkAddQueue reaches the interval.
				if(arr[i]["count"].AsInt<=1)
				{
					systemNoticeAdd(arr[i]);
				}
				else
				{
					arr[i]["timecount"].AsInt = 0;
					ServerList.Add(arr[i]);
				}
			}
			else 
			{
				showPost(arr[i]);
			}
				
		}
	  }
	  
	/// <summary>
	/// 弹出窗口,公告
	/// </summary>
	public void initPost()
	{
		NoticeArr = new List<JSONNode> ();
		PostTag = true;
	}
	void showPost(JSONNode _info)
	{
		// The first non-notice item builds the popup copy; later ones join that copy's queue.
		if(PostModel== null)
		{

			GameObject go = Instantiate(Controler.ViewerGameObj) as GameObject;
			Transform tra = go.transform;
			tra.parent = _root.NGUIRoot;
			// With an activeHeight of 640 this gives 320 - 250 = 70.
			float height = _root.NGUIRoot.GetComponent<UIRoot>().activeHeight * 0.5f - 250;
			tra.localPosition = new Vector3( 0 , height , 0);
			tra.localScale = Vector3.one;

			Transform bgdown = tra.FindChild("bgdown");
			UISprite bgDownSprite = bgdown.GetComponent<UISprite>();
			bgDownSprite.height = 40;
			bgDownSprite.width = 680;
			

			Transform pane = tra.FindChild("Panel");
			UIPanel panel = pane.GetComponent<UIPanel>();
			Vector4 viw = panel.baseClipRegion;
			viw.z=640;
			panel.baseClipRegion = viw;

			

			// The copy is never given init, so it has no timer, tips or socket handler, and
			// initPost makes it destroy itself once its queue empties.
			PostModel = go.AddComponent<M_SystemNotice>();
			PostModel.Viewer = tra.GetComponent<V_SystemNotice>();
			PostModel.initPost();
			PostModel.systemNoticeAdd(_info);


		}else
		{
			PostModel.systemNoticeAdd(_info);
		}
	}

	public void systemNoticeAdd(JSONNode node)
	{
		int t = NoticeArr.Count;

		// Inserts before the first entry with a lower queue: [5,3] plus 4 gives [5,4,3], while
		// another 3 is appended after the existing 3.
		for(int i = 0;i<t;i++)
		{
			if(node["queue"].AsInt > NoticeArr[i]["queue"].AsInt)
			{
				NoticeArr.Insert(i,node);
				break;
			}
		}

		if(t == NoticeArr.Count)
		{
			NoticeArr.Add (node);
		}

		showNotice ();
	}
	bool isCanFly = true;
	void showNotice()
	{
		
		// While a tween runs, additions only wait in NoticeArr until flyFinished.
		if(isCanFly )
		{
		
			if(NoticeArr.Count > 0)
			{
				
				isCanFly = false;
				Viewer.FlyNoticeText.transform.localPosition = new Vector3(320,-18,0);
				Viewer.FlyNoticeText.text  = NoticeArr[0]["msg"].Value;
				NoticeArr.RemoveAt(0);
				// Starting at x 320 with a width of 200, the target is -520, so 840 / 91 ≈ 9.2 s,
				// a constant 91 units per second.
				int moveDestiny = 0-320 - Viewer.FlyNoticeText.width ;
				float times = Mathf.Abs(moveDestiny - 320)/91;
				HOTween.To(Viewer.FlyNoticeText.transform,times,new TweenParms().Prop("localPosition",new Vector3(moveDestiny,-18,0)).Ease(EaseType.Linear).OnComplete(flyFinished) );
			}else
			{
				if(PostTag)
				{
					GameObject.Destroy(gameObject);
				}
			}

		}
		
	}

	public void flyFinished()
	{
		isCanFly = true;
		showNotice ();
	}

	void checkAddQueue()
	{
		int length = ServerList.Count;
		// Walks backwards so RemoveAt does not skip the next entry.
		for( int i = length-1;i>=0;i--)
		{
			ServerList[i]["timecount"].AsInt++;
			if(ServerList[i]["timecount"].AsInt >= ServerList[i]["interval"].AsInt)
			{
				systemNoticeAdd(ServerList[i]);
				
				// An entry arriving with count 3 is shown after each interval: count goes to 2,
				// then 1, then it is removed, for three showings.
				if(ServerList[i]["count"].AsInt <= 1)
				{
					ServerList.RemoveAt(i);
				}
				else
				{
					ServerList[i]["timecount"].AsInt = 0;
					ServerList[i]["count"].AsInt--;
				}
				
			}
		}

		fixedcount ++;
		// Ticks once per second, and is reset only when a tip is injected.
		if(fixedcount >= 30 && NoticeArr.Count<1)
		{
			fixedcount = 0;
			JSONNode noder = new JSONClass();
			int index = UnityEngine.Random.Range(0,fixedTips.Count);
			noder["msg"] = fixedTips[index];
			// Queue 0 lets server notices with a higher queue play first.
			noder["queue"] = "0";
			systemNoticeAdd(noder);
		}
	}
	void loadData()
	{
		string sqlite = "SELECT tips FROM sg_gametips";		
		SQLiteQuery qr = new SQLiteQuery(_root.ConnDBInc.DB,sqlite);
		while(qr.Step())
		{
			fixedTips.Add(qr.GetString("tips"));
		}
		qr.Release();
	}
	
	void Update()
	{
		time = DateTime.UtcNow;
		// Fields are not zero-padded, so 09:05:03 UTC shows as "GMT 9:5:3".
		Viewer.TimeText.text = string.Format("GMT {0}:{1}:{2}",time.Hour,time.Minute,time.Second);
	}

}
