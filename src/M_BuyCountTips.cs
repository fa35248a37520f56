/*
 * Confirmation popup for buying extra dungeon attempts. The caller fills in the labels and the buy
 * type through setInfo, and for type 2 supplies an id through setData. Confirm sends the matching
 * buy call to the duplicate model and closes the popup; close and cancel only close it.
 */
using UnityEngine;
using SimpleJSON;

public class M_BuyCountTips:ModelBase
{
	public V_BuyCountTips Viewer;
	public C_BuyCountTips Controler;
	
	private int mark; //购买类型，1精英副本，2活动副本
	private string data;//记录活动副本id
	
	public void init()
	{
		// Close and Cancel use the same handler, so both simply remove the control.
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this,"on_close_click", new EventData(this)));
		Viewer.CancelBtn.onClick.Add(new EventDelegate(this,"on_close_click", new EventData(this)));
		Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this,"on_ConfirmBtn_click", new EventData(this)));
	}
	
	public void on_close_click(EventData e){
		_root.MVCManagerInc.del_control("C_BuyCountTips");
	}
	
	public void on_ConfirmBtn_click(EventData e){
		// A mark other than 1 or 2 makes no purchase call and only closes the popup.
		if (mark == 1) {
			(_root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate).buyEliteCopyCount();
		}else if(mark == 2){
			(_root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate).buyActivityCopyCount(data);
		}
		_root.MVCManagerInc.del_control("C_BuyCountTips");
	}
	
	/// <summary>
	/// mType is stored in mark and later chooses the buy method on confirm; the four strings go
	/// straight to the view labels.
	/// </summary>
	public void setInfo(int mType,string title,string buynum,string freenum,string viplevel){
		mark = mType;
		Viewer.Title.text = title;
		Viewer.BuyNums.text = buynum;
		Viewer.VipLevel.text = viplevel;
		Viewer.FreeNums.text = freenum;
	}

	public void setData(string _data){
		this.data = _data;
	}
}
