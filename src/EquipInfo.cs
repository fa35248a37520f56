/*
 * Shows one equipment slot and routes its taps. initData fills or empties the slot from a Goods
 * item, and setMarkTag with tag 2 switches the slot to viewing another squad, sending icon taps to
 * that M_ViewOtherSquad model instead of the M_Squad model.
 */
using UnityEngine;

public class EquipInfo : MonoBehaviour 
{

	public UILabel Name;
	public UISprite Icon;
	public UISprite IconBg;
	public UILabel StrengthLv;
	public UILabel ForwardLv;
	public GameObject  SuitEffect;
	public MVCEventTrigger IconBtn;
	public MVCEventTrigger AddBtn;
	public Goods goodInfo;
	public MainCore root;
	public int category;
	private int markTag;
	private int userLv;
	private M_ViewOtherSquad viewerModeler;

	private void Awake() 
	{
		IconBtn.onClick.Add(new EventDelegate(this, "on_Icon_click", new EventData(this, null)));
		AddBtn.onClick.Add(new EventDelegate(this, "on_add_click", new EventData(this, null)));
	}

	private void on_add_click(EventData e) 
	{
		// The add button acts only for an empty slot outside the other-squad mode; categories
		// above 4 also need the treasure-strength system open, and every category needs equipment
		// strengthening open.
		if (goodInfo == null && markTag != 2) 
		{
			if (4 < category && !SceneConfig.instance().checkSystemOpen(SystemType.TreasureStrength, true))
			{
				return;
			}
			if (SceneConfig.instance().checkSystemOpen(SystemType.EquipStrength, true))
			{
				(root.MVCManagerInc.get_model("C_Squad") as M_Squad).initChangeEquip(category);
				EventCenter.instance().asyn_send(this, "checkNextNode");
			}
		}
	}

	public void on_Icon_click(EventData e) 
	{
		if (markTag == 2)
		{
			viewerModeler.EquipInfo(goodInfo);
		}
		else
		{
			(root.MVCManagerInc.get_model("C_Squad") as M_Squad).EquipInfo(goodInfo);
		}
	}

	public void initData(Goods good) 
	{
		goodInfo = good;
		if (goodInfo != null)
		{
			int color = goodInfo.getColor();
			// The color index picks a prefix from ColorBgUtil that is placed before the item name.
			Name.text = ColorBgUtil.getNameColorBgIndex(color) + goodInfo.getName();

			StrengthLv.text = goodInfo.getStrengthlevel().ToString();
			Icon.gameObject.SetActive(true);
			Icon.spriteName = good.getSmallIcon();
			IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(color);
			if (0 < good.getSuit_id()) 
			{
				SuitEffect.SetActive(true);
			}
			else 
			{
				SuitEffect.SetActive(false);
			}
			// Only type 11 writes the forward level, and a level of 0 shows an empty label.
			if (goodInfo.getType() == 11) 
			{
				ForwardLv.text = (0 < goodInfo.getForwardlevel()) ? goodInfo.getForwardlevel().ToString() : string.Empty;
			}
		}
		else 
		{
			Icon.gameObject.SetActive(false);
		}
	}

	public string getId() 
	{
		if (goodInfo != null) 
		{
			return goodInfo.getBackId();
		}
		return string.Empty;
	}

	public void setMarkTag(int _markTag, int _userLv, M_ViewOtherSquad _modeler) 
	{
		viewerModeler = _modeler;
		userLv = _userLv;
		markTag = _markTag;
	}
}
