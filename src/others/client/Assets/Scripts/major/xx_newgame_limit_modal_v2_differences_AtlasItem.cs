/*
 * Renders one collectible cell and opens its detail screen. setInfo picks the icon atlas by item
 * type. It shows the tag for heroes with a positive heromark and the suit effect for equipment
 * with a positive suit_id. It colours the name and background from the colour index and greys the
 * cell out when the item is not owned. A click opens a hero, equipment or treasure detail control
 * for the stored id. init must run first, because it registers the click handler and caches _root.
 */
using UnityEngine;
using System;

public class AtlasItem : MonoBehaviour  
{
	public UISprite Icon;
	public UIAtlas[] IconAtlas;
	public UISprite IconBg;
	public UISprite Tag;
	public UILabel Name;
	public GameObject SuitEffect;
	public MVCEventTrigger IconBtn;

	private MainCore _root;

	private string type;
	private string id;
	public void init()
	{
		IconBtn.onClick.Add(new EventDelegate( this, "on_click" ,new EventData( this, null)  ));
		_root = SceneConfig.instance()._root;
	}

	/// <summary>
	/// The colour text goes through Convert.ToInt32, so non-numeric text throws; null gives index
	/// 0. Any other type keeps the prefab's atlas, and Tag and SuitEffect are only switched on
	/// here, never off.
	/// </summary>
	public void setInfo(ItemInfo itemInfo)
	{
		type = itemInfo.type;
		id = itemInfo.id;
		string stars = itemInfo.stars;
		int colorIndex = Convert.ToInt32(itemInfo.color);

		switch (type)
		{
		case "hero":
			Icon.atlas = IconAtlas[0];
		    if (itemInfo.heromark > 0) {
                Tag.spriteName = ColorBgUtil.getTagColorBgIndex(colorIndex);
		        Tag.gameObject.SetActive(true);
		    }
		    break;
		case "equip":
			Icon.atlas = IconAtlas[1];
			if (itemInfo.suit_id > 0)
			{
				SuitEffect.SetActive(true);
			}
			break;
		case "treasure":
			Icon.atlas = IconAtlas[2];
			break;
		}	
		Icon.spriteName = itemInfo.headPic;

		Name.text = ColorBgUtil.getNameColorBgIndex(colorIndex) + itemInfo.name;
        IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(colorIndex);
		// changeGray runs after the colouring, so it overwrites the coloured name and the
		// background sprite.
		if (!itemInfo.isHas)
		{
			changeGray(itemInfo.name);
		}
	}


	private void on_click()
	{
		switch(type)
		{
		case "hero":
		    C_HeroInfo _cHeroInfo = new C_HeroInfo();
            _root.MVCManagerInc.add_control("C_HeroInfo", _cHeroInfo);
		    Hero h = _root.heroService.LoadSampleById(id);
		    _cHeroInfo.Modeler.SetInfo(h, 3);		
		    break;
		case "equip":
			Goods g = _root.BagDataInc.LoadSampleById(id);
			// Items with a suit id get the suit detail control; both branches register under the
			// same "C_EquipInfo" key.
			if (0 < g.getSuit_id())
			{
				//套装
				C_SuitEquipInfo c_SuitEquipInfo = new C_SuitEquipInfo();
				_root.MVCManagerInc.add_control("C_EquipInfo",c_SuitEquipInfo);
				c_SuitEquipInfo.Modeler.SetInfo(g,6);
			}
			else 
			{
				//普通
				C_EquipInfo c_EquipInfo = new C_EquipInfo();
				_root.MVCManagerInc.add_control("C_EquipInfo",c_EquipInfo);
				c_EquipInfo.Modeler.SetInfo(g,6);
			}
			break;
		case "treasure":
			Goods tg = _root.BagDataInc.LoadSampleById(id);
			C_TreasureInfo c_TreasureInfo = new C_TreasureInfo();
			_root.MVCManagerInc.add_control("C_TreasureInfo",c_TreasureInfo);
			c_TreasureInfo.Modeler.SetInfo(tg,5);
			break;
		} 
	}

	private void changeGray(string name)
	{
		Icon.color = Color.blue;
		IconBg.spriteName = "props_2";

		Name.text = name;
		Tag.color = Color.blue;
	}
}
