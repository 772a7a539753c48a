// Stand-in for the USB dongle's SDK (sndntdkj.PrintNew). There is no dongle here:
// every call answers "not found", so the program always runs as the trial edition.
namespace sndntdkj
{
    public class PrintNew
    {
        public int FindPort(int start, ref string keyPath)
        {
            keyPath = string.Empty;
            return 1;
        }

        public int YReadString(ref string outString, int address, int length, string hKey, string lKey, string keyPath)
        {
            outString = string.Empty;
            return 1;
        }
    }
}
