/// <summary>
/// References for one reward cell: name, count, icon, icon border and the icon button.
/// </summary>
public class V_WeekenShopItem : ViewBase
{
    public UILabel Name;
    public UILabel Count;
    public UISprite Icon;
    public UISprite IconBorder;

    public MVCEventTrigger IconBtn;

    public V_WeekenShopItem()
    {
    }
}
