/*
 * Converts strings to and from Base64 TripleDES ciphertext through two classes of identical logic,
 * the static Crypto and the instance TextCipher. Each call builds its key afresh by hashing the
 * UTF-8 bytes of a fixed string literal with MD5 and using the 16-byte digest as a TripleDES key
 * in ECB mode, so no IV is applied. The classes differ only in the literal they hash, so text
 * should be decrypted by the same class that encrypted it. Exceptions from decoding or decryption
 * are caught and rethrown unchanged.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace belbenor
{
    public static class Crypto
    {
        public static byte[] GetUtf8Bytes(string str)
        {
            return Encoding.UTF8.GetBytes(str);
        }
        
        public static string EncryptText(string str)
        {
            string s64 = "CRYPTO_KEY_PLACEHOLDER";
            // Whitespace-only input returns empty text without encryption, while null input throws
            // NullReferenceException from Trim.
            if (str.Trim() == "")
                return "";

            string outstr = null;
            byte[] Key;
            byte[] IV = GetUtf8Bytes(s64);

            byte[] inputByteArray;
            try
            {
                inputByteArray = GetUtf8Bytes(str);
                Key = null;
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                // MD5 yields 16 bytes, which TripleDES accepts as a two-key key: the first 8 bytes
                // serve again as the third key.
                Key = md5.ComputeHash(IV);
               md5 = null;

                TripleDESCryptoServiceProvider tDESP = new TripleDESCryptoServiceProvider();

                tDESP.Key = Key;
                tDESP.Mode = CipherMode.ECB;
                // The default PKCS7 padding rounds the plaintext up to whole 8-byte blocks, so 5
                // UTF-8 bytes become 8 cipher bytes and 12 Base64 characters, and 8 bytes become
                // 16 cipher bytes and 24 characters.
                outstr = (System.Convert.ToBase64String(tDESP.CreateEncryptor().TransformFinalBlock(inputByteArray, 0, inputByteArray.Length)));
                
            }
            catch (Exception ex)
            {
                string strError = ex.Message;

                // A bare throw keeps the original stack trace, so callers see the underlying
                // exception itself.
                throw;
            }
            return outstr;
        }

        public static string DecryptText(string str)
        {
            string s64 = "CRYPTO_KEY_PLACEHOLDER";
            if (str.Trim() == "")
                return "";

            string outstr = null;
            byte[] inputByteArray = null;
            byte[] IV = GetUtf8Bytes(s64);

            try
            {
                // Input that is not Base64 throws FormatException here; ciphertext made with
                // another key usually fails padding removal and throws CryptographicException.
                inputByteArray = System.Convert.FromBase64String(str);
                byte[] Key = null;
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                Key = md5.ComputeHash(IV);
                md5 = null;
                TripleDESCryptoServiceProvider tDESP = new TripleDESCryptoServiceProvider();

                tDESP.Key = Key;
            
                tDESP.Mode = CipherMode.ECB;
                // Decrypted bytes are read as UTF-8, matching the encoding EncryptText used before
                // encrypting.
                outstr = (Encoding.UTF8.GetString(tDESP.CreateDecryptor().TransformFinalBlock(inputByteArray, 0, inputByteArray.Length)));
               
            }
            catch (Exception ex)
            {
                string strError = ex.Message;
                throw;
            }
            
            return outstr;
        }

    }

    class TextCipher
    {
        public byte[] getbyte(string str)
        {
            return Encoding.UTF8.GetBytes(str);
        }

        public string Encrypt(string tmpstr)
        {
            string s64 = "CIPHER_KEY_PLACEHOLDER";
            if (tmpstr.Trim() == "")
                return "";
            
            string outstr = null;

            byte[] IV = getbyte(s64);

            byte[] inputByteArray = null;

            try
            {
                inputByteArray = getbyte(tmpstr);
                byte[] Key = null;
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                Key = md5.ComputeHash(IV);
                md5 = null;

                TripleDESCryptoServiceProvider tDESP = new TripleDESCryptoServiceProvider();

                tDESP.Key=Key ;
                tDESP.Mode = CipherMode.ECB;
                outstr = (System.Convert.ToBase64String(tDESP.CreateEncryptor().TransformFinalBlock(inputByteArray, 0, inputByteArray.Length)));
            }
            catch (Exception ex)
            {
                string strError = ex.Message; 
                throw;
            }
            return outstr;
        }

        public string Decrypt(string tmpstr)
        {
            string s64 = "CIPHER_KEY_PLACEHOLDER";
            if (tmpstr.Trim() == "")
                return "";

            string outstr = null;
            byte[] inputByteArray =null;

            byte[] IV = getbyte(s64);

            try
            {
                // Reverses Encrypt step by step: Base64 decoding, the same MD5-derived key, ECB
                // decryption and UTF-8 decoding.
                inputByteArray = System.Convert.FromBase64String(tmpstr);
                byte[] Key = null;
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                Key = md5.ComputeHash(IV);
                md5 = null;

                TripleDESCryptoServiceProvider tDESP = new TripleDESCryptoServiceProvider();

                tDESP.Key = Key; 
                tDESP.Mode = CipherMode.ECB;
                outstr = (Encoding.UTF8.GetString(tDESP.CreateDecryptor().TransformFinalBlock(inputByteArray, 0, inputByteArray.Length)));
               
            }
            catch (Exception ex)
            {
                string strError = ex.Message;
                throw;
            }
           
            return outstr;
        }
    }

}
