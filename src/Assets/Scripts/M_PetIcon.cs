/*
 * Shows one pet's icon, color-based background and colored name from a JSON record, and on click
 * hands that same record to the PetMain object's detail view.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// 精灵图标，点击之后可跳转查看精灵详细
/// </summary>
public class M_PetIcon : ModelBase
{
	public V_PetIcon Viewer;
	public C_PetIcon Controler;
	private JSONNode currentPetInfo;
	
	public void init(){
		Viewer.PetBtn.onClick.Add(new EventDelegate(this,"on_PetBtn_click",new EventData(this,null)));
	}
	
	public void Destroy(){
		
	}
	
	public void setInfo(JSONNode _info){
		currentPetInfo = _info;
		Viewer.PetPic.spriteName = _info["icon2"];
		// The single color value picks both the background sprite and the prefix put before the
		// name.
		int _color = _info["color"].AsInt;
		Viewer.PetBg.spriteName = ColorBgUtil.getBgColor1ByIndex(_color);
		Viewer.PetName.text = ColorBgUtil.getNameColorBgIndex(_color)+_info["name"];
	}
	
	public void on_PetBtn_click(EventData e){
		GameObject.Find("PetMain").GetComponent<M_PetMain>().setPetDetailInfoView(currentPetInfo);
	}
}
