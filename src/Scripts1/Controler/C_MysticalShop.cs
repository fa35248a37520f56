/*
 * Builds the mystical shop window: model first, then the V_MysticalShop view, then Modeler.init,
 * which needs Viewer already set. Destroy lets the model unsubscribe its events before the base
 * teardown.
 */
using UnityEngine;

public class C_MysticalShop : ControlBase {

    public M_MysticalShop Modeler;
    public V_MysticalShop Viewer;

    public override void Build()
    {
        this.name = "MysticalShop";
        this.BuildModel(typeof(M_MysticalShop));
        Modeler = this.ModelerGameObj.GetComponent(typeof(M_MysticalShop)) as M_MysticalShop;
        Modeler.Controler = this;

        this.BuildView("V_MysticalShop");
        Viewer = this.ViewerGameObj.GetComponent(typeof(V_MysticalShop)) as V_MysticalShop;
        Modeler.Viewer = Viewer;

        Modeler.init();
    }
    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
