/*
 * Advice list references: AdviceItem is the row template cloned into Grid.
 */
using UnityEngine;

public class V_AdviceGroup : MonoBehaviour
{
	public MVCEventTrigger CloseBtn;
	public Transform AdviceItem;
	public UIScrollView ScrollView;
	public UIGrid Grid;

	public MVCEventTrigger AtlasBtn;
}
