/*
 * View for the common tips popup; M_CommonTipsPanel writes the tip and button label and moves or
 * hides the buttons by panel type.
 */
using UnityEngine;

/// <summary>
/// View
/// </summary>
public class V_CommonTipsPanel:MonoBehaviour
{
    public MVCEventTrigger ConfirmBtn;
    public MVCEventTrigger CancelBtn;
    public UILabel Tips;
    public UISprite ButtonSprite;
    public UILabel ButtonLabel;

}
