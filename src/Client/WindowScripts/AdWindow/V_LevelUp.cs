/*
 * Holds the level-up window's scene references: confirm and three shortcut buttons, plus level and
 * lineup-tip labels.
 */
using UnityEngine;

public class V_LevelUp : MonoBehaviour
{
    public MVCEventTrigger ConfirmBtn;
    public UILabel Level;
    public UILabel LineupTips;
    public GameObject LevelRewardObj;
    public MVCEventTrigger ArenaBtn;
    public MVCEventTrigger FightingBtn;
    public MVCEventTrigger PlunderBtn;
}
