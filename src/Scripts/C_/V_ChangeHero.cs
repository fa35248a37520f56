/*
 * Scene references for the hero change view: return button, item template and item parent.
 */
using UnityEngine;

public class V_ChangeHero : MonoBehaviour {

    public MVCEventTrigger ReturnBtn;
    public Transform ItemObj;
    public Transform ItemGroup;
}
