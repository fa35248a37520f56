/*
 * Model for one large treasure plate. setInfo shows the treasure's name and picture, then lays its
 * pieces out in a circle of piece icons, each with a flash mark. isEnougth checks those icons
 * before a combine. showCombineEffect animates copies of them into the center and, after 0.9
 * seconds, hands control back to the treasure screen's showTreasureInfo.
 */
using UnityEngine;
using System.Collections;

public class M_TreasurePlate : ModelBase
{
	public V_TreasurePlate Viewer;
	public C_TreasurePlate Controler;
	
	//<LK
	private int index;
	/// <summary>
	/// Piece icons in query order; their Num values drive isEnougth.
	/// </summary>
	private System.Collections.Generic.List<C_TreasureIcon> controlList;
	/// <summary>
	/// Starts with the view's own FlashMC, which setPieceInfo reuses as the first flash mark.
	/// </summary>
	private System.Collections.Generic.List<Transform> flashMcList;
	
	private string id;
	
	private System.Collections.Generic.List<GameObject> tempEffectObjs; //临时动画控件
	//<LK
	
	public M_TreasurePlate()
	{
	}
	
	public void init()
	{
		controlList = new System.Collections.Generic.List<C_TreasureIcon>();
		flashMcList = new System.Collections.Generic.List<Transform>();
		
		flashMcList.Add(Viewer.FlashMC);
		
		Viewer.IconBtn.onClick.Add(new EventDelegate(this,"on_IconBtn_click", new EventData(this, null)));
	}
	
	public void Destroy()
	{
		for(int i = 0;i < controlList.Count;i++)
		{
			C_TreasureIcon item = controlList[i];
			item.Destroy();
		}
		
		controlList.Clear();
	}
	
	private void on_IconBtn_click(EventData e)
	{
		// Loads a sample item for the plate's treasure id to fill the info panel.
		Goods item = _root.BagDataInc.LoadSampleById(id);
		//打开说明界面
		C_TreasureInfo control = new C_TreasureInfo();
		_root.MVCManagerInc.add_control("C_TreasureInfo",control);
	
		control.Modeler.SetInfo(item,5);
	}
	
	//==================================
	
	//通过父心点击过来传回下层图标
	public void setInfo(SimpleJSON.JSONNode info,int mIndex)
	{
		index = mIndex;
		
		id = info["id"].Value;

		int mStar = info["stars"].AsInt;
		int mColor = info["color"].AsInt;
		
		Viewer.Name.text = ColorBgUtil.getNameColorBgIndex(mColor)+(string)info["name"];
		
		string iconPath = info["icon2"];
		// Textures go into the TreasurePlate group, which the treasure screen releases in its
		// Destroy.
		Viewer.Icon.mainTexture = (Texture)SceneConfig.instance().LoadTexture("Treasure/"+iconPath,"TreasurePlate");
		Viewer.Icon.MakePixelPerfect();
		
		setPieceInfo(info["id"].AsInt);
	}
	
	public void showCombineEffect()
	{
		if(null == tempEffectObjs)
		{
			tempEffectObjs = new System.Collections.Generic.List<GameObject>();
		}
		
		int ctrlLen = controlList.Count;
		Transform iconCmp;
		Transform mTrans = Viewer.transform;
		for(int i = 0;i < ctrlLen;i++)
		{
			Transform cmp = controlList[i].ViewerGameObj.transform;
			//创建一个相同的icon并相应位置 设置下层位移变化
			iconCmp = Object.Instantiate(cmp) as Transform; 
			iconCmp.parent = mTrans;
			iconCmp.localPosition = cmp.localPosition;
			iconCmp.localScale = Vector3.one;
			//设置
			V_TreasureIcon mControl = iconCmp.GetComponent<V_TreasureIcon>();
			
			mControl.BgBoard.SetActive(false);
			mControl.Num.gameObject.SetActive(false);
			mControl.NumBg.gameObject.SetActive(false);
			// Each copy moves to the plate center in 0.8 seconds; the cleanup waits 0.9 so the
			// tween has ended.
			TweenPosition.Begin(iconCmp.gameObject,0.8f,Vector3.zero);
			
			tempEffectObjs.Add(iconCmp.gameObject);
		}
		
		StartCoroutine(delectEffect());
	}
	
	public IEnumerator delectEffect()
	{
		yield return new WaitForSeconds(0.9f);

		int len = tempEffectObjs.Count;
		for(int i = 0;i < len; i++)
		{
			Object.Destroy(tempEffectObjs[i]);
			tempEffectObjs[i] = null;
		}
		
		tempEffectObjs.Clear();
		
		// The callback is skipped if the treasure screen closed during the wait.
		if(_root.MVCManagerInc.get_model("C_Treasure")!=null)
		{
			(_root.MVCManagerInc.get_model("C_Treasure") as M_Treasure).showTreasureInfo();
		}
		
	}
	
