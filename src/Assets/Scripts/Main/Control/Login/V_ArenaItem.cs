/*
 * Holds inspector-assigned widget references for one arena list entry: two event-trigger buttons,
 * five labels, a background and paired icon sprite arrays.
 */
using UnityEngine;

public class V_ArenaItem : MonoBehaviour {

    public MVCEventTrigger FightBtn;

    public MVCEventTrigger LineUpBtn;

    public UILabel Level;

    public UILabel Name;

    public UILabel Ranking;

    public UILabel Coin;

    public UILabel Prestige;

    public UISprite Bg;

    public UISprite[] Icons;

    public UISprite[] IconBgs;
}
