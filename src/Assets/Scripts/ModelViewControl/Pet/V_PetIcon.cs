/*
 * Holds one pet icon's name label, picture, background and click button.
 */
using UnityEngine;

public class V_PetIcon : MonoBehaviour {

    public UILabel PetName;
    public UISprite PetPic;
    public UISprite PetBg;
    public MVCEventTrigger PetBtn;
}
