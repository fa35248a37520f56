/*
 * Inspector references for a soul list screen: return trigger, grid and item template.
 */
using UnityEngine;

public class V_SoulList : MonoBehaviour
{
	public MVCEventTrigger ReturnBtn;

	public UIGrid SoulListGrid;

	public Transform SoulItemT;
}
