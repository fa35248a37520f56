//sg_code 的文字id
public class LanguageConfigManager
{
	/// <summary>
	/// Each value equals the number in its name; the prefix only groups them.
	/// </summary>
	public const int PROMPT_10001 = 10001;
	public const int SYSTEM_10071 = 10071;
	public const int PROMPT_10100 = 10100;
	public const int BUY_10116 = 10116;
	public const int BUY_10118 = 10118;
	public const int PROMPT_10123 = 10123;
}
