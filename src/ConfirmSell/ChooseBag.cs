/// <summary>
/// Holds the state of one reward option in a pick-one reward list: the raw reward string, the
/// option's position index, the id of the bag entry being used, a selected flag, and the two
/// buttons that show the unselected and selected look. M_ChooseInReward.setInfo fills the index,
/// reward and item id. unActiveOtherBtn and on_GetTheRewardBtn_click read the flag and the buttons.
/// </summary>
public class ChooseBag {

    private string rewardStr;
    private int index;
    private bool isSelected;

    private string item_id;

    MVCEventTrigger UnActived_SingleSelectBtn;
    MVCEventTrigger EnActived_SingleSelectBtn;

    public ChooseBag()
    {
    }

    public void setReward(string reward)
    {
        this.rewardStr = reward;
    }

    public string getReward()
    {
        return this.rewardStr;
    }

    public void setIndex(int index)
    {
        this.index = index;
    }

    public int getIndex()
    {
        return this.index;
    }

    public void setIsSelected(bool select)
    {
        isSelected = select;
    }

    public bool IsSelected()
    {
        return this.isSelected;
    }

    public void setItemId(string id)
    {
        this.item_id = id;
    }

    public string getItemId()
    {
        return this.item_id;
    }

    public void setUnActivedBtn(MVCEventTrigger btn)
    {
        this.UnActived_SingleSelectBtn = btn;
    }

    public MVCEventTrigger getUnActivedBtn()
    {
        return this.UnActived_SingleSelectBtn;
    }

    public void setEnActivedBtn(MVCEventTrigger btn)
    {
        this.EnActived_SingleSelectBtn = btn;
    }

    public MVCEventTrigger getEnActivedBtn()
    {
        return this.EnActived_SingleSelectBtn;
    }
}
