/*
 * A small popup: setPanelInfo wires the close button, sets the icon and name, and fills the intro;
 * closing destroys the popup's GameObject.
 */
using UnityEngine;

public class ToGetPanel : ModelBase {
    public UILabel GetName;
    public UILabel GetIntro;
    public UISprite DressBagIcon;
	public MVCEventTrigger CloseBtn;
    
    private void init() {
    	CloseBtn.onClick.Add( new EventDelegate(this, "on_closeBtn_click", new EventData(this, null)));
    }
    
    public void setPanelInfo(string icon, string name, string intro, string text) {
    	init();
    	DressBagIcon.spriteName = icon;
    	GetName.text = name;
    	// text is a format string whose {0} receives intro; stray braces make string.Format throw
    	// FormatException.
    	GetIntro.text = string.Format(text, intro);
    }
    
    #region////////////////on_XXX_click
    public void on_closeBtn_click() {
    	Destroy(gameObject);
    }
    #endregion
}
