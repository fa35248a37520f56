/*
 * One day button in the recharge gift preview strip. init sets its day number, and a click sends
 * that day to the C_RechargeGift controller's previewListOnClick.
 */
using UnityEngine;

public class RechargeGiftPreviewItem : MonoBehaviour
{
    private MainCore _root;
    public UILabel Day;
    public MVCEventTrigger Btn;
    private int day;

    private void Awake()
    {
        _root = SceneConfig.instance()._root;
        Btn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, null)));
    }

    public void init(int day)
    {
        Day.text = day + "";
        this.day = day;
    }

    private void on_click()
    {
        _root.MVCManagerInc.send("C_RechargeGift", "previewListOnClick", day);
    }
}
