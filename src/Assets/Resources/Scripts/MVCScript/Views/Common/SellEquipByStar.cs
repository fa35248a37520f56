/*
 * A star-filter sell dialog: init wires the three buttons, the btnMenu toggles choose star tiers,
 * and confirm passes their values as a bool array to the hero-sell model when markTag is 2, or
 * otherwise to the equipment-sell model, then destroys the dialog.
 */
using UnityEngine;

public class SellEquipByStar : MonoBehaviour {
	
	
	MainCore _root;
	
    public MVCEventTrigger returnBtn;
    public MVCEventTrigger allBtn;
    public MVCEventTrigger confirmBtn;
    
    public UIToggle[] btnMenu;
    
    private int markTag = 1;//卖武将还是卖装备弹框  1装备  2武将
    
	    
	public void init(MainCore _root)
	{
		this._root = _root;
        returnBtn.onClick.Add(new EventDelegate(this, "on_Return_Click",new EventData(this, null)));
        allBtn.onClick.Add(new EventDelegate(this, "on_all_Click",new EventData(this, null)));
        confirmBtn.onClick.Add(new EventDelegate(this, "on_confirm_Click",new EventData(this, null)));
    }
    
    public void setMarkTag(int _markTag)
    {
    	markTag = _markTag;
    	
    	// Hero mode shows the fourth toggle's parent, since hero confirm reads four toggles while
    	// equipment confirm reads three.
    	btnMenu[3].transform.parent.gameObject.SetActive(true);
    }
	
	//返回
	private void on_Return_Click(EventData e)
	{
		// Hero mode destroys the dialog itself; equipment mode hands closing to the equipment-sell
		// model.
		if(markTag == 2)
		{
			Destroy(gameObject);
			return;
		}
		(_root.MVCManagerInc.get_model ("C_EquipSell") as M_EquipSell).onSellEquipByStarClose();
    }
    
    //全选
    private void on_all_Click(EventData e)
    {	
    	for(int i = 0; i < btnMenu.Length; i++)
		{
			// This also selects the fourth toggle when it is hidden, which equipment confirm
			// ignores.
			btnMenu[i].value = true;
		}
    }
    
    //确认
    private void on_confirm_Click(EventData e)
    {
    	if(markTag == 2)
    	{
    		(_root.MVCManagerInc.get_model ("C_GeneralsSell") as M_GeneralsSell).onSellHeroByStarConfirm(new bool[]{btnMenu[0].value, btnMenu[1].value, btnMenu[2].value, btnMenu[3].value});
    	}
    	else
    	{
    		(_root.MVCManagerInc.get_model ("C_EquipSell") as M_EquipSell).onSellEquipByStarConfirm(new bool[]{btnMenu[0].value, btnMenu[1].value, btnMenu[2].value});
    	}
    	
		Destroy(gameObject);
    }
}
