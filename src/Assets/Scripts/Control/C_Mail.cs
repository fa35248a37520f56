/*
 * Sets up the mail panel. The constructor already builds the M_Mail model and links it to this
 * controller, so Modeler exists from construction on. Build only creates the V_Mail view, hands it
 * to the model and then calls init. Destroy tears down the model before the base class.
 */
using UnityEngine;

public class C_Mail : ControlBase
{
    public V_Mail Viewer;

    public M_Mail Modeler;

    public C_Mail()
    {
        this.name = "Mail";


        // The model is built at construction time, unlike the view, which waits for Build.
        this.BuildModel(typeof(M_Mail));
        Modeler = this.ModelerGameObj.GetComponent(typeof(M_Mail)) as M_Mail;
        Modeler.Controler = this;
    }
    public override void Build()
    {

        this.BuildView("V_Mail");
        Viewer = this.ViewerGameObj.GetComponent(typeof(V_Mail)) as V_Mail;
        Modeler.Viewer = Viewer;

        Modeler.init();
    }

    public override void Destroy()
    {
        Modeler.Destroy();

        base.Destroy();
    }
}
