/*
 * Holds the login screen's references: the game and area-list buttons, the last-login labels,
 * per-entry area-list arrays, a scroll view with a grid, and the AreaItem template. It has no
 * logic.
 */
using UnityEngine;

public class V_Login : MonoBehaviour {
	public MVCEventTrigger GameBtn;
	public MVCEventTrigger AreaListBtn;
	public MVCEventTrigger AreaListCloseBtn;
    public UILabel LastLogin;
	public UISprite LastLoginTag;
	public GameObject AreaListObj;
	public UILabel AreaListLastLogin;
	public MVCEventTrigger[] AreaListLastBtn;
	public UISprite[] AreaListLastRoleIcon;
	public UILabel[] AreaListLastRoleName;
	public GameObject[] AreaListLastCreateObj;
    public Transform CreateEffect;
    public UIScrollView ScrollView;
    public UIGrid Grid;
    public Transform AreaItem;
}
