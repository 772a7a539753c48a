/*
 * Builds a throwaway ledger in a fresh temp folder from the ledger.sql beside the executable. It
 * loads one item with three stock-detail rows and recalculates that item's balances. It then
 * prints the stock on hand, the in/out summary over a 30-day window, a new repair order number and
 * the pinyin initials of a sample phrase. Finally it closes the database and deletes the folder.
 */
using System;
using System.Collections;
using System.IO;
using SharedLib;

namespace LedgerExample
{
    static class Program
    {
        static void Main()
        {
            // The GUID in N format is 32 hex digits without hyphens, so each run gets its own
            // folder.
            string folder = Path.Combine(Path.GetTempPath(), "ledger-example-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            SharedState.zbPath = Path.Combine(folder, "示例账本.KIS");
            SharedState.cnStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + SharedState.zbPath;

            ArrayList ledger = new ArrayList();
            // The script is split the same way as in the main program's CreateLedger: on each ';',
            // with blank pieces dropped.
            foreach (string sql in File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ledger.sql")).Split(';'))
            {
                if (sql.Trim() != "")
                {
                    ledger.Add(sql);
                }
            }
            Sub.ExeSqlNonQuery(ledger);

            DateTime day = new DateTime(2026, 12, 1);
            Sub.ExeSqlNonQuery("insert into tb_01 (id) values (1)");
            string line = "insert into tb_05b (st, i02, i09, d01, d02, d03, d04, d05, d06) values (?, 1, ?, ?, ?, ?, ?, ?, ?)";
            Sub.ExeSqlNonQuery(line, "B20261201000100011", 1, 10, 5, 50, 10, 5, 50);
            Sub.ExeSqlNonQuery(line, "B20261202000100011", 1, 10, 6, 60, 0, 0, 0);
            Sub.ExeSqlNonQuery(line, "B20261203000100010", 0, -4, 0, 0, 0, 0, 0);
            Sub.RecalcStockBalances(new ArrayList { 1 }, true, 0);

            SharedState.ProductStock kc = Sub.GetKcBySum(1, day.AddDays(30), true);
            Console.WriteLine("库存: 数量 {0} 单价 {1} 金额 {2}", kc.Quantity, kc.UnitPrice, kc.Amount);
            Console.WriteLine("进出存汇总(货品|期初数量|期初金额|入库数量|入库金额|出库数量|出库金额|期末数量|期末金额): {0}", Sub.GetJccHz(day, day.AddDays(30), "1"));
            Console.WriteLine("新维修单号: {0}", Sub.GetNewDanID_sjwx(day, "WX", 0));
            Console.WriteLine("拼音首字母: 手机维修 -> {0}", Sub.GetPYString("手机维修"));

            // The database is closed first, so the ledger file is not held open while the folder
            // is deleted recursively.
            Sub.CloseDb();
            Directory.Delete(folder, true);
        }
    }
}
