public class KAPPGood
{
	//属性类型: 统帅、武力、智力, 数值按百倍存
	public enum Attribute
	{
		BOUTS = 6,
		JINGZHI = 7,
		PARRY = 8
	}
}
