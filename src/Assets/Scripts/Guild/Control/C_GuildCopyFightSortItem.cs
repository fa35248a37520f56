/*
 * Wires a sort-row controller: Build creates the model under the given parent and links the
 * controller and the caller's view into it. It calls init only once both links exist.
 */
using UnityEngine;

public class C_GuildCopyFightSortItem : ControlBase 
{  
	public M_GuildCopyFightSortItem Modeler;
	public V_GuildCopyFightSortItem Viewer; 


	public C_GuildCopyFightSortItem()
	{
	}

	public  void Build(GameObject _viewer,Transform _parent)
	{
		this.name = "C_GuildCopyFightSortItem";


		BuildModel (typeof(M_GuildCopyFightSortItem));

		this.ModelerGameObj.transform.parent = _parent;

		this.Modeler = this.ModelerGameObj.GetComponent<M_GuildCopyFightSortItem> ();

		this.Modeler.Controler = this;

		this.ViewerGameObj = _viewer;

		this.Viewer = this.ViewerGameObj.GetComponent<V_GuildCopyFightSortItem> ();
		
		this.Modeler.Viewer = this.Viewer;
		
		this.Modeler.init ();
		

	}
}
