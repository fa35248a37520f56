/*
 * Shows one battle dialog line. init creates the view and wires its button to on_VButton_click.
 * run attaches this object and its view under the parent's owner and calls _parent.no_next. It
 * then fills the left or right panel with portrait, name and text. A click calls _parent.next.
 * Side, HeadPic, Name and Content must be set before run.
 */
using UnityEngine;

public class M_Dialog : ModelBase{

	public FightParse _parent;
	public V_Dialog Viewer;
	public C_Dialog Controler;
	public string Side = "left";//左右
	public string HeadPic = "quan_jiang_bianshi";//头像
	public string Name = string.Empty;//名字
	public string Content = string.Empty;//内容
	public M_Dialog(){
	}
	public virtual void init(){
		Controler.create_view();
		Viewer.VButton.onClick.Add(new EventDelegate(this,"on_VButton_click",new EventData(this,null)));
	}
	public virtual void run(){
		this.transform.parent = _parent._parent.transform;
		Viewer.transform.parent = _parent._parent.Viewer.transform;
		_parent.no_next();
		show_head_side();
		change_head_pic();
		set_name();
		set_content();
	}
	/// <summary>
	/// 显示左右
	/// </summary>
	private void show_head_side(){
		// Any Side value other than "left" uses the right panel. The same test chooses the
		// portrait and name targets, so all three stay on one side.
		if(Side == "left"){
			Viewer.LeftMc.active = true;
		}else{
			Viewer.RightMc.active = true;
		}
	}
	/// <summary>
	/// 改变头像
	/// </summary>
	private void change_head_pic(){
        if (Side == "left")
        {
           Viewer.LeftHeadTexture.sprite = SceneConfig.instance().LoadSprite("DialogHead/" + HeadPic, "Battle");
        }
        else
        {
            Viewer.RightHeadTexture.sprite = SceneConfig.instance().LoadSprite("DialogHead/" + HeadPic, "Battle");
        }
	}
	/// <summary>
	/// 填写名字
	/// </summary>
	private void set_name(){
		if(Side == "left"){
			Viewer.LeftTxt.text = Name;
		}else{
			Viewer.RightTxt.text = Name;
		}
	}
	/// <summary>
	/// 填写内容
	/// </summary>
	private void set_content(){
		Viewer.Content.text = Content;
	}
	public virtual void on_VButton_click(EventData _ED){
		_parent.next();
	}
}
