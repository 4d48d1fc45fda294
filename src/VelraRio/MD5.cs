/*
 * MD5 as the hash helpers use it: the lowercase hex digest of a text's UTF-8 bytes.
 */
using System.Text;

namespace VelraRio
{
	public class MD5
	{
		public static string GetMd5String(string data)
		{
			byte[] digest = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(data));
			StringBuilder hex = new StringBuilder(digest.Length * 2);
			foreach (byte b in digest)
				hex.Append(b.ToString("x2"));
			return hex.ToString();
		}
	}
}