	//设置宝物碎片信息
	private void setPieceInfo(int itemid)
	{
		//先获取一共有几个
		string sql;
		SQLiteQuery qr;
		string strCombine = "";
		string[] combineStr;
		int combineLen = 1;
		sql = "SELECT combine_ids FROM sg_treasure WHERE id = "+itemid;
		qr = new SQLiteQuery(_root.ConnDBInc.DB, sql);

		if (qr.Step())
		{
			strCombine = qr.GetString("combine_ids");
			combineStr = strCombine.Split(',');
			combineLen = combineStr.Length;
			for(int n = 0; n < combineLen; n++)
			{
				int pieceId;
				// Each entry is trimmed and reparsed; entries that are not numbers become 0 before
				// being joined back into the IN list.
				int.TryParse(combineStr[n].Trim(), out pieceId);
				combineStr[n] = pieceId.ToString();
			}
			strCombine = string.Join(",", combineStr);
		}
		qr.Release();
		
		sql = "SELECT id,icon1,stars,color FROM sg_item WHERE id IN ("+strCombine+") ORDER BY id";
		qr = new SQLiteQuery(_root.ConnDBInc.DB, sql);
		
		int pieceIndex = 0;//0 1 2 3 碎片索引
		int ctrlLen = controlList.Count;
		int flashLen = flashMcList.Count;

		//实例化
		Transform iconCmp;
		Transform piececmp;
		Transform mTrans = Viewer.transform;
		C_TreasureIcon piececontrol;
		
		// Integer division, so with 7 pieces the step is 51 degrees rather than an exact seventh
		// of a turn.
		int spaceAngel = 360/combineLen;//间隔度数
		while(qr.Step())
		{
			// Degrees to radians; pieces run clockwise from the top. With 4 pieces and a 90 degree
			// step, piece 0 is at 450 degrees (top, 0,210), piece 1 at 360 (right) and piece 2 at
			// 270 (bottom).
			float angel = 3.1415926f/180*((combineLen - pieceIndex)*spaceAngel+90);
			float cosnum = Mathf.Cos(angel);
			float sinnum = Mathf.Sin(angel);
			
			if(pieceIndex < ctrlLen)
			{
				piececontrol = controlList[pieceIndex];
				piececontrol.Viewer.transform.localPosition = new Vector3(210*cosnum,210*sinnum,0);	
			}else
			{
				iconCmp = Object.Instantiate(Viewer.IconMC) as Transform;
				iconCmp.parent = mTrans;
				iconCmp.localPosition = new Vector3(210*cosnum,210*sinnum,0);
				iconCmp.localScale = Vector3.one;
				
				piececontrol = new C_TreasureIcon();
				piececontrol.Build(iconCmp.gameObject,transform);
				controlList.Add(piececontrol);
			}
			
			piececontrol.Modeler.setInfo(qr.GetOneData(),pieceIndex,2);
			
			//图片
			if(pieceIndex < flashLen)
			{
				// Flash marks use the same angle at radius 130, inside the icons at radius 210.
				flashMcList[pieceIndex].localPosition = new Vector3(130*cosnum,130*sinnum,0);
			}else
			{
				piececmp = Object.Instantiate(Viewer.FlashMC) as Transform;
				piececmp.parent = mTrans;
				piececmp.localPosition = new Vector3(130*cosnum,130*sinnum,0);
				piececmp.localScale = Vector3.one;
				
				flashMcList.Add(piececmp);
			}
			
			flashMcList[pieceIndex].localEulerAngles = new Vector3(0,0,60+(combineLen - pieceIndex)*spaceAngel);
			
			pieceIndex++;
		}
		qr.Release();
		// Icons and flash marks left over from a plate that had more pieces are destroyed from the
		// end.
		ctrlLen = ctrlLen-1;
		for(;ctrlLen >= pieceIndex;ctrlLen--)
		{
			piececontrol = controlList[ctrlLen];
			piececontrol.Destroy();
			controlList.RemoveAt(ctrlLen);
		}
		
		flashLen = flashLen-1;
		for(;flashLen >= pieceIndex;flashLen--)
		{
			Object.Destroy(flashMcList[flashLen].gameObject);
			flashMcList.RemoveAt(flashLen);
		}
	}
	
	//判断是否满足合成条件 所有宝物碎片数量都大于0 才能进行合成
	public bool isEnougth()
	{
		// Returns false at the first icon with no pieces; with no icons at all it returns true,
		// since both counts are zero.
		int enougthNum = 0;
		foreach(C_TreasureIcon control in controlList)
		{
			if(control.Modeler.Num > 0)
			{
				enougthNum ++;
			}else
			{
				return false;
			}
		}
		
		return (enougthNum == controlList.Count );
	}
}
