/*
 * Inspector references for one selectable soul tile in a grid.
 */
using UnityEngine;

public class V_Soul : MonoBehaviour
{
	public UILabel Level;

	public UILabel name;

	public UISprite Pic;

	public MVCEventTrigger PicClick;

	public Transform SelectedBg;

	public UISprite SoulBg;
}
