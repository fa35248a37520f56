/*
 * Builds only the self-login view, without a model.
 */
using UnityEngine;

public class C_SelfLogin : ControlBase
{
    public override void Build()
    {
        BuildView("V_SelfLogin");
    }

}
