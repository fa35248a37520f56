/*
 * With loop true nothing is scheduled, so the caller must destroy the object itself.
 */
using UnityEngine;

//将魂强化的特效, loop 为 false 时播完自己销毁
public class StrengthAnimation : MonoBehaviour
{
	public float LifeTime = 1f;

	public void init(bool loop)
	{
		if (!loop)
		{
			Invoke("on_finish", LifeTime);
		}
	}

	private void on_finish()
	{
		Destroy(gameObject);
	}
}
