/*
 * Runs the guild management menu opened from the main guild screen. The close button removes this
 * controller, and indexed menu buttons open input, password-change or member-audit screens, or
 * start dissolving the guild. Dissolving requires at most one member: a password check screen
 * opens one depth above this panel, and confirming sends 36-4 with the MD5 of the password, which
 * M_GuildMain.Php_36_4 handles.
 */
using UnityEngine;
using SimpleJSON;

public class M_GuildManager : ModelBase {
	public V_GuildManager Viewer;
	public C_GuildManager Controler;
	
	/** 
	 * 在第一次载入UI结束后调用init函数 
	 * model连接UI和事件的地方
	 * 
	 **/
	public void init(){
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		
		int btnLength = Viewer.BtnMenu.Length;
		for (int i = 0; i < btnLength; i++) {
			Viewer.BtnMenu[i].onClick.Add(new EventDelegate(this, "on_btnMenu_click", new EventData(this, i.ToString())));
		}
	}
	/** 
	 * model层清理数据 
	 * 
	 **/	
	public void Destroy(){
	}
	
	/** 
	 * 按钮点击 
	 * 
	 **/	
	private void on_close_click(){
		_root.MVCManagerInc.del_control(Controler.name);
	}
	
	private void on_btnMenu_click(EventData e){
		// The index string picks the case; indices above 3 do nothing.
		switch(int.Parse(e.Name)){
		case 0:
			C_GuildInput c_GuildInput = new C_GuildInput();
			_root.MVCManagerInc.add_control("C_GuildInput", c_GuildInput);
			c_GuildInput.Modeler.setInfo(string.Empty,2);
			
			on_close_click();
			break;
		case 1:
			C_ChangegGuildPassword c_GuildPassword = new C_ChangegGuildPassword();
			_root.MVCManagerInc.add_control("C_ChangegGuildPassword", c_GuildPassword);
			c_GuildPassword.Modeler.setInfo(string.Empty,4);
			
			on_close_click();
			break;
		case 2:
			(_root.MVCManagerInc.get_model("C_GuildMain") as M_GuildMain).OnAuditClick();
			on_close_click();
			break;
		case 3:
			int membersLength = _root.GuildInfo["teaminfo"]["members"].AsInt;
			
			if(1 < membersLength)
			{
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10246));
				return;
			}
			
			C_GuildPasswordValid c_guildPasswordValid = new C_GuildPasswordValid();
			_root.MVCManagerInc.add_control("C_GuildPasswordValid", c_guildPasswordValid);
			c_guildPasswordValid.Modeler.setInfo("",3);
			
			// Depth plus one draws the password panel above this menu.
			int nowDepth = Viewer.transform.GetComponent<UIPanel>().depth;
			c_guildPasswordValid.Viewer.transform.GetComponent<UIPanel>().depth = nowDepth + 1;
			
			c_guildPasswordValid.Modeler.confirm = onRemoveConfirm;
			break;
		}
	}
	
	private void onRemoveConfirm(string _pwd){
		JSONNode _d = new JSONClass();
		_d["code"] = "36-4";
		_d["data"] = new JSONClass();
		_d["data"]["password"] 	= MD5.create(_pwd);

		_root.NetProxyInc.send_to_socket_php(_d,true);

		// Closes the menu right after sending; the reply is handled by the main guild model.
		on_close_click();
	}
}
