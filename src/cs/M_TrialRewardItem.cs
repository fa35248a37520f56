/*
 * Shows one trial layer's rewards: init puts the layer number into text 10498 at $X$, builds one
 * common icon per comma-separated drop entry and lays out the grid. Destroy removes the object at
 * once.
 */
using System;
using UnityEngine;

public class M_TrialRewardItem : ModelBase
{
	public V_TrialRewardItem Viewer;
	public C_TrialRewardItem Controler;

	// Use this for initialization
	public void init(int _id, string _dropItem){
		Viewer.Layer.text = _root.getLanguageByCode(10498).Replace("$X$", _id + string.Empty);

		// An empty drop string still yields one entry, since Split returns one empty element.
		string[] dropItems = _dropItem.Split(',');
		for(int i = 0; i < dropItems.Length; i++){
			Transform itemMC = GameObject.Instantiate(Viewer.Item) as Transform;
			itemMC.parent = Viewer.Grid.transform;
			itemMC.localPosition = Vector3.zero;
			itemMC.localScale = Vector3.one;
			C_CommonIcon control = new C_CommonIcon();
			control.Build(itemMC.gameObject, transform);
			control.Modeler.setRewardInfo(dropItems[i]);
		}
		Viewer.Grid.Reposition();
	}

	public void setInfo(){
	
	}

	//删除绘制的实例
	public void Destroy(){
		GameObject.DestroyImmediate(gameObject);
	}

}
