//图鉴里的一项
public class ItemInfo
{
	public string id;
	public string name;
	public string headPic;
	/// <summary>
	/// Kept as text; parse it before comparing or doing arithmetic.
	/// </summary>
	public string stars;
	public string color;
	public string type;
	public bool isHas;
	public int heromark;
	public int suit_id;
}
