/*
 * The single texture that M_GeneralPic loads a hero portrait into.
 */
using UnityEngine;

public class V_GeneralPic : MonoBehaviour {
    public UITexture HeroPic = null;
}
