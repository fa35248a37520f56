/*
 * Tip popup component: sets the label text and sizes the background to the label height plus 30.
 */
using UnityEngine;
using SimpleJSON;

public class SystemTips : MonoBehaviour {
	public TweenAlpha tween;
	public UILabel Tips;
	public UISprite Bg;
	public UIPanel panel;
	
	public void Destroy() {
		Destroy(gameObject);
	}
	
	public void SetText(string tips){
		Tips.text = tips;
		Bg.height = Tips.height+30;
	}
}
