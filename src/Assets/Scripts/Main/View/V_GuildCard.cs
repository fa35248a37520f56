/*
 * Holds the serialized name label of a guild card.
 */
using UnityEngine;
using SimpleJSON;
public class V_GuildCard : MonoBehaviour {
	public UILabel Name;
		
}
