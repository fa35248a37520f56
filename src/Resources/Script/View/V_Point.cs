/*
 * References for one stage node, filled by M_Point.setInfo; IconBtn is the button whose click
 * sends the node's index.
 */
using UnityEngine;

public class V_Point : MonoBehaviour
{
    public UISprite Icon;
    public UILabel Name;
    public UISprite Bg;
    public MVCEventTrigger IconBtn;
    public UISprite[] Stars;
    public UIGrid Grid;
    public GameObject NewPointEffect;//当前第一次进入的可挑战节点
    public UISprite BossTag;
}
