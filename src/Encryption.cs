/*
 * Encrypts and decrypts strings with Rijndael in CBC mode, and produces a hex MD5 digest. Encrypt
 * and Decrypt each derive a 256-bit key from the given passwordHash and the fixed salt, and both
 * use the fixed IV. Text therefore decrypts only with the same passwordHash it was encrypted with.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using System.IO;

public static class Encryption  
{
	#region AES Encryption

	private static readonly string saltKey = "SALT_PLACEHOLDER";
	private static readonly string ivKey="IV_PLACEHOLDER16";
	 
		
	public static string Encrypt(string plainText,string passwordHash)
	{
		byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes (plainText);

		byte[] keyBytes = new Rfc2898DeriveBytes(passwordHash, Encoding.ASCII.GetBytes(saltKey)).GetBytes(256 / 8);
		
		// Zero padding fills the last 16-byte block with nul bytes. Decrypt removes them by
		// trimming rather than through a padding mode.
		RijndaelManaged symmetricKey = new RijndaelManaged
		{
			Mode = CipherMode.CBC,
			Padding = PaddingMode.Zeros
		};
		
		ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, Encoding.ASCII.GetBytes(ivKey));
		
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
			{
				cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
				// FlushFinalBlock writes the padded last block, so it must run before the buffer
				// is copied out.
				cryptoStream.FlushFinalBlock();
				byte[] cipherTextBytes = memoryStream.ToArray();
				cryptoStream.Close();
			
			return System.Convert.ToBase64String (cipherTextBytes);
			}
		}
	}

	public static string Decrypt(string encryptedText,string passwordHash)
	{
		
		
        byte[] cipherTextBytes = System.Convert.FromBase64String(encryptedText);
        byte[] keyBytes = new Rfc2898DeriveBytes(passwordHash, Encoding.ASCII.GetBytes(saltKey)).GetBytes(256 / 8);
        var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.None };

        var decryptor = symmetricKey.CreateDecryptor(keyBytes, Encoding.ASCII.GetBytes(ivKey));
        var memoryStream = new MemoryStream(cipherTextBytes);
        var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
        byte[] plainTextBytes = new byte[cipherTextBytes.Length];

        int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
        memoryStream.Close();
        cryptoStream.Close();
        // Strips the trailing nul padding. Plaintext that itself ended in nul characters loses
        // those characters too.
        return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount).TrimEnd("\0".ToCharArray());
	}

	
	#endregion
	#region MD5 Encription
	
	public static string PHPMd5Sum(string strToEncrypt)
	{
		UTF8Encoding ue = new UTF8Encoding();
		byte[] bytes = ue.GetBytes(strToEncrypt);
		
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] hashBytes = md5.ComputeHash(bytes);
		
		string hashString = string.Empty;
		for (int i = 0; i < hashBytes.Length; i++)
		{
			// Each byte becomes lowercase hex padded to two digits, so 10 gives "a" and then "0a".
			// Sixteen bytes give 32 characters.
			hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}
		return hashString.PadLeft(32, '0');
	}
	#endregion
}
