/*
 * Scene references for the gift reward preview: close button, reward item template, scroll list
 * and VIP label.
 */
using UnityEngine;

public class V_GiftPreview: MonoBehaviour
{
    public MVCEventTrigger CloseBtn;
    public Transform RewardItem;
    public UIScrollView ScrollView;
    public UIGrid Grid;
    public UILabel VipLevel;
}
