/*
 * Holds the scene references M_LevelTurntable reads: buttons, level and spin-count labels, icon
 * slots and template, arrow, selection effect, input blocker and reward template.
 */
using UnityEngine;

public class V_LevelTurntable : MonoBehaviour
{
    public MVCEventTrigger CloseBtn;
    public MVCEventTrigger RewardBtn;
    public MVCEventTrigger RunBtn;
    public UILabel PerLevel;
    public UILabel LeftCount;
    public UILabel NextLevel;
    public Transform[] ItemParents;
    public Transform IconItem;

    public Transform Arror;
    public Transform SelectEffect;

    public GameObject UnClickObj;
    
    public Transform RewardMC;
}
