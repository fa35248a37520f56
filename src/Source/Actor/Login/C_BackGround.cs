/*
 * Builds only the background view; no model is created.
 */
using UnityEngine;

public class C_BackGround : ControlBase
{

    public override void Build()
    {
		BuildView("V_BackGround");
    }

}
