/*
 * Holds the revive button trigger as this view's only field.
 */
using UnityEngine;

public class V_Revive : ViewBase
{
	public MVCEventTrigger ReviveBt;
}
