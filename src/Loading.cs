/*
 * Loading overlay that fades in on show and, after 3 seconds, swaps its tip text for a longer wait
 * message; hide cancels that pending swap.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
	public TweenAlpha LoadingTween;
	public UIWidget LoadingWidget;
	public UILabel LoadingTips;
		
	public void show_loading()
	{
		// Alpha starts at zero so the tween always fades in from fully transparent.
		LoadingWidget.alpha = 0;
		LoadingTween.enabled = true;
		LoadingTween.Play ();
		this.gameObject.SetActive (true);
		Invoke ("change_tips",3f);
		
	}
	
	public void hide_loading()
	{
		this.gameObject.SetActive (false);
		// Resets the text and cancels the pending swap, so the next show starts again from the
		// "Connecting..." message.
		LoadingTips.text = "Connecting...";
		CancelInvoke ("change_tips");
	}
	
	public void change_tips(){
		LoadingTips.text = "Arranging (≧﹏ ≦) ...\n Please wait a moment~( ^ ω ^ )";
	}
}
