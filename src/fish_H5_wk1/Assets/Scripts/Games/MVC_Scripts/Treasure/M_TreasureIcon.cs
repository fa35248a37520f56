/*
 * Model for one treasure icon in two roles. Type 1 sits in the lower strip and asks the treasure
 * screen to center its plate. Type 2 is a piece around a plate that shows the owned count and
 * opens the piece info panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class M_TreasureIcon : ModelBase
{
	public V_TreasureIcon Viewer;
	public C_TreasureIcon Controler;
	
	//<LK
	private int index;//index
	/// <summary>
	/// Owned count for type 2 icons, read by the plate's combine check; type 1 icons keep 0.
	/// </summary>
	public int Num;
	private int iconType;//1 图标列表 2 宝物碎片图标
	private SimpleJSON.JSONNode pieceItemInfo;//宝物碎片信息
	//<LK
	
	public M_TreasureIcon()
	{
	}
	
	public void init()
	{
		Viewer.IconBtn.onClick.Add(new EventDelegate(this,"on_click", new EventData(this, null)));
	}

	//设置图标信息
	public void setInfo(SimpleJSON.JSONNode info,int mIndex,int mType)
	{
		index = mIndex;
		
		//初始化为0
		Num = 0;
		
		iconType = mType;
		
		int mColor = info["color"].AsInt;
		
		Viewer.Icon.spriteName = info["icon1"];
		Viewer.IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(mColor);
		
		if(mType == 2)
		{
			// Holds only id, stars and count, which is what the piece info panel and rob request
			// read.
			pieceItemInfo = new SimpleJSON.JSONClass();
		
			pieceItemInfo["id"] = info["id"];
			pieceItemInfo["stars"] = info["stars"];
			
			int itemId = info["id"].AsInt;
			
			List<Goods> _goods = _root.BagDataInc.getGoodsByItemId(itemId);
			// With no bag entry the icon is tinted blue and reports a count of 0.
			if(_goods.Count == 0)
			{
				Viewer.Num.text = "0";
				pieceItemInfo["count"] = "0";
				
				Viewer.NumBg.color = Color.blue;
				//添加变灰效果
				Viewer.Icon.color =  Color.blue;
				Viewer.IconBg.color = Color.blue;
				
				Num = 0;
			}else
			{
				Viewer.Num.text = _goods[0].getCount().ToString();
				
				pieceItemInfo["count"] = _goods[0].getCount().ToString();
				
				Viewer.NumBg.color = Color.white;
				Viewer.Icon.color = Color.white;
				Viewer.IconBg.color = Color.white;
				
				Num = _goods[0].getCount();
			}
		}
	}
	
	public void on_click(EventData e)
	{
		if(iconType == 1)
		{
			//通知C层中心对其
			_root.MVCManagerInc.send("C_Treasure","topIconClick",index);
		}else if(iconType == 2)
		{
			//弹出宝物碎片信息
			_root.MVCManagerInc.send("C_Treasure","pieceIconClick",pieceItemInfo);
		}
	}
}
