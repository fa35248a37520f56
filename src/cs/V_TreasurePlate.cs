/*
 * References for one treasure plate: texture icon, name, two transforms and a button.
 */
using UnityEngine;

public class V_TreasurePlate : MonoBehaviour
{
	public UITexture Icon;
	public UILabel Name;
	public Transform IconMC;
	public Transform FlashMC;

	public MVCEventTrigger IconBtn;
}
