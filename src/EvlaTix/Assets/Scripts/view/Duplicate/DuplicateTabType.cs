//副本页签
public enum DuplicateTabType
{
	/// <summary>
	/// ELITE, at 0, is the enum's default value.
	/// </summary>
	ELITE = 0,
	NORMAL = 1,
	ACTIVE = 2
}
