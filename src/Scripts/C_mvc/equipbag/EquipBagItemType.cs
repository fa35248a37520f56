//背包格子/装备详情的来源标记(markTag)
public class EquipBagItemType
{
	public const int equipBag = 1;		//装备背包
	public const int equipDrop = 2;		//阵容里换装备
	public const int squadInfo = 2;		//阵容里看装备详情
	public const int prop = 3;			//道具背包
	public const int treasureEquip = 3;	//背包里看宝物详情
	public const int treausreBag = 4;	//宝物背包
	public const int equipComBine = 5;	//装备碎片(也是碎片的物品类型)
	public const int fashionBag = 6;	//时装背包
}
