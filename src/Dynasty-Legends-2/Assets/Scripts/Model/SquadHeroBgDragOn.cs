/*
 * Copies Target's world position each LateUpdate, after Update has moved it.
 */
using UnityEngine;

//武将底框跟着目标(滚动列表里的武将图)移动; 没有武将时目标为 NoneObj
public class SquadHeroBgDragOn : MonoBehaviour
{
	public Transform Target;

	void LateUpdate()
	{
		if (Target != null)
		{
			transform.position = Target.position;
		}
	}
}
