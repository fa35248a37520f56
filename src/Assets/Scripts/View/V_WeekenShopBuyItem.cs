/// <summary>
/// References for one buy row. Gray greys the row, and ChangeBtn's collider is disabled once the
/// row's max reaches zero.
/// </summary>
public class V_WeekenShopBuyItem : ViewBase
{
    public UILabel Name;
    public UILabel Count;
    public UILabel Max;
    public UILabel NeedType;
    public UILabel NeedCost;
    public UISprite NeedTypeIcon;
    public UISprite Icon;
    public MVCEventTrigger IconBtn;
    public MVCEventTrigger ChangeBtn;
    public GrayColor Gray;

    public V_WeekenShopBuyItem()
    {
    }
}
