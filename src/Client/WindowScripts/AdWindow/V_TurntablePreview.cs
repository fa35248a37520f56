/*
 * Holds the preview window's close button, grid, row template and scroll view.
 */
using UnityEngine;

public class V_TurntablePreview : MonoBehaviour
{
    public MVCEventTrigger CloseBtn;
    public UIGrid Grid;
    public Transform LevelRewardItem;
    public UIScrollView ScrollView;
}
