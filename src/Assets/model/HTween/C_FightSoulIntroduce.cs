/*
 * Creates the FightSoulIntroduce model and a view built from its name, then links them through the
 * model's Controler and Viewer fields and initialises the model.
 */
using UnityEngine;
public class C_FightSoulIntroduce : ControlBase {
    public V_FightSoulIntroduce Viewer;
    public M_FightSoulIntroduce Modeler;

    public override void Build() {

        name = "FightSoulIntroduce";

        BuildModel(typeof(M_FightSoulIntroduce));

        Modeler = ModelerGameObj.GetComponent(typeof(M_FightSoulIntroduce)) as M_FightSoulIntroduce;

        Modeler.Controler = this;

        BuildView("V_FightSoulIntroduce");

        Viewer = ViewerGameObj.GetComponent(typeof(V_FightSoulIntroduce)) as V_FightSoulIntroduce;

        Modeler.Viewer = Viewer;

        // init runs last so that the model already holds both its Controler and Viewer references
        // when it starts.
        Modeler.init();
    }

    public override void Destroy() {

        Modeler.Destroy();

        base.Destroy();
    }
}
