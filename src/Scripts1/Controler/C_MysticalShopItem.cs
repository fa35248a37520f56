/*
 * Wraps an already instantiated row object as a shop item view and attaches a new model under the
 * given parent. Build does not call Modeler.init; the caller must do so afterwards, as
 * M_MysticalShop does.
 */
using UnityEngine;

public class C_MysticalShopItem : ControlBase {

   public V_MysticalShopItem Viewer;
   public M_MysticalShopItem Modeler;

    public void Build(GameObject _viewer, Transform _parent)
    {
        this.name = "MysticalShopItem";

        GameObject temp_model = this.BuildModel(typeof(M_MysticalShopItem));
        temp_model.transform.parent = _parent;
        Modeler = this.ModelerGameObj.GetComponent(typeof(M_MysticalShopItem)) as M_MysticalShopItem;
        Modeler.Controler = this;

        this.ViewerGameObj = _viewer;
        Viewer = this.ViewerGameObj.GetComponent(typeof(V_MysticalShopItem)) as V_MysticalShopItem;
        Modeler.Viewer = Viewer;
    }
}
