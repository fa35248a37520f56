/*
 * Declares an empty view type that adds nothing to ViewBase.
 */
using UnityEngine;

public class V_FightFx : ViewBase
{
}
