/*
 * Holds only the close trigger for its panel.
 */
using UnityEngine;

public class V_CrossServerFightDescription : MonoBehaviour
{
	public MVCEventTrigger closeBtn;
}
