/*
 * Builds the strengthening choice screen, creating the M_StrengthChoose model before loading
 * V_StrengthChoose and calling init once both links exist.
 */
using UnityEngine;

public class C_StrengthChoose : ControlBase 
{
	public M_StrengthChoose Modeler;

	public V_StrengthChoose Viewer;

	public C_StrengthChoose() 
	{
	}

	public override void Build() 
	{	
		name = "strengthChoose";
		BuildModel(typeof(M_StrengthChoose));
		Modeler = ModelerGameObj.GetComponent<M_StrengthChoose>();
		Modeler.Controler = this;
		BuildView("V_StrengthChoose");
		Viewer = ViewerGameObj.GetComponent<V_StrengthChoose>();
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy() 
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
