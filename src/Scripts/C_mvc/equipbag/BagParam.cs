//背包当前页签, 出售界面据此取物品
public class BagParam
{
	public static int bagType = HTYPEConst.Weapon;

	//userinfo 里 bagsize/bagbuy 的键, 按各背包页签顺序
	public static string[] BagBtnType = { "props", "treasures" };
	public static string[] EquipBagBtnType = { "equips", "debris", "fashions" };
	public static string[] HeroBagBtnType = { "heroes" };
}
