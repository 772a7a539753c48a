/*
 * Encrypts and decrypts strings with TripleDES in ECB mode, keyed by the MD5 hash of
 * SharedState.myname. Tome turns UTF-8 text into Base64 ciphertext, and Toming reverses it. Both
 * methods read the shared name on every call, so text round-trips only while that name is
 * unchanged. Whitespace-only input returns an empty string in both directions.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using SharedLib;

namespace belbenor
{
    class Print
    {
        /// <summary>
        /// 将string转换成bytes
        /// </summary>
        public  byte[] getbyte(string str)
        {
            // UTF-8 here matches the UTF-8 decode in Toming, so non-ASCII text round-trips.
            return System.Text.Encoding.UTF8.GetBytes(str);
        }


        /// <summary>
        /// 加密
        /// </summary>
        public string Tome(string tmpstr)
        {
            string keyname = SharedState.myname;

            string resultstr = "";
            // Whitespace-only input returns "" without encryption, while other text is encrypted
            // untrimmed. A null argument throws at Trim.
            if (tmpstr.Trim() == "")
            {

                return "";
            }
            else
            {
                byte[] key = getbyte(keyname); //密钥
                try
                {
                    byte[] buffer = getbyte(tmpstr);
                    byte[] md5Buffer = null;
                    MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                    // MD5 gives a 16-byte digest, which TripleDES accepts as a two-part key. No IV
                    // is set, because ECB mode does not use one.
                    md5Buffer = md5.ComputeHash(key);
                    md5 = null;
                    TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
                    des.Key = md5Buffer;
                    des.Mode = CipherMode.ECB;
                    ICryptoTransform desEncrypt = des.CreateEncryptor();
                    // With the default PKCS7 padding, output grows to the next 8-byte block. For
                    // example, 5 bytes of text become 8 cipher bytes (12 Base64 characters), while
                    // exactly 8 bytes become 16.
                    resultstr = Convert.ToBase64String(desEncrypt.TransformFinalBlock(buffer, 0, buffer.Length));


                }
                catch(Exception ex)
                {
                    string  s = ex.Message;
                    throw;
                }
            }
            return resultstr;
        }

        /// <summary>
        /// 解密
        /// </summary>
        public string Toming(string tmpstr)
        {
            string keyname = SharedState.myname;
            string rs = "";
            byte[] rsbyte = null;
            if (tmpstr.Trim() == "")
            {
                return "";
            }
            else
            {
                byte[] key = getbyte(keyname); //密钥
                try
                {
                    // Invalid Base64 throws FormatException here, and the catch passes it on to
                    // the caller unchanged.
                    rsbyte = Convert.FromBase64String(tmpstr);

                    byte[] md5Buffer = null;
                    MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                    md5Buffer = md5.ComputeHash(key);
                    md5 = null;

                    TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();

                    des.Key = md5Buffer;
                    des.Mode = CipherMode.ECB;
                    ICryptoTransform desDecrypt = des.CreateDecryptor();

                    rs = Encoding.UTF8.GetString(desDecrypt.TransformFinalBlock(rsbyte, 0, rsbyte.Length));
 
                }
                catch (Exception ex)
                {
                    string s = ex.Message;
                    throw;
                }
            }
            return rs;
        }

    }
}
