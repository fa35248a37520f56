/*
 * Holds the serialized references for the member and audit tabs: buttons, grids, item templates,
 * panels and the audit red dot.
 */
using UnityEngine;
using SimpleJSON;
public class V_GuildMember : MonoBehaviour {
public MVCEventTrigger ReturnBtn;
public MVCEventTrigger OnekeyRejectBtn;
public MVCEventTrigger MembersBtn;
public MVCEventTrigger AuditBtn;
public Transform ItemObj;
public UIGrid Grid;
public Transform JunwuPop;
public GameObject MemberPanel;
public TabButton[] TabBtn;
public GameObject AuditPanel; 
public UIGrid AuditGrid;
public Transform AuditItemObj;
public GameObject AuditRedPoint;
}
