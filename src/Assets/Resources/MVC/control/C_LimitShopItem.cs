/*
 * Attaches one shop row: builds an M_LimitShopItem model under the given parent, adopts the passed
 * row instance as its view, and calls init to hook up the buy button.
 */
using UnityEngine;

public class C_LimitShopItem : ControlBase
{
		public V_LimitShopItem Viewer;
		public M_LimitShopItem Modeler;

		public void Build (GameObject _viewer, Transform _parent)
		{
				name = "LimitShopItem";
				GameObject obj = BuildModel (typeof(M_LimitShopItem));
				obj.transform.parent = _parent;

				Modeler = ModelerGameObj.GetComponent (typeof(M_LimitShopItem)) as M_LimitShopItem;
				Modeler.Controler = this;
				ViewerGameObj = _viewer;
				Viewer = ViewerGameObj.GetComponent (typeof(V_LimitShopItem)) as V_LimitShopItem;
				Modeler.Viewer = Viewer;
				Modeler.init ();
		}

}
