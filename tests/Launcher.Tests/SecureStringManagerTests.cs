/*
 * Checks that SecureStringManager.Encrypt and Decrypt round-trip text only when both use the same
 * passphrase, and that a different passphrase makes Decrypt throw.
 */
using System;
using Xunit;

namespace Launcher.Tests
{
    public class SecureStringManagerTests
    {
        [Fact]
        public void Decrypt_gives_back_the_encrypted_text_only_with_the_same_passphrase()
        {
            // Accented characters and a length over one block exercise multi-byte encoding and
            // multi-block padding.
            const string text = "Olá, señor! Ação longer than one AES block of sixteen bytes.";

            string cipherText = SecureStringManager.Encrypt(text, "pass phrase");

            Assert.NotEqual(text, cipherText);
            Assert.Equal(text, SecureStringManager.Decrypt(cipherText, "pass phrase"));
            Assert.ThrowsAny<Exception>(() => SecureStringManager.Decrypt(cipherText, "other phrase"));
        }
    }
}
