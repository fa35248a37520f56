/*
 * Holds the serialized close button, parent node and item template for guild fight reports.
 */
using UnityEngine;
using SimpleJSON;
using System;
using Random=UnityEngine.Random;
public class V_GuildFightReport : MonoBehaviour {
	public MVCEventTrigger CloseBtn;
	public Transform Node;
	public Transform ReportItem;
	
}
