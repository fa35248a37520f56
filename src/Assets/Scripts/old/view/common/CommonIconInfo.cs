//M_CommonIcon.setUIInfo 的图标类型
public class CommonIconInfo
{
	public const int HeroIcon = 4;
}
