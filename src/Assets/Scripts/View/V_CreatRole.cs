/*
 * Holds the role-creation screen's references: gender buttons and their display objects, the
 * nickname input, and the random and create triggers.
 */
using UnityEngine;

public class V_CreatRole : MonoBehaviour {
	public MVCEventTrigger[] GenderBtn;
	public GameObject[] GenderShowObjs;
	public GameObject[] GenderSelectObjs;
    public UIInput NickName;
    public MVCEventTrigger RandomBtn;
    public MVCEventTrigger CreatBtn;
    public Transform SelectRoleObj;
}
