/*
 * Close trigger, row template and grid that M_GeneralAchi clones achievement rows into.
 */
using UnityEngine;

public class V_GeneralAchi : MonoBehaviour
{
    public MVCEventTrigger CloseBtn = null;
    public Transform AchiItem = null;
    public UIGrid ItemGrid = null;
}
