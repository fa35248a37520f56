//物品类型(sg_item.type), 也用作 BagParam.bagType
public class HTYPEConst
{
	public const int Weapon = 1;
	public const int Prop = 10;
	public const int Treasure = 11;
}
