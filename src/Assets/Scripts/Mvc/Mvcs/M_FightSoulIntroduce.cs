/*
 * Shows an introduction panel with five tabs. init wires the close button and the five tab
 * buttons, each tagged "DragonTypes0" to "DragonTypes4", then selects the first tab. Selecting a
 * tab does four things. It clears all five highlight pairs and turns on the one at its 1-based
 * index. It reads the matching sg_huntsoul row from SQLite for the name and intro. It lists that
 * row's comma-separated item ids at the bottom. It tints the name label and sprite. Bottom rows
 * are pooled in SoulLists: existing ones are refilled, new ones are cloned only when more are
 * needed, and leftovers are hidden.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
public class M_FightSoulIntroduce : ModelBase {
    public V_FightSoulIntroduce Viewer;
    public C_FightSoulIntroduce Controler;

    /// <summary>
    /// Pool of bottom rows; in this class it only grows, inside setBottomInfo.
    /// </summary>
    private List<C_Soul> SoulLists;//法术条目列表
    
    private static Dictionary<string, int> hw = new Dictionary<string, int>();
    public void init() {
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
        // DragonTypes needs at least five entries; the event name carries the index that
        // on_DragonType_click switches on.
        for (int i = 0; i < 5; i++) {
        	Viewer.DragonTypes[i].onClick.Add(new EventDelegate(this, "on_DragonType_click", new EventData(this, "DragonTypes" + i)));
        }
       SoulLists = new List<C_Soul>();
       // Must run after SoulLists is created, because setMiddleInfo reaches setBottomInfo, which
       // reads the pool.
       setDefault();
    }

    public void Destroy() {

    }
	public  void setDefault(){
		setSelectedStateFalse();
		setMiddleInfo(1);
		Viewer.DragonTypeNameShow.color = Color.white;
	}

    #region////////////////on_XXX_click
    public void on_CloseBtn_click(EventData e) {
        _root.MVCManagerInc.del_control("C_FightSoulIntroduce");
    }
    public void on_DragonType_click(EventData e) {
    	// A name outside the five cases falls through and changes nothing.
    	switch (e.Name) {
    	case "DragonTypes0":
    		setSelectedStateFalse();
    		setMiddleInfo(1);
    		Viewer.DragonTypeNameShow.color = Color.white;
    		Viewer.DragonTypeSpriteShow.color = Color.white;
    		break;
    	case "DragonTypes1":
    		setSelectedStateFalse();
    		setMiddleInfo(2);
    		Viewer.DragonTypeNameShow.color = Color.green;
    		Viewer.DragonTypeSpriteShow.color = Color.green;
    		break;
    	case "DragonTypes2":
    		setSelectedStateFalse();
    		setMiddleInfo(3);
    		Viewer.DragonTypeNameShow.color = Color.cyan;
    		Viewer.DragonTypeSpriteShow.color = Color.cyan;
    		break;
    	case "DragonTypes3":
    		setSelectedStateFalse();
    		setMiddleInfo(4);
    		// Color takes 0 to 1 floats, so byte values are divided by 255: 255f / 255 gives 1 and
    		// 227f / 255 gives about 0.89.
    		Viewer.DragonTypeNameShow.color = new Color(255f / 255, 0 , 227f / 255, 1);
    		Viewer.DragonTypeSpriteShow.color = new Color(255f / 255, 0 , 227f / 255, 1);
    		break;
    	case "DragonTypes4":
    		setSelectedStateFalse();
    		setMiddleInfo(5);
    		Viewer.DragonTypeNameShow.color = new Color(255f / 255, 0, 0, 1);
    		Viewer.DragonTypeSpriteShow.color = new Color(255f / 255, 0 , 0, 1);
    		break;
    	}
    }
    #endregion
    //给5个选中背景和灰框设置成未选中状态
    public void setSelectedStateFalse() {
    	for (int i = 0; i < 5; i++) {
    		Viewer.SelectedBgs[i].active = false;
    		Viewer.Boxs[i].active = false;
    	}
    }
    //设置中间的显示信息部分
    //index 表示是点击了哪个索引的按钮：从 1 - 5
    public void setMiddleInfo(int index) {
    	// index runs from 1 to 5 and maps to array slot index - 1; 0 or 6 throws
    	// IndexOutOfRangeException.
    	Viewer.SelectedBgs[index - 1].active = true;
    	Viewer.Boxs[index - 1].active = true;
    	string sql;
			SQLiteQuery query = null;
			sql = "SELECT * FROM sg_huntsoul where id="+index;
			query = new SQLiteQuery(_root.ConnDBInc.DB,sql);
			// Each returned row overwrites the labels and rebuilds the bottom list, so if several
			// rows match, the last one is what stays shown.
			while (query.Step()){
			JSONNode info = query.GetOneData();
			Viewer.DragonTypeNameShow.text = info["name"];
			Viewer.DragonTypeDesShow.text = info["intro"];
			string item_ids = info["item_ids"];
			setBottomInfo (item_ids);
			}
			// Releases the query once all rows are read.
			query.Release();
    }
    //设置底部显示信息
    public void setBottomInfo(string _lists) {
    	// Splits on commas, so a list of three ids gives three entries; an empty string gives one
    	// empty entry.
    	string[] _arr = _lists.Split(",".ToCharArray());
    	int i = 0;
    	int j = 0;
    	Transform viewItem;
    	Transform itemGrid = Viewer.FightSoulListGrid.transform;
    	int length,count;
    	length = _arr.Length;
    	// count is the pool size before this call; only slots below it are reused.
    	count = SoulLists.Count;
    	
    	// Scrolls back to the start before the content changes.
    	Viewer.ScrollView.ResetPosition();
    	for (i = 0; i < length; i++) {
        	C_Soul _item;
        	string item_id = _arr[i];
        	JSONNode _info = _root.BagDataInc.getItemInfoById(item_id);//从包裹数据中获取对应ID的物品信息
        	// Ids with no bag info get no row.
        	if (_info != null) {
        		if (i < count) {
	        		_item = SoulLists[i];
	        		_item.Modeler.setBgAndName(_info["name"], _info["color"].AsInt, _info["icon1"],_info["intro"],_info["stars"].AsInt,_info["abilitydata"],_info["sellexp"]);//从包裹数据中获取对应ID的物品信息
	        	} else {
	            	// Transform.parent keeps the world position, so the local position and scale
	            	// are reset after parenting so the clone sits in the grid's own space.
	            	viewItem =  UnityEngine.Object.Instantiate(Viewer.FightSoulItem) as Transform;
	            	viewItem.name = "item" + i;
	            	viewItem.parent = itemGrid;
	            	viewItem.localPosition = Vector3.zero;
	        		viewItem.localScale = Vector3.one;
	            	_item = new C_Soul();
	            	SoulLists.Add(_item);
	            	_item.Build(viewItem.gameObject, this.transform);
	            	_item.Modeler.setBgAndName(_info["name"], _info["color"].AsInt, _info["icon1"],_info["intro"],_info["stars"].AsInt,_info["abilitydata"],_info["sellexp"]);//从包裹数据中获取对应ID的物品信息
	        	}
	        	_item.setViewActive(true);
        	}
    	}
    	// i now equals length, so this hides pooled rows beyond the new list; e.g. 5 pooled rows
    	// and 3 ids hide rows 3 and 4.
    	for (j = i; j < count; j++) {
        	C_Soul _item;
            _item = SoulLists[j];
            _item.setViewActive(false);
    	}
    	// Asks the NGUI grid to lay out its children again.
    	Viewer.FightSoulListGrid.repositionNow = true;
    }
    
}
