/*
 * Builds the main guild screen and adds visibility control: show and hide toggle the view
 * GameObject and forward the change to the model's Show or Hide.
 */
using UnityEngine;

public class C_GuildMain : ControlBase
{
	public M_GuildMain Modeler ;
	public V_GuildMain Viewer;


	public C_GuildMain()
    {
    }

	public override void Build()
    {
        this.name = "C_GuildMain";
        BuildModel(typeof(M_GuildMain));
		this.Modeler = this.ModelerGameObj.GetComponent<M_GuildMain> ();
		this.Modeler.Controler = this;

		this.BuildView ("V_GuildMain");
		this.Viewer = this.ViewerGameObj.GetComponent<V_GuildMain> ();
		this.Modeler.Viewer = this.Viewer;
		this.Modeler.init ();
    }

    /*
     * 父类虚方法功能显示
     * 
     * */
    public override void show()
    {
        // When ViewerGameObj is null, neither the view nor the model is touched.
        if (this.ViewerGameObj != null)
        {
            this.ViewerGameObj.SetActive(true);
            this.Modeler.Show();
        }
    }
    /*
     * 父类虚方法唯一隐藏
     * 
     * */
    public override void hide()
    {
        if (this.ViewerGameObj != null)
        {
            // The view is deactivated before the model's Hide runs.
            this.ViewerGameObj.SetActive(false);
            this.Modeler.Hide();
        }
    }

	public override void Destroy()
	{
		this.Modeler.Destroy ();
		base.Destroy ();

	}



}
