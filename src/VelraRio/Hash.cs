/*
 * Builds MD5-based strings for signing requests. Create returns MD5.GetMd5String's result, or an
 * empty string if it throws. Check compares that result with a key. GetCustomHash hashes twice a
 * string made of the data, the current Unix seconds and a fixed salt, and returns the digest with
 * the timestamp so another party can rebuild it. MD5CryptoServiceProvider adds only a public
 * constructor to MD5.
 */
using System;
using System.Security.Cryptography;

namespace VelraRio
{
	/// <summary>
	/// Algorithms computed on the data of certain length.
	/// </summary>
	public static class Hash
	{
		private const string hashType = "MD5";

		/// <summary>
		/// The hash salt.
		/// </summary>
		private const string salt = "light";

		/// <summary>
		/// Create specified hash from given dataString.
		/// </summary>
		public static string Create(string DataString)
		{
			try
			{
				// Any exception becomes an empty string, so Check reports a match for an empty key
				// when hashing fails.
				return MD5.GetMd5String(DataString);
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// True if specified key is the same as Create(DataString)
		/// </summary>
		public static bool Check(string DataString, string key)
		{
			return Hash.Create(DataString) == key;
		}

		/// <summary>
		/// Gets the custom hash.
		/// </summary>
		/// <returns>The custom hash.</returns>
		/// <param name="dataString">Data string.</param>
		public static CustomHash GetCustomHash(string dataString)
		{
			int timestamp = GetUnixTime();

			string secretKey;
			string time;
			time = timestamp.ToString();
			// For data "abc" at time 1000, the input is "abc1000" followed by the salt. It is
			// hashed, and the hash is hashed again.
			secretKey = Hash.Create(Hash.Create(dataString + timestamp + salt));
			return new CustomHash { hash = secretKey, time = time };
		}

		/// <summary>
		/// Gets the unix time.
		/// </summary>
		/// <returns>The unix time.</returns>
		public static int GetUnixTime()
		{
			// Whole seconds since 1970-01-01 UTC, with the fraction truncated by the Int32 cast.
			return (Int32)(DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1))).TotalSeconds;
		}
	}

}

namespace VelraRio
{
	/// <summary>
	/// MD5 hash provider.
	/// </summary>
	public class MD5CryptoServiceProvider : MD5
	{
		public MD5CryptoServiceProvider()
		{
		}
	}
}
