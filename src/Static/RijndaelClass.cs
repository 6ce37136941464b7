/*
 * Encrypts strings with RijndaelManaged: EncryptIt writes the text as UTF-8 through a CryptoStream
 * and returns Base64, and DecryptIt reverses each step. Both build the key and IV from the two
 * static strings as UTF-8 bytes, so those strings must keep their value for earlier ciphertext to
 * decrypt.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace BrileVo.Common.Static {
    public static class RijndaelClass
    {
        private static string _passPhrase = "REPLACE_WITH_32_CHAR_PASSPHRASE_";
        private static string _saltValue = "REPLACE_16_CHARS";
      

        public static string EncryptIt(string s)
        {
            Encoding encoder = Encoding.UTF8;
            // The key is the passphrase's UTF-8 bytes, so their count must be a key size Rijndael
            // accepts (16, 24 or 32 bytes) or CreateEncryptor throws.
            byte[] myKey = encoder.GetBytes(_passPhrase);
            byte[] myIvZ = encoder.GetBytes(_saltValue);

            // Encrypt string using Rijndael            
            string EncryptedString;

            RijndaelManaged rijndaelCSP = new RijndaelManaged();
            // ECB encrypts each 16-byte block on its own; Zeros pads the last block with zero
            // bytes, e.g. a 5-byte text becomes one 16-byte block, 24 Base64 characters.
            rijndaelCSP.Mode = CipherMode.ECB;
            rijndaelCSP.Padding = PaddingMode.Zeros;

            using (MemoryStream msEncrypt = new MemoryStream())
            {
                using (ICryptoTransform encryptor = rijndaelCSP.CreateEncryptor(myKey, myIvZ))
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(s);
                        }
                    }
                }
                // Read only after the writer and CryptoStream are disposed, since disposing
                // flushes the final padded block into the memory stream.
                EncryptedString = Convert.ToBase64String(msEncrypt.ToArray());
            }

            rijndaelCSP.Clear();

            return EncryptedString;
        }

        public static string DecryptIt(string s)
        {
            Encoding encoder = Encoding.UTF8;
            byte[] myKey = encoder.GetBytes(_passPhrase);
            byte[] myIvZ = encoder.GetBytes(_saltValue);

            // Decrypt string using Rijndael            
            string DecryptedString;
            
            RijndaelManaged rijndaelCSP = new RijndaelManaged();
            rijndaelCSP.Mode = CipherMode.ECB;
            rijndaelCSP.Padding = PaddingMode.Zeros;
            
            // Text that isn't valid Base64 makes FromBase64String throw a FormatException before
            // any decryption.
            using (MemoryStream msDecrypt = new MemoryStream(Convert.FromBase64String(s))) 
            {
                using (ICryptoTransform decryptor = rijndaelCSP.CreateDecryptor(myKey, myIvZ)) 
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read)) 
                    {
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt)) 
                        {
                            // Zero padding fills the last block; the padding is not part of the text.
                            DecryptedString = srDecrypt.ReadToEnd().TrimEnd('\0');
                        }
                    }
                }
            }

            rijndaelCSP.Clear();

            return DecryptedString;
        }
    }
}
