/// <summary>
/// 宠物界面 --> 宠物物品中转金币  铜钱 宝石 
/// </summary>
public class M_PetFoodsItem : ModelBase {
	
	public V_PetFoodsItem Viewer;
	public C_PetFoodsItem Controler;

	/// <summary>
	/// Item definition looked up by item id in setGoodsInfo, or passed in directly to setUIInfo.
	/// </summary>
	private SimpleJSON.JSONNode iconInfo;
	
	private int iconType;

	private int foodsServerId;

	private int foodsId;

	private int petServerId;

	private int user_item_id;


	public M_PetFoodsItem()
	{
		
	}
	
	public void init() {
		Viewer.IconBtn.onClick.Add(new EventDelegate( this,"on_click", new EventData(this, null)));
	}
	
	public void Destroy() {
		
	}

	public void on_click(EventData e)
	{
		// Sends code 26-6 with the pet id and bag entry id from the last setGoodsInfo call; both
		// are 0 before that call.
		SimpleJSON.JSONNode _jAll = new SimpleJSON.JSONClass();
		_jAll["code"] = "26-6";
		_jAll["data"] = new SimpleJSON.JSONClass();
		_jAll["data"]["user_pet_id"].AsInt = petServerId;
		_jAll["data"]["user_item_id"].AsInt = user_item_id;
		_root.NetProxyInc.send_to_socket_php(_jAll, true);
	}

	public void setUIInfo(int type, string icon, string iconbg, int stars, string name, string count, SimpleJSON.JSONNode mInfo = null)
	{
		iconType = type;
		Viewer.Icon.spriteName = icon;
		Viewer.IconBg.spriteName = iconbg;
		// setGoodsInfo passes the item's sellexp here, so 50 displays as "+50".
		Viewer.PlusNum.text = "+" + name;
		Viewer.Nums.text = count;
		iconInfo = mInfo;
	}

	public void setGoodsInfo(Goods foods, int _petServerId)
	{
		petServerId = _petServerId;
		foodsId = foods.getItemId();
		user_item_id = foods.getId();
		// If no definition is found, the view stays unchanged but the ids are still stored, so a
		// click still sends them.
		iconInfo = _root.BagDataInc.getItemInfoById(foodsId.ToString());
		if (iconInfo != null) {
			int _stars = iconInfo["stars"].AsInt;
			string bgIcon = ColorBgUtil.getBgColor1ByIndex(foods.getColor ());
			setUIInfo(3, iconInfo["icon1"], bgIcon, _stars, iconInfo["sellexp"].AsInt.ToString(),foods.getCount().ToString(), iconInfo);
		}
	}
}
