/*
 * Holds the serialized buttons, item template, grid and scroll view for fight ordering.
 */
using UnityEngine;
using SimpleJSON;
public class V_GuildCopyFightSort : MonoBehaviour {
public MVCEventTrigger ReturnBtn;
public MVCEventTrigger ConfirmBtn;
public Transform item;
public UIGrid Grid;
public UIScrollView ScrollView;
		
}
