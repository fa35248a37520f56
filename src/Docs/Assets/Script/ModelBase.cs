/*
 * Component holding a model's links to its view, message center, controller and root.
 */
using UnityEngine;

public class ModelBase : MonoBehaviour
{
	public ViewBase Viewer;
	public EventCenter  Msger;
	public ControlBase Controler;
	public MainCore _root;
}
