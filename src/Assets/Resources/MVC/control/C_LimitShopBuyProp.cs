/*
 * Sets up the quantity dialog on a view that already exists: the model object goes under the given
 * parent and the passed GameObject becomes the view, so no view prefab is built.
 */
using UnityEngine;

public class C_LimitShopBuyProp : ControlBase
{
		public V_LimitShopBuyProp Viewer;
		public M_LimitShopBuyProp Modeler;

		public void Build (GameObject _viewer, Transform _parent)
		{
				name = "LimitShopBuyProp";
				GameObject obj = BuildModel (typeof(M_LimitShopBuyProp));
				obj.transform.parent = _parent;

				Modeler = ModelerGameObj.GetComponent (typeof(M_LimitShopBuyProp)) as M_LimitShopBuyProp;
				Modeler.Controler = this;
				ViewerGameObj = _viewer;
				Viewer = ViewerGameObj.GetComponent (typeof(V_LimitShopBuyProp)) as V_LimitShopBuyProp;
				Modeler.Viewer = Viewer;
				Modeler.init ();
		}
}
