using System;
using System.Security.Cryptography;
using System.Text;

namespace EncryptProvider
{
	/// <summary>
	/// Encrypts the settings kept in the registry and hashes the machine string of the
	/// activation check.
	/// </summary>
	public class CP
	{
		static readonly byte[] key = hashString("SqlTools");

		public static byte[] EncryptorString(string text)
		{
			using (Aes aes = Aes.Create())
			{
				byte[] data = Encoding.UTF8.GetBytes(text);
				return aes.CreateEncryptor(key, key).TransformFinalBlock(data, 0, data.Length);
			}
		}

		/// <summary>
		/// Null in, null out: a setting not yet stored comes back null.
		/// </summary>
		public static string DescriptorString(byte[] data)
		{
			if (data == null) return null;
			using (Aes aes = Aes.Create())
			{
				return Encoding.UTF8.GetString(aes.CreateDecryptor(key, key).TransformFinalBlock(data, 0, data.Length));
			}
		}

		public static byte[] hashString(string text)
		{
			using (MD5 md5 = MD5.Create())
			{
				return md5.ComputeHash(Encoding.UTF8.GetBytes(text));
			}
		}
	}

	public class Compare
	{
		public static bool CompareArray(byte[] first, byte[] second)
		{
			if (first == null || second == null || first.Length != second.Length) return false;
			for (int i = 0; i < first.Length; i++)
			{
				if (first[i] != second[i]) return false;
			}
			return true;
		}

		/// <summary>
		/// Two-digit hex bytes joined by '-', as getInfo reads them back.
		/// </summary>
		public static string ArrayToHexString(byte[] data)
		{
			return BitConverter.ToString(data);
		}
	}
}
