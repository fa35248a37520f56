//M_CommonIcon.setUIInfo 的图标类型
public enum ItemType
{
	kGeneral = 4
}
