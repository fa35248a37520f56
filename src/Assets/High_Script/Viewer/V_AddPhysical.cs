/*
 * The eat button and chicken object that M_AddPhysical shows or hides together.
 */
using UnityEngine;


public class V_AddPhysical : ViewBase
{
	public MVCEventTrigger EatingBtn;
	public GameObject Chicken;
}
