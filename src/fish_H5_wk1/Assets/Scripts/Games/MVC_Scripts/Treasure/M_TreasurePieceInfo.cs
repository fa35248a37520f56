/*
 * Piece info panel. setInfo reads the piece's name, icon, color and intro from the local item
 * table and, when the piece is owned, shows the count and hides the rob button. Rob asks the
 * treasure screen for the rob list, whose reply closes this panel; the close and background
 * buttons close it too.
 */
using UnityEngine;

public class M_TreasurePieceInfo : ModelBase
{
	public V_TreasurePieceInfo Viewer;
	public C_TreasurePieceInfo Controler;
	
	//<LK
	//<LK
	
	public M_TreasurePieceInfo()
	{
	}
	
	public void init()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this, null)));
		Viewer.BgBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this, null)));
		Viewer.RobBtn.onClick.Add(new EventDelegate(this, "on_rob_click", new EventData(this, null)));
	}

	public void setInfo(SimpleJSON.JSONNode pieceInfo)
	{	
		string sql = "SELECT name,icon1,stars,color,intro FROM sg_item WHERE id = "+pieceInfo["id"].AsInt;
		SQLiteQuery qr = new SQLiteQuery(_root.ConnDBInc.DB, sql);
		if(qr.Step())
		{
			Viewer.Icon.spriteName = qr.GetString("icon1");
			int nameColor = int.Parse(qr.GetString("color"));
			Viewer.Name.text = ColorBgUtil.getNameColorBgIndex(nameColor)+qr.GetString("name");
			Viewer.IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(nameColor);
			Viewer.Intro.text = qr.GetString("intro");
			
			int numNum = pieceInfo["count"].AsInt;
			// Unowned pieces keep the rob button and hide the count.
			if(0 == numNum)
			{
				Viewer.Nums.gameObject.active = false;
			}else
			{
				Viewer.RobBtn.gameObject.active = false;
				Viewer.Nums.text = numNum.ToString();
			}
		}
		qr.Release();
	}
	
	public void on_close_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_TreasurePieceInfo");
	}
	
	public void on_rob_click(EventData e)
	{
		M_Treasure _mTreasure = _root.MVCManagerInc.get_model("C_Treasure") as M_Treasure;

		_mTreasure.getRobList();
	}
}
