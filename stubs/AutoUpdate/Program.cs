// Stand-in for the vendor's updater (AutoUpdate.exe), which 软件升级 starts.
// There is no update server to reach: it says so and exits.
using System;

namespace AutoUpdate
{
    static class Program
    {
        static int Main()
        {
            Console.WriteLine("AutoUpdate stand-in: there is no update server to reach; nothing was updated.");
            return 0;
        }
    }
}
