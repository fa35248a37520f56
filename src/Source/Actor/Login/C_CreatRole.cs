/*
 * Builds the role-creation model and view, links them through the model and initialises it.
 */
using UnityEngine;

public class C_CreatRole : ControlBase
{

	public V_CreatRole Viewer;
    public M_CreatRole Modeler;
	
    /// <summary>
    /// There is no Destroy override here, so only the inherited Destroy runs.
    /// </summary>
    public override void Build()
    {
        name = "CreatRole";
        BuildModel(typeof(M_CreatRole));
        Modeler = ModelerGameObj.GetComponent(typeof(M_CreatRole)) as M_CreatRole;
        Modeler.Controler = this;

        BuildView("V_CreatRole");
        Viewer = ViewerGameObj.GetComponent(typeof(V_CreatRole)) as V_CreatRole;
        Modeler.Viewer = Viewer;
        Modeler.init();
	}
  
}
