/*
 * Controller for the battle proxy: Build creates an M_BattleProxy model, links it back to this
 * controller and initializes it, and Destroy tears the model down before the base cleanup.
 */
using UnityEngine;

public class C_BattleProxy : ControlBase
{
    public new M_BattleProxy Modeler;
	
	public C_BattleProxy ():base()
	{
		
	}
	
	public override void Build ()
	{
		name="BattleProxy";
		
		BuildModel(typeof(M_BattleProxy));
        
        Modeler = ModelerGameObj.GetComponent(typeof(M_BattleProxy)) as M_BattleProxy;
        Modeler.Controler = this;
        Modeler.init();
	}
    
    public override void Destroy ()
    {
        Modeler.Destroy();
		base.Destroy();
	}
}
