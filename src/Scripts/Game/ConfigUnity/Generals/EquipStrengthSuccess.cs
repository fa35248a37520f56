/*
 * init schedules on_finish by name with Invoke, so renaming that method silently stops the
 * self-destruction.
 */
using UnityEngine;

//强化成功特效: 显示提升的等级, 连升多级时显示暴击, 播完自己销毁
public class EquipStrengthSuccess : MonoBehaviour
{
	public UILabel LevelUp;
	public GameObject Crit;
	public float LifeTime = 1.5f;

	public void init(int levels, bool multi)
	{
		LevelUp.text = "+" + levels;
		Crit.SetActive(multi);
		Invoke("on_finish", LifeTime);
	}

	private void on_finish()
	{
		Destroy(gameObject);
	}
}
