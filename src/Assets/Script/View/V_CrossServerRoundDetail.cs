using UnityEngine;

public class V_CrossServerRoundDetail : MonoBehaviour
{
	/// <summary>
	/// 四个查看详情按钮
	/// </summary>
	public MVCEventTrigger[] seeFight;

	/// <summary>
	/// 关闭按钮
	/// </summary>
	public MVCEventTrigger closeBtn;
}
