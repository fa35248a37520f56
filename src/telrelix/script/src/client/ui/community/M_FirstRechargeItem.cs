/*
 * Shows one reward item and opens its detail panel on click. setInfo slides the item to
 * x=110*index and picks a name, count, icon and border from the id. Id "1" and id "0" are fixed
 * currency entries. Any other id is looked up in bag item data, and its type sets itemType: 2 for
 * type 7, 4 for type 11, 3 for type 1, and 1 for the rest. icon_on_click uses itemType to choose
 * the panel. When itemType is 0 (ids "1" or "0", or a failed lookup on a fresh item), clicking
 * does nothing.
 */
using UnityEngine;
using SimpleJSON;
public class M_FirstRechargeItem : ModelBase
{
	public V_FirstRechargeItem Viewer;
	public C_FirstRechargeItem Controler;
	private bool isCanClick ;
	private string _id;
	private int itemType;
	private int _stars;
	private string _name;
	private string _count;
	private string _icon ;
	private string _intro;
	private string _iconBorder;
	private int _color;
	public void init()
	{
		Viewer.IconBtn.onClick.Add(new EventDelegate(this,"icon_on_click", new EventData(this,null)));
	}
	public void setInfo(int index,string type,string id,string count)
	{
		// For example index 3 moves the item to x=330.
		TweenPosition.Begin(Viewer.gameObject,0.15f,new Vector3(110*index,0,0));
		_id = id;
		_count = count;
		if(_id =="1")
		{
			_name = _root.getLanguageByCode(10355);
			// The large gold entry shows no count, even when one is passed in.
			_count = string.Empty;
			_iconBorder = ColorBgUtil.BgColorPic_Resource;
			_icon = "jinbi_da";
			_intro = string.Empty;
			_stars = 5;
		}
		else if(_id =="0")
		{
			_name =  _root.getLanguageByCode(10014);
			_count = count;
			_iconBorder = ColorBgUtil.BgColorPic_Resource;
			_icon =  "yinbi_da";
			_intro = string.Empty;
			_stars = 3;
		}
		else 
		{
			JSONNode jsonItemInfo = _root.BagDataInc.getItemInfoById(_id);
			// When the lookup returns null, the name, icon and type keep whatever values this
			// instance already held.
			if(jsonItemInfo != null)
			{
				_stars = jsonItemInfo["stars"].AsInt;
				_icon = jsonItemInfo["icon1"].Value;
				_color = jsonItemInfo["color"].AsInt;
				_name=ColorBgUtil.getNameColorBgIndex(_color) + jsonItemInfo["name"].Value;
				_iconBorder = ColorBgUtil.getBgColor1ByIndex(_color);
				_intro = jsonItemInfo["intro"].Value;
				
				int mtype =  jsonItemInfo["type"].AsInt;
				//武将
				if(mtype ==7)
				{
					itemType =2;
                    // For heroes the id is swapped for combine_id, and the click handler loads the
                    // hero by that id.
                    _id = jsonItemInfo["combine_id"].Value;
					// Atlas[0] is used for heroes and Atlas[1] for equipment. Other types keep the
					// icon's current atlas.
					Viewer.Icon.atlas = Viewer.Atlas[0];

				}
				else if(mtype ==11)//宝物
				{
					itemType =4;
				}
				else if(mtype ==1)
				{
					itemType =3;
					Viewer.Icon.atlas = Viewer.Atlas[1];
				}
				else
				{
					itemType = 1;
				}
			}


		}
		Viewer.Name.text = _name;
		Viewer.Count.text = _count;
		Viewer.Icon.spriteName = _icon;
		Viewer.IconBorder.spriteName = _iconBorder;
	}
	private void icon_on_click()
	{


		if(itemType == 1)//非装备
		{

			JSONNode propData =new JSONClass();
			propData["id"] = _id;
			propData["name"] = _name;
			propData["intro"] = _intro;
			propData["icon1"] = _icon;
			propData["stars"] = _stars.ToString();
			
			C_PropItemTips control = new C_PropItemTips();
			_root.MVCManagerInc.add_control("C_PropItemTips", control);	
			control.Modeler.setInfo(propData);
			
		}
		else if(itemType == 2)//武将
		{
			C_HeroInfo control = new C_HeroInfo();
			_root.MVCManagerInc.add_control("C_HeroInfo", control);
			Hero goods = _root.heroService.LoadSampleById(_id);
			control.Modeler.SetInfo(goods, 3);
		}
		else if(itemType ==3)
		{
			Goods goods = _root.BagDataInc.LoadSampleById(_id);
			// Equipment with a suit id above 0 opens the suit panel. Both panels are registered
			// under "C_EquipInfo".
			if(0 < goods.getSuit_id())
			{
				C_SuitEquipInfo equip_control = new C_SuitEquipInfo();
				_root.MVCManagerInc.add_control("C_EquipInfo", equip_control);	
				equip_control.Modeler.SetInfo(goods, 6);
			}
			else
			{
				C_EquipInfo equip_control = new C_EquipInfo();
				_root.MVCManagerInc.add_control("C_EquipInfo", equip_control);	
				equip_control.Modeler.SetInfo(goods, 6);
			}
		}
		else if(itemType == 4)
		{
			Goods goods = _root.BagDataInc.LoadSampleById(_id);
			C_TreasureInfo Treas_control = new C_TreasureInfo();
			_root.MVCManagerInc.add_control("C_TreasureInfo", Treas_control);	
			Treas_control.Modeler.SetInfo(goods, 5);
		}
	}
}
