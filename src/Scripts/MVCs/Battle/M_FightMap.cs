/// <summary>
/// Holds the battle background state. init sets the map name to chengmen1 and the counter to 1. run
/// bumps the counter and loads the texture FightBackGround/chengmen1_1 into BackGroundPic slot 1.
/// tween calls the parent's finish_map_tween at once, with no motion. get_enemy_location_point
/// returns the world position of TopPointPostion.
/// </summary>
public class M_FightMap : ModelBase {
	
	//父类反射
	public M_Battle _parent;

	//自身对象
	public V_FightMap Viewer;

	//标记地图是第几张
	public int Nums;

	public string Name;

	public float Dtime = 1.0f;

	public int NowLocationPoint = 0;

	//顶部的坐标
	public UnityEngine.Transform TopPointPostion;

	public virtual void init()
	{
		NowLocationPoint = 1;
		Name = "chengmen1";
		Nums = 1;
	}

	public virtual void run()
	{
		var _pic = "0";
		Nums ++;
		var i = 1;
		_pic = "1";
		this.set_pic (this.Name + "_" + _pic,Viewer.BackGroundPic[i]);
	}

	/// <summary>
	/// 设置贴图
	/// </summary>
	private void set_pic(string _name,UITexture _pid){
		_pid.mainTexture = (UnityEngine.Texture)SceneConfig.instance().LoadTexture("FightBackGround/" + _name,"Battle");
	}

	/// <summary>
	/// 开始缓动
	/// </summary>
	public virtual void tween()
	{
		finish_tween();
	}

	/// <summary>
	/// 运动完毕执行
	/// </summary>
	private void finish_tween()
	{
		_parent.finish_map_tween();
	}

	public virtual UnityEngine.Vector3 get_enemy_location_point()
	{
		return this.TopPointPostion.position;
	}
}
