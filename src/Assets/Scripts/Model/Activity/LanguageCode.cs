//sg_code 的文字id
public class LanguageCode
{
	/// <summary>
	/// Each constant's value is the number in its name.
	/// </summary>
	public const int TYPE1019 = 1019;
	public const int TYPE1022 = 1022;
	public const int TYPE1028 = 1028;
}
