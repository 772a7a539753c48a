/*
 * Calls SharedLib's Sub helpers and belbenor classes directly against a fresh ledger. It covers
 * batch SQL, the row readers, stock balance recomputation, document numbering, operator words,
 * pinyin initials, the text ciphers and the licence check. The stock tests seed tb_05b lines for
 * one product, keyed by st strings that sort in date order. They compare each line's movement
 * (d01..d03) and running quantity, price and amount (d04..d06) with figures worked by hand. The
 * licence test changes static SharedState fields and puts them back in a finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using belbenor;
using SharedLib;
using Xunit;

namespace MivoVex.Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// The keys sort P1 &lt; P2 &lt; P3 as strings, and each one's last character matches the
        /// i09 value it is inserted with: 1 for the two buys and 0 for the sale.
        /// </summary>
        private const string P1 = "B20240301000100011", P2 = "B20240302000100011", P3 = "B20240303000100010";

        private static string Row(string sql, params object[] values)
        {
            // Joins the first row's values with "|" so a whole row is checked in one string
            // compare; it throws when the query returns no row.
            return string.Join("|", Sub.GetTable(sql, values).Rows[0].ItemArray);
        }

        /// <summary>Product 1: bought 3 at 10, then 4 at 11, then 2 sold; running figures filled only when asked.</summary>
        private static void Seed(bool filled)
        {
            // Product 1 needs its tb_01 row because recomputation writes the closing balance into
            // that row's d04..d06.
            Sub.ExeSqlNonQuery("insert into tb_01 (id) values (1)");
            string sql = "insert into tb_05b (st, i02, i09, d01, d02, d03, d04, d05, d06) values (?, 1, ?, ?, ?, ?, ?, ?, ?)";
            // The opening buy is already consistent: 3 at 10 gives an amount of 30, and the
            // running figures are 3, 10, 30.
            Sub.ExeSqlNonQuery(sql, P1, 1, 3, 10, 30, 3, 10, 30);
            // Filled, the running figures are 3+4 = 7 units and 30+44 = 74, and 74/7 ≈ 10.571.
            // Unfilled, they are left at 0 for recomputation to supply.
            Sub.ExeSqlNonQuery(sql, P2, 1, 4, 11, 44, filled ? 7 : 0, filled ? 10.571 : 0, filled ? 74 : 0);
            // The sale of -2 is priced at the running 10.571, giving -21.142. That leaves 5 units
            // and 74-21.142 = 52.858, and 52.858/5 = 10.5716, stored as 10.572.
            Sub.ExeSqlNonQuery(sql, P3, 0, -2, filled ? 10.571 : 0, filled ? -21.142 : 0, filled ? 5 : 0, filled ? 10.572 : 0, filled ? 52.858 : 0);
        }

        private static void Kc(SharedState.ProductStock kc, double quantity, double price, double amount)
        {
            // Exact double equality, so the library must store figures rounded to the same three
            // decimals as these expectations.
            Assert.Equal(new[] { quantity, price, amount }, new[] { kc.Quantity, kc.UnitPrice, kc.Amount });
        }

        [Fact]
        public void BatchCommitsWholeOrRollsBack()
        {
            using (new TestLedger())
            {
                // The ArrayList overload runs the statements as one batch and returns 1 when all
                // of them succeed.
                Assert.Equal(1, Sub.ExeSqlNonQuery(new ArrayList { "insert into tb_01 (id) values (1)", "insert into tb_01 (id) values (2)" }));
                // The second statement names a table that does not exist, so the batch throws, and
                // the insert of id 3 must be undone with it.
                Assert.ThrowsAny<Exception>(() => Sub.ExeSqlNonQuery(new ArrayList { "insert into tb_01 (id) values (3)", "insert into nosuch (id) values (4)" }));
                Assert.Equal(new ArrayList { "1", "2" }, Sub.GetStrLst("select id from tb_01 order by id"));
            }
        }

        [Fact]
        public void ReadersReturnRows()
        {
            using (new TestLedger())
            {
                string sql = "insert into tb_100 (s01, dt01, s02, s05, d01, s13) values (?, ?, ?, ?, ?, ?)";
                Sub.ExeSqlNonQuery(sql, "WX2403050001", "2024-03-05", "张三", "IMEI1", 80, "在修");
                Sub.ExeSqlNonQuery(sql, "WX2403050002", "2024-03-05", "李四", null, 120.5, "已修好");
                // Exist is true for a count above zero: tb_100 has two rows here and tb_01 none.
                Assert.True(Sub.Exist("select count(*) from tb_100"));
                Assert.False(Sub.Exist("select count(*) from tb_01"));
                // A fresh ledger already holds the admin operator in tb_08, while GetOneStr gives
                // "" when the query finds no row.
                Assert.Equal("admin", Sub.GetOneStr("select s02 from tb_08"));
                Assert.Equal("", Sub.GetOneStr("select id from tb_01"));
                Assert.Equal(new ArrayList { "张三", "李四" }, Sub.GetStrLst("select s02 from tb_100 order by id"));
                // With true, each row's columns are joined with "|", and empty columns leave the
                // run of bars seen here.
                Assert.Equal(new ArrayList { "系统管理员|admin|||0|1" }, Sub.GetStrLst("select s01, s02, s03, s04, i01, id from tb_08", true));
                // A fresh ledger has two tb_06 rows, ids 1 and 2.
                Assert.Equal(new List<int> { 1, 2 }, Sub.gethpidlst("select id from tb_06 order by id"));
                List<SharedState.ScInfo> sc = Sub.GetScinfoLst("select id, d01, s01, s13 from tb_100 order by id");
                // The selected id, d01, s01 and s13 columns come back as hpid, ProductionQuantity,
                // ProductionOrderNo and StatusText.
                Assert.Equal("1 80 WX2403050001 在修;2 120.5 WX2403050002 已修好", string.Join(";", sc.ConvertAll(s => s.hpid + " " + s.ProductionQuantity + " " + s.ProductionOrderNo + " " + s.StatusText)));
                List<SharedState.ProductItem> gx = Sub.GetGxLst("select s02, d01, s05 from tb_100 order by id");
                // The second order's s05 was inserted as null and reads back as empty text, hence
                // the trailing space.
                Assert.Equal("张三 80 IMEI1;李四 120.5 ", string.Join(";", gx.ConvertAll(g => g.Name2 + " " + g.UnitPrice + " " + g.Remark)));
            }
        }

        [Fact]
        public void ReadersReleaseTheSharedConnection()
        {
            using (new TestLedger())
            {
                Seed(true);
                // The row text for P2 is kept so isLastRow and isFirstRow can be given a real row
                // below.
                string row = Sub.GetStRow(1, P2, 0);
                foreach (Func<object> read in new Func<object>[] { () => Sub.GetStrLst("select st from tb_05b"), () => Sub.GetOneStr("select st from tb_05b"), () => Sub.getnewkcByst(2, P1, 1, 5, 1), () => Sub.isLastRow(row), () => Sub.isFirstRow(row), () => Sub.GetStRow(1, P2, 1) })
                {
                    read();
                    // The link is checked after each reader on its own, so every helper must leave
                    // the shared connection closed when it returns.
                    Assert.Equal(ConnectionState.Closed, SharedState.OleDbLink.State);
                }
            }
        }

        [Fact]
        public void StockOfTwoBuysAndOneSale()
        {
            using (new TestLedger())
            {
                Seed(false);
                // Passed a list of product ids and true, recomputation runs over product 1's lines
                // from the start and returns 1.
                Assert.Equal(1, Sub.RecalcStockBalances(new ArrayList { 1 }, true, 0));
                Assert.Equal("7|10.571|74", Row("select d04, d05, d06 from tb_05b where st = ?", P2));
                // The sale takes the running price before it, 10.571, and its amount becomes -2 ×
                // 10.571 = -21.142.
                Assert.Equal("10.571|-21.142|5|10.572|52.858", Row("select d02, d03, d04, d05, d06 from tb_05b where st = ?", P3));
                // The last line's running figures become the product's stock in tb_01.
                Assert.Equal("5|10.572|52.858", Row("select d04, d05, d06 from tb_01 where id = 1"));

                Kc(Sub.GetKcBySum(1, DateTime.Today, true), 5, 10.572, 52.858);
                // On 2 March with false, the result is 7 units: the balance after the P2 buy and
                // before the 3 March sale.
                Kc(Sub.GetKcBySum(1, new DateTime(2024, 3, 2), false), 7, 10.571, 74);
                // A new buy of 5 for 60 on the 31 March balance gives 5+5 = 10 units and 52.858+60
                // = 112.858, and 112.858/10 ≈ 11.286.
                Kc(Sub.GetNewKcBySum(1, new DateTime(2024, 3, 31), 5, 60, 1), 10, 11.286, 112.858);
                // A sale of -2 for -21.144 keyed after P3 gives 3 units and 52.858-21.144 =
                // 31.714. The price stays at 10.572 rather than 31.714/3.
                Kc(Sub.getnewkcByst(1, "B20240304000100010", -2, -21.144, 0), 3, 10.572, 31.714);
                SharedState.ProductStock kc = Sub.getkcByst(1, P2, 1, 0);
                Kc(kc, 7, 10.571, 74);
                Assert.Equal(1, kc.StockType);
                // With 0 and 1 the figures returned are the following sale line P3's own quantity,
                // price and amount, with StockType 0.
                kc = Sub.getkcByst(1, P2, 0, 1);
                Kc(kc, -2, 10.571, -21.142);
                Assert.Equal(0, kc.StockType);
                // Field01..Field06 carry P3's movement and its running balance together.
                SharedState.hpkcAllInfo all = Sub.getAllkcByst(1, P3, 0);
                Assert.Equal(new[] { -2, 10.571, -21.142, 5, 10.572, 52.858 }, new[] { all.Field01, all.Field02, all.Field03, all.Field04, all.Field05, all.Field06 });
                Assert.Equal(0, all.StockType);
                Assert.Equal(new[] { 5, 10.572, 52.858 }, Sub.GetKcInfo(1, P3, 0));
                // An offset of -1 gives the line before P3, which is P2's running 7, 10.571, 74.
                Assert.Equal(new[] { 7, 10.571, 74 }, Sub.GetKcInfo(1, P3, -1));
                // For 2–3 March on product 1, the summary reads: opening 3 units worth 30 (the P1
                // balance), then 4 in for 44, 2 out for 21.142, and closing 5 for 52.858.
                Assert.Equal("1|3|30|4|44|2|21.142|5|52.858", Sub.GetJccHz(new DateTime(2024, 3, 2), new DateTime(2024, 3, 3), "1"));
            }
        }

        [Fact]
        public void SoldOutStockKeepsPriceNotValue()
        {
            using (new TestLedger())
            {
                Sub.ExeSqlNonQuery("insert into tb_01 (id) values (1)");
                string sql = "insert into tb_05b (st, i02, i09, d01, d02, d03, d04, d05, d06) values (?, 1, ?, ?, ?, ?, ?, ?, ?)";
                // This sale empties the stock: 0 units and amount 0, yet the price stays at 10, as
                // the d05 assert shows.
                Sub.ExeSqlNonQuery(sql, P1, 1, 2, 10, 20, 2, 10, 20);
                Sub.ExeSqlNonQuery(sql, "B20240302000100010", 0, -2, 0, 0, 0, 0, 0);
                // The buy after the empty stock gives 1 at 5 = 5, so the kept price of 10 does not
                // blend into the new average.
                Sub.ExeSqlNonQuery(sql, "B20240303000100011", 1, 1, 5, 5, 0, 0, 0);
                Sub.RecalcStockBalances(new ArrayList { 1 }, true, 0);
                Assert.Equal("0|10|0", Row("select d04, d05, d06 from tb_05b where st = ?", "B20240302000100010"));
                Assert.Equal("1|5|5", Row("select d04, d05, d06 from tb_01 where id = 1"));
            }
        }

        [Fact]
        public void RecomputationCarriesBalancesForward()
        {
            using (new TestLedger())
            {
                Seed(true);
                // Every line but P1 loses its running figures, so only carrying P1's balance
                // forward can restore them.
                Sub.ExeSqlNonQuery("update tb_05b set d04 = 0, d05 = 0, d06 = 0 where st <> ?", P1);
                Sub.RefreshKc(new ArrayList { Sub.GetStRow(1, P1, 0) }, 0);
                Assert.Equal("7|10.571|74", Row("select d04, d05, d06 from tb_05b where st = ?", P2));
                Assert.Equal("5|10.572|52.858", Row("select d04, d05, d06 from tb_05b where st = ?", P3));
                Assert.Equal("5|10.572|52.858", Row("select d04, d05, d06 from tb_01 where id = 1"));

                Sub.ExeSqlNonQuery("update tb_05b set d04 = 0, d05 = 0, d06 = 0 where st = ?", P3);
                // An offset of -1 returns the row before P3, and that row's text begins with P2's
                // key.
                Assert.StartsWith(P2 + "|", Sub.GetStRow(1, P3, -1));
                Sub.RefreshKc(new ArrayList { Sub.GetStRow(1, P3, 0) });
                Assert.Equal("5|10.572|52.858", Row("select d04, d05, d06 from tb_05b where st = ?", P3));

                // The P2 buy is re-priced to 4 at 12 = 48, so every balance after it must change.
                Sub.ExeSqlNonQuery("update tb_05b set d02 = 12, d03 = 48 where st = ?", P2);
                // Here the list item is "product|st" with false, so work starts at P2. The buy
                // gives 3+4 = 7 units and 30+48 = 78, and 78/7 ≈ 11.143. The sale is -2 at 11.143
                // = -22.286, leaving 5 units and 55.714, and 55.714/5 ≈ 11.143.
                Sub.RecalcStockBalances(new ArrayList { "1|" + P2 }, false, 0);
                Assert.Equal("7|11.143|78", Row("select d04, d05, d06 from tb_05b where st = ?", P2));
                Assert.Equal("11.143|-22.286|5|11.143|55.714", Row("select d02, d03, d04, d05, d06 from tb_05b where st = ?", P3));
                Assert.Equal("5|11.143|55.714", Row("select d04, d05, d06 from tb_01 where id = 1"));
            }
        }

        [Fact]
        public void DocumentNumbersCountOnAndRestart()
        {
            using (new TestLedger())
            {
                DateTime m5 = new DateTime(2024, 3, 5), m20 = new DateTime(2024, 3, 20), a1 = new DateTime(2024, 4, 1);
                // Each prefix gets its yyMMdd date and a 0001 sequence while no document exists.
                Assert.Equal("JH2403050001", Sub.GetNewDanID(m5, "JH", 1, 0));
                Assert.Equal("WX2403050001", Sub.GetNewDanID_sjwx(m5, "WX", 0));
                Assert.Equal("PD2403050001", Sub.GetNewSctzDanID(m5, "PD", 0));
                string lst = Sub.GetNewDanLstSortStr(m5, 1);
                Assert.Equal("B2024030500001", lst);
                Sub.ExeSqlNonQuery("insert into tb_05 (st, s01, dt01) values (?, ?, ?)", lst, "JH2403050001", m5);
                Sub.ExeSqlNonQuery("insert into tb_100 (s01, dt01) values (?, ?)", "WX2403050001", m5);
                Sub.ExeSqlNonQuery("insert into tb_55 (s01, dt01) values (?, ?)", "PD2403050001", m5);

                // After one document of each kind on 5 March, a 20 March number counts on to 0002:
                // the sequence runs over the month, and the date part is the day asked for.
                Assert.Equal("JH2403200002", Sub.GetNewDanID(m20, "JH", 1, 0));
                // XS starts at 0001 because the existing tb_05 document has the JH prefix.
                Assert.Equal("XS2403200001", Sub.GetNewDanID(m20, "XS", 0, 0));
                Assert.Equal("WX2403200002", Sub.GetNewDanID_sjwx(m20, "WX", 0));
                Assert.Equal("PD2403200002", Sub.GetNewSctzDanID(m20, "PD", 0));
                Assert.Equal("B2024030500010", Sub.GetNewDanLstSortStr(m5, 0));
                Assert.Equal("B20240305000100021", Sub.GetNewDanDetailSortStr(m5, 1, 2));
                Assert.Equal("B20240305000000031", Sub.GetNewDanDetailSortStr(lst, 3));

                // In April every sequence starts again at 0001.
                Assert.Equal("JH2404010001", Sub.GetNewDanID(a1, "JH", 1, 0));
                Assert.Equal("WX2404010001", Sub.GetNewDanID_sjwx(a1, "WX", 0));
                Assert.Equal("PD2404010001", Sub.GetNewSctzDanID(a1, "PD", 0));
                Assert.Equal("B2024040100001", Sub.GetNewDanLstSortStr(a1, 1));
            }
        }

        [Fact]
        public void OperatorWordsBecomeSql()
        {
            string[] words = { "包含", "不包含", "等于", "不等于", "大于", "小于", "大于等于", "小于等于", "约等于" };
            // Each of the nine words maps in order, and 约等于 gives an empty string.
            Assert.Equal("like|not like|=|<>|>|<|>=|<=|", string.Join("|", Array.ConvertAll(words, Sub.ToSqlOperator)));
        }

        [Fact]
        public void PinyinInitialsKeepAscii()
        {
            Assert.Equal("ZS", Sub.GetPYString("张三"));
            // ASCII letters and digits pass through unchanged, case included, and only Chinese
            // characters become upper-case initials.
            Assert.Equal("aZ1", Sub.GetPYString("a张1"));
        }

        [Fact]
        public void CiphersRoundTrip()
        {
            Assembly lib = typeof(App).Assembly;
            // Builds a delegate that finds a belbenor type by name, creates it with its
            // parameterless constructor and invokes a one-string method on it.
            Func<string, string, Func<string, string>> inner = (type, method) => text =>
            {
                Type t = lib.GetType("belbenor." + type);
                return (string)t.GetMethod(method).Invoke(Activator.CreateInstance(t), new object[] { text });
            };
            Sub sub = new Sub();
            Func<string, string>[][] pairs =
            {
                new Func<string, string>[] { sub.Tomiwen, sub.Tomingwen },
                new Func<string, string>[] { Crypto.EncryptText, Crypto.DecryptText },
                new[] { inner("TextCipher", "Encrypt"), inner("TextCipher", "Decrypt") },
                new[] { inner("Print", "Tome"), inner("Print", "Toming") },
                new[] { inner("ReportCipher", "EncryptReport"), inner("ReportCipher", "DecryptReport") },
            };
            // Each pair must change the text, restore it exactly, and map empty input to empty
            // output in both directions.
            foreach (Func<string, string>[] pair in pairs)
            {
                string hidden = pair[0]("维修单 No.1");
                Assert.NotEqual("维修单 No.1", hidden);
                Assert.Equal("维修单 No.1", pair[1](hidden));
                Assert.Equal("", pair[0](""));
                Assert.Equal("", pair[1](""));
            }
        }

        [Fact]
        public void LicenceWithoutDongleStaysTrial()
        {
            // Name3 is saved because the test overwrites shared static state that other tests
            // read.
            string name = SharedState.softuser.Name3;
            try
            {
                Assert.False(App.usernameIssame());
                SharedState.IsTrial = 1;
                SharedState.softuser.Name3 = null;
                // With IsTrial 1 the call returns 0, and with IsTrial 0 it returns 1; both times
                // it refills Name3 after it was cleared.
                Assert.Equal(0, App.getusername());
                Assert.False(string.IsNullOrEmpty(SharedState.softuser.Name3));
                SharedState.IsTrial = 0;
                SharedState.softuser.Name3 = null;
                Assert.Equal(1, App.getusername());
                Assert.False(string.IsNullOrEmpty(SharedState.softuser.Name3));
            }
            finally
            {
                // Puts back the trial flag and the saved name so later tests start from the same
                // shared state.
                SharedState.IsTrial = 1;
                SharedState.softuser.Name3 = name;
            }
        }
    }
}
