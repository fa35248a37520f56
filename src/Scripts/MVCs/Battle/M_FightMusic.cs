/// <summary>
/// Plays a background track loaded from Music/ plus MusicName. run does nothing when music is off;
/// otherwise it creates the view, after DelayTime seconds if that is positive, parents it to
/// NormalLayer and plays the clip. stop halts the track only when music is on.
/// </summary>
public class M_FightMusic : ModelBase
{
	
	//自身对象
	public V_FightMusic Viewer;
	
	//控制反射对象
	public C_FightMusic Controler;

	public string MusicName;

	public UnityEngine.Transform NormalLayer;

	public float DelayTime = -1;

	public virtual void init()
	{

	}
	
	/// <summary>
	/// 运行
	/// </summary>
	public virtual void run()
	{
		if (!SceneConfig.instance().PlayMusic) {
			return;
		}
		if (this.DelayTime > 0) {
			Invoke ("run2",DelayTime);
		} else {
			this.run2();
		}
	}

	public virtual void run2()
	{
		Controler.create_view ();
		Viewer.transform.parent = NormalLayer;
		Viewer.audio.clip = SceneConfig.instance().LoadAudioClip("Music/" + this.MusicName);
		Viewer.audio.Play ();
	}

	public virtual void stop()
	{
		if (!SceneConfig.instance().PlayMusic) {
			return;
		}
		Viewer.audio.Stop ();
	}

}
