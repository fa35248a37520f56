/*
 * Builds the new system window by creating the M_NewSystem model, loading the V_NewSystem view,
 * linking the two, and calling Modeler.init once both references are set.
 */
using UnityEngine;

public class C_NewSystem : ControlBase {

    public V_NewSystem Viewer;
    public M_NewSystem Modeler;
    
    
    public override void Build()
    {
        this.name = "NewSystem";
        this.BuildModel(typeof(M_NewSystem));
        Modeler = this.ModelerGameObj.GetComponent(typeof(M_NewSystem)) as M_NewSystem;
        Modeler.Controler = this;

        this.BuildView("V_NewSystem");
        Viewer = this.ViewerGameObj.GetComponent(typeof(V_NewSystem)) as V_NewSystem;
        Modeler.Viewer = Viewer;

        Modeler.init();
    }    
}
