/*
 * Holds references for the mystical people window: a preview panel with its grid, jadesoul label
 * and buy forever button, an opened panel with remaining time, refresh and jadesoul labels, and
 * the exchange item grid.
 */
using UnityEngine;

public class V_MysticalPeople : ViewBase {

    public Transform TipPanel;
    public Transform PreviewPanel;
    public Transform HasOpenPanel;
    public MVCEventTrigger BuyForeverBtn;
    public MVCEventTrigger RefreshBtn;
    public Transform RewardMC;
    public Transform PreviewItem;
    public UIScrollView PreviewScrollView;
    public UIGrid PreviewGrid;
    public UILabel PreviewJadesoul;
    public MVCEventTrigger PreviewBuyForeverBtn;
    public Transform OpenLeftTimePanel;
    public UILabel OpenLeftTime;
    public UILabel OpenRefreshTime;
    public UILabel OpenJadesoul;
    public Transform Item;
    public UIScrollView ScrollView;
    public UIGrid Grid;
}
