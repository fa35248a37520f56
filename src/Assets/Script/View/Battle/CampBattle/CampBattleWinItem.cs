/*
 * Shows one camp battle win row; setInfo writes the nickname, level and fight score, and tints
 * only the nickname with the given color.
 */
using UnityEngine;

public class CampBattleWinItem : MonoBehaviour {
	public UILabel mNickName;
	public UILabel mLevel;
	public UILabel mFightScore;

    public void setInfo(string nickName, string level, string fightScore, Color nickNameColor)
    {
        mNickName.text = nickName;
        mNickName.color = nickNameColor;
        mLevel.text = level;
        mFightScore.text = fightScore;
    }
}
