/*
 * Hashes a string's UTF-8 bytes with MD5 and returns lowercase hex.
 */
using System.Text;

//消息签名用的 md5: 32位小写十六进制
public class MD5
{
	public static string create(string str)
	{
		byte[] hash = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(str));
		return System.Convert.ToHexString(hash).ToLowerInvariant();
	}
}
