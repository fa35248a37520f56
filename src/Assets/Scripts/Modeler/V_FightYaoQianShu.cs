/*
 * Holds three labels, Hurt, Sliver and PassRound, for this fight view.
 */
using UnityEngine;

public class V_FightYaoQianShu : ViewBase
{
	public UILabel Hurt;
	public UILabel Sliver;
	public UILabel PassRound;
}
