/*
 * Holds the level sprites and intro label for one VIP level row.
 */
using UnityEngine;

public class V_VipLevelDes : MonoBehaviour {
    public UISprite VipLevel, VipLevel1;
    public UILabel LevelDes;
}
