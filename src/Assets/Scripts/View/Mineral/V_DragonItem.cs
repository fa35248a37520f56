/*
 * References for one list entry: button, time and name labels, position tween and sprites.
 */
using UnityEngine;

public class V_DragonItem : MonoBehaviour {
	public MVCEventTrigger button;
	public UILabel Flytime;
	public TweenPosition tween;
	public UILabel name;
	public UISprite[] help;
	public UISprite mine;
	public UISprite flash;
}
