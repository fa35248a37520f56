/*
 * Handles confirming an invite code: it warns when the input is empty and otherwise sends the
 * entered code as an http_request.
 */
using UnityEngine;

public class M_InviteCode : ModelBase
{
	public V_InviteCode Viewer;
	public C_InviteCode Controler;
	public void init()
	{
		// The handler is bound by its name as a string, so renaming the method means changing this
		// string too.
		Viewer.ConfirmBtn.onClick.Add (new EventDelegate(this, "on_ConfirmBtn_Click",new EventData(this)));

	}

	public void on_ConfirmBtn_Click(EventData e)
	{
		if (Viewer.InputCode.value == string.Empty) {
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10269));
			return;
		}

		_root.send ("http_request", Viewer.InputCode.value);
	}
}
