/*
 * Row widgets that M_FavorLevelPlus fills and recolors: number, type, value and sprite.
 */
using UnityEngine;

public class V_FavorLevelPlus : MonoBehaviour
{
    public UISprite Bg = null;
    public UILabel Num = null;
    public UISprite Red = null;
    public UISprite Gray = null;
    public UILabel Type = null;
    public UILabel Value = null;
}
