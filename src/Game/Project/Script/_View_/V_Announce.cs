/*
 * Holds references for the announce window: its scroll view, item, enter button and UIScrollView.
 */
using UnityEngine;

public class V_Announce : MonoBehaviour
{
	public Transform ScrollView;
	public Transform Item;
	public MVCEventTrigger EntergameBtn;
	public UIScrollView scro;
}
