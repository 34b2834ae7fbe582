/*
 * Encrypts and decrypts strings with Rijndael in CBC mode, using a key derived from the passphrase
 * constant and a fixed IV. Encrypt turns UTF-8 text into Base64 ciphertext, and Decrypt reverses
 * those steps in the opposite order. Each call derives the key again and keeps no state between
 * calls, so Decrypt can only undo Encrypt while both use the same passphrase, key size and IV.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;


namespace AssemblyCSharp{
	public static class StringCipher
	{
		// Passphrase from which the key is derived.
		private const string pPhrase = "YOUR_PASSPHRASE_HERE";
		
		// This constant is used to determine the keysize of the encryption algorithm.
		private const int keysize = 256;
		
		// The IV must be 16 bytes long.
		private static readonly byte[] initVectorBytes = Encoding.ASCII.GetBytes("YOUR16CHARIVHERE");

		// Encrypt a string. Return a Base64 cipher text
		public static string Encrypt(string plainText)
		{
			byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);
			// A null salt means the same passphrase always yields the same key bytes, which is
			// what lets Decrypt rebuild the key Encrypt used.
			PasswordDeriveBytes password = new PasswordDeriveBytes(pPhrase, null);
			// 256 / 8 = 32 bytes, so Rijndael gets a 256-bit key.
			byte[] keyBytes = password.GetBytes(keysize / 8);
			using (RijndaelManaged symmetricKey = new RijndaelManaged())
			{
				symmetricKey.Mode = CipherMode.CBC;
				using (ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes))
				{
					using (MemoryStream memoryStream = new MemoryStream())
					{
						using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
						{
							cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
							// FlushFinalBlock pads and writes the last block; without it ToArray
							// would return the ciphertext without its final block.
							cryptoStream.FlushFinalBlock();
							byte[] cipherTextBytes = memoryStream.ToArray();
							return Convert.ToBase64String(cipherTextBytes);
						}
					}
				}
			}
		}
		
		// Decrypt a Base64 cipher text. Return the plain text
		public static string Decrypt(string cipherText)
		{
			// Input that is not valid Base64 throws FormatException here, before any decryption.
			byte[] cipherTextBytes = Convert.FromBase64String(cipherText);
			PasswordDeriveBytes password = new PasswordDeriveBytes(pPhrase, null);
			byte[] keyBytes = password.GetBytes(keysize / 8);
			using (RijndaelManaged symmetricKey = new RijndaelManaged())
			{
				symmetricKey.Mode = CipherMode.CBC;
				using (ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes))
				{
					using (MemoryStream memoryStream = new MemoryStream(cipherTextBytes))
					{
						using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
						{
							// Padding only adds bytes, so a buffer the size of the ciphertext is
							// large enough for the plaintext.
							byte[] plainTextBytes = new byte[cipherTextBytes.Length];
							int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
							// Only the decrypted byte count is decoded, so unused zero bytes at
							// the end of the buffer are not turned into characters.
							return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
						}
					}
				}
			}
		}
	}
}
