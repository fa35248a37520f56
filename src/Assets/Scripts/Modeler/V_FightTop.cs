/*
 * Declares an empty view type; all of its behavior comes from ViewBase.
 */
using UnityEngine;

public class V_FightTop : ViewBase
{
}
