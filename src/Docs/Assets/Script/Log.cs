/*
 * Writes any object to the Unity console via Debug.Log.
 */
using UnityEngine;

public class Log
{
	public MainCore _root;

	public void add(object o)
	{
		Debug.Log(o);
	}
}
