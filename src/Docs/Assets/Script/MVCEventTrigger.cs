using UnityEngine;
using System.Collections.Generic;

// A clickable widget of a view: a click runs its onClick list.
public class MVCEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		EventDelegate.Execute(onClick);
	}
}
