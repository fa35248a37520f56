/*
 * Holds the serialized close button, scroll view and item template for the guild move list.
 */
using UnityEngine;
using SimpleJSON;

public class V_GuildMove : MonoBehaviour {
public MVCEventTrigger closeBtn;
public Transform ScrollView;
public Transform Item;
	
}
