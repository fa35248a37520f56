/*
 * Sets M_CrossServerFightOver as the model name and adds an "Inits" view event for
 * V_CrossServerFightOver; the model-ready and Destroy overrides do nothing.
 */
using UnityEngine;

public class C_CrossServerFightOver : Controller
{
    public override void Execute()
    {
        _modelName = "M_CrossServerFightOver";

        add_view_event("Inits", "V_CrossServerFightOver");
    }

    public override void onModelReady(ModelBase ModelInstand)
	{

	}

    public override void Destroy()
    {

    }

}
