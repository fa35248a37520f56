/*
 * References for one settlement row; M_FightSettlementItem fills the labels, sets ExpProgress
 * width from 0 to 188 and clones RewardMC into Grid for each item reward.
 */
using UnityEngine;

public class V_FightSettlementItem : MonoBehaviour
{
    public UILabel Counts;
    public UILabel Coin;
    public UILabel HeroSoul;
    public UILabel Exp;
    public UILabel Level;
    public UISprite ExpProgress;
    public GameObject LevelUpObj;
    public UISprite Bg;
    public GameObject RewardItemObj;
    public UIGrid Grid;
    public Transform RewardMC;
}
