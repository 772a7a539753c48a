/*
 * Reads a registration value from a hardware dongle and derives from it the forms the program
 * compares and displays. getdogcode finds the dongle port, reads a fixed-length string from it and
 * passes a non-empty read through Print.Toming. getusernameNewcodetoyz decrypts that result with
 * TextCipher for usernameIssame to compare with SharedState.codename, while
 * getusernameNewcodetoshow passes it to ReportCipher.EncryptReport. getusername fills
 * SharedState.softuser.Name3 from either a built-in string or the dongle value and returns a
 * status code. The port path found by FindPort is kept in a static field and handed straight to
 * the read.
 */
namespace belbenor
{
    public static class App
    {
        private static string dogpath = string.Empty;        
        private static char[] ch = { '|' };
        
        private static sndntdkj.PrintNew dog;
        /// <summary>
        /// 从加密狗读取注册码
        /// </summary>
        /// <returns></returns>
        public static string getdogcode()
        {
            dog = new sndntdkj.PrintNew();
            string tmpstr = string.Empty;
            // A nonzero result from either dongle call ends the method early, and an empty read is
            // returned as is, so Toming only ever sees non-empty text from a successful read.
            if (dog.FindPort(0, ref dogpath) != 0)
            {
                return tmpstr;
            }
            // Reads SharedState.codelenth characters (484 by default) from offset 0 on the port
            // found above.
            if (dog.YReadString(ref tmpstr, 0, SharedLib.SharedState.codelenth, "DOG_HKEY_PLACEHOLDER", "DOG_LKEY_PLACEHOLDER", dogpath) != 0)
            {
                return tmpstr;
            }
            if (string.IsNullOrEmpty(tmpstr))
            {
                return tmpstr;
            }
            Print ky = new Print();
            string mystr = ky.Toming(tmpstr);
            return mystr;
        }
        /// <summary>
        /// 返回用户注册名根据登陆情况转化加密
        /// </summary>
        /// <returns></returns>
        public static string getusernameNewcodetoyz()
        {
            string tmpstr = string.Empty;

            tmpstr = getdogcode();
            if (string.IsNullOrEmpty(tmpstr))
            {
                return string.Empty;
            }
            TextCipher dan = new TextCipher();
            // Decrypt rethrows FormatException or CryptographicException, so dongle text that is
            // not TextCipher Base64 ciphertext surfaces here as an exception rather than as empty
            // text.
            tmpstr = dan.Decrypt(tmpstr);
            return tmpstr;
        }
        public static string getusernameNewcodetoshow()
        {
            string tmpstr = string.Empty;

            tmpstr = getdogcode();
            if (string.IsNullOrEmpty(tmpstr))
            {
                return string.Empty;
            }
            ReportCipher v = new ReportCipher();
            tmpstr = v.EncryptReport(tmpstr);
            return tmpstr;
        }

        /// <summary>
        /// 密匙与载入密匙是否匹配
        /// </summary>
        /// <returns></returns>
        public static bool usernameIssame()
        {
            // getusernameNewcodetoyz runs twice here, so the dongle is read twice per call; the
            // comparison is case-sensitive and uses the current culture.
            if (string.IsNullOrEmpty(getusernameNewcodetoyz()))
            {
                return false;
            }
            if (string.Compare(SharedLib.SharedState.codename, getusernameNewcodetoyz(),false)!=0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取用户单位
        /// </summary>
        /// <returns></returns>
        public static int getusername()
        {
            ReportCipher v = new ReportCipher();
            string tmpstr = @"5BZxJvGerPUczQaUuwr/a9T2gbGZSSoAYMoqzmheeLlXbAZBWdoOa9GYwAgiBhBJh27L5XjGK98iP0hpB32hw2pFwCfYN5bJ";

            /// 演示
            if (SharedLib.SharedState.IsTrial == 1)
            {
                // softuser is a static struct field, so assigning Name3 through it updates the
                // shared value in place.
                SharedLib.SharedState.softuser.Name3 = v.DecryptReport(tmpstr);
                return 0;
            }

            /// 注册
            string sFileKey = getusernameNewcodetoshow();
            // Return codes: 0 trial, 1 no dongle value, 2 a dongle value that DecryptReport turns
            // into empty text, 8 registered; codes 1 and 2 fall back to the built-in string.
            if (string.IsNullOrEmpty(sFileKey))
            {
                SharedLib.SharedState.softuser.Name3 = v.DecryptReport(tmpstr);
                return 1;
            }
            if (string.IsNullOrEmpty(v.DecryptReport(sFileKey)))
            {
                SharedLib.SharedState.softuser.Name3 = v.DecryptReport(tmpstr);
                return 2;
            }
            tmpstr = sFileKey;

            SharedLib.SharedState.softuser.Name3 = v.DecryptReport(tmpstr);
            return 8;
        }
    }
}
