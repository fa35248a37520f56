/*
 * On start, sets the renderer's sorting layer to the name given in the inspector.
 */
using UnityEngine;

public class SortLayer : MonoBehaviour {
	public string SortLayerName;
	
	void Start()
	{
		renderer.sortingLayerName = SortLayerName;
	}
}
