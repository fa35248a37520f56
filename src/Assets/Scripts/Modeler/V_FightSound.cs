/*
 * Declares an empty ViewBase subclass with no fields or methods.
 */
using UnityEngine;

public class V_FightSound : ViewBase
{
}
