/*
 * Declares an empty view type that adds nothing beyond ViewBase.
 */
using UnityEngine;

public class V_FightMusic : ViewBase
{
}
