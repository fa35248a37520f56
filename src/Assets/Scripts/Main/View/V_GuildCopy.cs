/*
 * Holds the serialized references for the guild copy screen: buttons, labels for currency, level
 * and attempts, item and point templates, the grid and popups.
 */
using UnityEngine;
using SimpleJSON;
public class V_GuildCopy : MonoBehaviour {
public MVCEventTrigger ReturnBtn;
public MVCEventTrigger AddFightTimesBtn;
public UILabel PersonalContribute;
public UILabel Coin;
public UILabel Gold;
public UILabel CopyLevel;
public UILabel BulidExp;
public UILabel NextLevelNeed;
public UILabel LeftTimes;
public UILabel AssistTimes;
public Transform CopyItem;
public Transform CopyPoint;
public Transform CopyPoint_Captain;
public UIGrid Grid;
public Transform TipsPanel;
public Transform RewardWindow;
		
}
