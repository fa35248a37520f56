/*
 * Inspector references for the reward mailbox: row template, scroll view, buttons, instruction
 * panel and reward window template, all read by M_RewardCenter.
 */
using UnityEngine;

public class V_RewardCenter : ViewBase
{
    public Transform Item;
    public UIScrollView ScrollView;
    public MVCEventTrigger CloseBtn;

    public GameObject InstructionPanel;
    public MVCEventTrigger InstructionCloseBtn;
    public UILabel InstructionContent;
    public UILabel InstructionDay;

    public Transform RewardWindow;
    public MVCEventTrigger MoreBtn;
    public MVCEventTrigger ReceiveAllBtn;
}
