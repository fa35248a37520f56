/// <summary>
/// Plays one effect clip from EffectSound/ plus MusicName, gated by PlaySoundEffect instead of
/// PlayMusic. It destroys its own view through the controller 1.5 seconds after playback starts,
/// whatever the clip's length. stop halts playback only while sound effects are on.
/// </summary>
public class M_FightSound : ModelBase
{

	//自身对象
	public V_FightSound Viewer;
	
	//控制反射对象
	public C_FightSound Controler;
	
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
		if (!SceneConfig.instance().PlaySoundEffect) {
			return;
		}
		if (DelayTime > 0) {
			Invoke ("run2",DelayTime);
		} else {
			run2();
		}
	}
	
	public virtual void run2()
	{
		Controler.create_view ();
		Viewer.transform.parent = NormalLayer;
		Viewer.audio.clip = SceneConfig.instance().LoadAudioClip("EffectSound/" + this.MusicName);
		Viewer.audio.Play ();
		//播放完后马上删除
		Invoke ("delete",1.5f);
	}
	
	public virtual void stop()
	{
		if (!SceneConfig.instance().PlaySoundEffect) {
			return;
		}
		Viewer.audio.Stop ();
	}

	public virtual void delete()
	{
		Controler.Destroy ();
	}
}
