/*
 * Model for a generic tips popup whose behaviour depends on a PanelType. setState sets the type
 * and lays out the buttons, and the confirm handler then branches on that type: open a URL, close,
 * or close and switch the state machine.
 */
using UnityEngine;
using SimpleJSON;

public class M_CommonTipsPanel:ModelBase
{
	public V_CommonTipsPanel Viewer;
	public C_CommonTipsPanel Controler;

	/// <summary>
	/// Only the state set through setState chooses the button layout in setBtnLabel and the action
	/// in the confirm handler.
	/// </summary>
	public enum PanelType{
		Upgrade = 0,
		Maintain = 1,
		Offine = 2,
		LoginError = 3
	}

	private PanelType paneltype;
	private string url;
	
	public void init()
	{  
		Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this,"on_ConfirmBtn_Click", new EventData(this)));
		Viewer.CancelBtn.onClick.Add(new EventDelegate(this,"on_CancelBtn_Click", new EventData(this)));
	}

	/// <summary>
	/// Needs Viewer to be assigned, because setBtnLabel writes to the view straight away.
	/// </summary>
	public void setState(PanelType type){
		this.paneltype = type;
		setBtnLabel ();
	}

	public void setTips(string tips){
		Viewer.Tips.text = tips;
	}

	/// <summary>
	/// Used only by the Upgrade branch of the confirm handler.
	/// </summary>
	public void setUrl(string _url){
		url = _url;
	}

	public void on_ConfirmBtn_Click(EventData e){
		// The loading queue is cleared before any branch runs, so every button press drops pending
		// loads.
		SceneConfig.instance().cleanLoadingQueue();
		switch(paneltype){
		case PanelType.Upgrade:
			// In Upgrade the popup stays open after the URL opens; it is not removed here.
			Application.OpenURL(url);
			break;
		case PanelType.Maintain:
			_root.MVCManagerInc.del_control("C_CommonTipsPanel");
			break;
		case PanelType.Offine:
			_root.MVCManagerInc.del_control("C_CommonTipsPanel");
			_root.SM.change(typeof(StateAreaSocketConnect));
			break;
		case PanelType.LoginError:
			_root.MVCManagerInc.del_control("C_CommonTipsPanel");
			_root.SM.change(typeof(StateMainServerStep1));
			break;
		}
		// Runs after every branch, including Upgrade.
		SceneConfig.instance().closeGuide();
	}

	public void on_CancelBtn_Click(EventData e){
		// Cancel only does anything in Upgrade mode; the other modes hide the cancel button in
		// setBtnLabel.
		if (paneltype == PanelType.Upgrade) {
			Application.Quit();
		}
	}

	/// <summary>
	/// Upgrade keeps both buttons; every other type hides Cancel and moves the confirm sprite to
	/// (0,-90). Offine also uses a different text key and sets the sprite width to 150.
	/// </summary>
	void setBtnLabel(){
		switch(paneltype){
		case PanelType.Upgrade:
			Viewer.ButtonLabel.text=_root.Config["10331"].Value;
			break;
		case PanelType.Maintain:
			Viewer.ButtonLabel.text=_root.Config["10331"].Value;
			Viewer.ButtonSprite.transform.localPosition = new Vector3(0,-90,0);
			Viewer.CancelBtn.gameObject.SetActive(false);
			break;
		case PanelType.Offine:
			Viewer.ButtonLabel.text=_root.Config["10485"].Value;
			Viewer.ButtonSprite.width = 150;
			Viewer.ButtonSprite.transform.localPosition = new Vector3(0,-90,0);
			Viewer.CancelBtn.gameObject.SetActive(false);
			break;
		case PanelType.LoginError:
			Viewer.ButtonLabel.text=_root.Config["10331"].Value;
			Viewer.ButtonSprite.transform.localPosition = new Vector3(0,-90,0);
			Viewer.CancelBtn.gameObject.SetActive(false);
			break;
		}
	}
}
