using UnityEngine;

using SimpleJSON;

/// <summary>
/// Holds only the close trigger of the PK description panel.
/// </summary>
public class V_PKDescription : MonoBehaviour 
{
	public MVCEventTrigger CloseBtn;
}
