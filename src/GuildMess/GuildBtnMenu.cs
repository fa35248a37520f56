/*
 * Holds the guild screen's five buttons and three red-point markers for other scripts to wire.
 */
using UnityEngine;

public class GuildBtnMenu : MonoBehaviour
{
    public MVCEventTrigger CloseBtn;
    public MVCEventTrigger ManagerBtn;
    public MVCEventTrigger MembersBtn;
    public MVCEventTrigger ChatBtn;
    public MVCEventTrigger DynamicBtn;
    public GameObject MembersRedPoint;
    public GameObject ChatRedPoint;
    public GameObject DynamicRedPoint;
}
