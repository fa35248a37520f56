/*
 * Reusable confirm dialog. Awake wires its three buttons, init sets the title and text, and
 * setType can hide buttons. Close and Cancel destroy the dialog; Confirm first calls the optional
 * confirm callback and then destroys it.
 */
using UnityEngine;

public class TipPanel : MonoBehaviour
{
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger CancelBtn;
	public MVCEventTrigger ConfirmBtn;
	public UIButton onConfirm;

	public UILabel Title;
	public UILabel Content;

	/// <summary>
	/// Optional callback; it is null-checked and called once, just before the dialog destroys
	/// itself.
	/// </summary>
	public ConfirmCallBack confirm;

	public Transform zuanshi;

	public delegate void ConfirmCallBack();

	void Awake(){
		CloseBtn.onClick.Add(new EventDelegate(this,"on_Close_Click", new EventData(this)));
		CancelBtn.onClick.Add(new EventDelegate(this,"on_Close_Click", new EventData(this)));
		ConfirmBtn.onClick.Add(new EventDelegate(this,"on_confirm_Click", new EventData(this)));
	}

	public void init(string title, string content){
		Title.text = title;
		Content.text = content;
	}

	public void on_Close_Click(EventData e){
		Destroy(this.gameObject);
	}

	public void on_confirm_Click(EventData e){
		if (confirm != null) {
			confirm();
		}
		Destroy(this.gameObject);
	}
	/// <summary>
	/// The default -1 leaves the layout as it is. Type 1 hides Cancel and centres Confirm at
	/// (0,-109). Type 2 also hides Close, so Confirm is the only way out. Other values change
	/// nothing.
	/// </summary>
	public void setType(int type=-1){
		if (type == -1) {
			return;
		}
		if (type == 1) {
			CancelBtn.gameObject.SetActive(false);
			ConfirmBtn.transform.localPosition=new Vector3(0,-109,0);
		}else if(type == 2){
			CancelBtn.gameObject.SetActive(false);
			CloseBtn.gameObject.SetActive(false);
			ConfirmBtn.transform.localPosition=new Vector3(0,-109,0);
		}
	}
}
