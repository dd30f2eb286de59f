/*
 * Encrypts and decrypts strings with Rijndael in CBC mode and returns Base64 ciphertext. Both
 * directions derive a 32-byte key from the passphrase and use the same fixed initialization
 * vector. As a result, the same plaintext and passphrase always produce the same ciphertext.
 * Decrypt only reverses output from Encrypt made with the same passphrase; any other input fails
 * at Base64 decoding or padding removal.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Launcher
{
    class SecureStringManager
    {
        // Initialization vector
        private const string initVector = "tu89geji340t89u2";
        // This constant is used to determine the keysize of the encryption algorithm.
        private const int keysize = 256;
        public static string Encrypt(string plainText, string passPhrase)
        {
            var initVectorBytes = Encoding.UTF8.GetBytes(initVector);
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            var password = new PasswordDeriveBytes(passPhrase, null);
            // keysize / 8 gives 256 / 8 = 32 bytes. With a null salt, the key depends only on the
            // passphrase.
            var keyBytes = password.GetBytes(keysize / 8);
            var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC };
            var encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);
            var memoryStream = new System.IO.MemoryStream();
            var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
            cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
            // FlushFinalBlock pads and writes the last block. Without it the ciphertext would be
            // cut short and would not decrypt.
            cryptoStream.FlushFinalBlock();
            var cipherTextBytes = memoryStream.ToArray();
            memoryStream.Close();
            cryptoStream.Close();
            return Convert.ToBase64String(cipherTextBytes);
        }
        public static string Decrypt(string cipherText, string passPhrase)
        {
            var initVectorBytes = Encoding.ASCII.GetBytes(initVector);
            var cipherTextBytes = Convert.FromBase64String(cipherText);
            var password = new PasswordDeriveBytes(passPhrase, null);
            var keyBytes = password.GetBytes(keysize / 8);
            var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC };
            var decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);
            var memoryStream = new System.IO.MemoryStream(cipherTextBytes);
            var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
            // Padding only adds bytes, so a buffer the size of the ciphertext fits the plaintext.
            // Only the count actually read is decoded.
            var plainTextBytes = new byte[cipherTextBytes.Length];
            var decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
            memoryStream.Close();
            cryptoStream.Close();
            return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
        }
    }
}
