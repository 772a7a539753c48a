/*
 * Drives Frmsjwh, whose constructor mode picks a maintenance job: 0 recomputes stock, 1 compacts
 * and repairs the database, and 2 clears the ledger. RunOk opens the form and checks its title and
 * button. It clicks 确定, answers each message box, and returns how many boxes TestLedger.Answer
 * saw. Each test then checks table contents, counts or the ledger file's size.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using MivoVex.UI;
using SharedLib;
using Xunit;

namespace MivoVex.Tests
{
    public class SjwhTests
    {
        private static int Count(string table)
        {
            return Convert.ToInt32(Sub.GetOneStr("select count(*) from " + table));
        }

        /// <summary>Shows Frmsjwh(mode), clicks 确定 and answers its message boxes; returns how many it saw.</summary>
        private static int RunOk(int mode, DialogResult answer = DialogResult.OK)
        {
            using (Frmsjwh frm = new Frmsjwh(mode))
            {
                // The title array is indexed by mode, so this also checks that the form picked the
                // job its mode names.
                Assert.Equal(new[] { "库存数据重算", "数据库压缩与修复", "账本数据清除" }[mode], frm.Text);
                frm.Show();
                Button ok = (Button)frm.Controls["btnOk"];
                Assert.Equal("确定", ok.Text);
                return TestLedger.Answer(ok.PerformClick, answer).Count;
            }
        }

        [Fact]
        public void RecalcMendsWrongStockFigures()
        {
            using (new TestLedger())
            {
                // Both tb_01 rows start with wrong figures; only product 1 gets tb_05b lines.
                Sub.ExeSqlNonQuery("insert into tb_01 (id, d04, d05, d06) values (1, 99, 9, 999)");
                Sub.ExeSqlNonQuery("insert into tb_01 (id, d04, d05, d06) values (2, 7, 7, 7)");
                // Every line is inserted with i02 1, the same value the check query below filters
                // on.
                string sql = "insert into tb_05b (st, i02, i09, d01, d02, d03, d04, d05, d06) values (?, 1, ?, ?, ?, ?, ?, ?, ?)";
                // opening stock 10 at 5 = 50
                Sub.ExeSqlNonQuery(sql, "20240101-01", 1, 0, 0, 0, 10, 5, 50);
                // bought 10 at 6 = 60, then 5 at 7 = 35; sold 5: running figures written wrong
                Sub.ExeSqlNonQuery(sql, "20240102-01", 1, 10, 6, 60, 1, 1, 1);
                Sub.ExeSqlNonQuery(sql, "20240103-01", 1, 5, 7, 35, 0, 0, 0);
                Sub.ExeSqlNonQuery(sql, "20240104-01", 0, -5, 0, 0, 3, 3, 3);

                // A successful recomputation shows exactly one message box.
                Assert.Equal(1, RunOk(0));

                // 10+10=20, 50+60=110, 110/20=5.5; 20+5=25, 110+35=145, 5.8;
                // sold 5 at 5.8: d02=5.8, d03=-29, 25-5=20, 145-29=116, 5.8
                double[,] want = { { 10, 5, 50 }, { 20, 5.5, 110 }, { 25, 5.8, 145 }, { 20, 5.8, 116 } };
                DataTable rows = Sub.GetTable("select d02, d03, d04, d05, d06 from tb_05b where i02=1 order by st");
                for (int i = 0; i < 4; i++)
                {
                    for (int c = 0; c < 3; c++)
                    {
                        // Column c+2 selects d04, d05, d06 in turn, and each is compared to 3
                        // decimal places.
                        Assert.Equal(want[i, c], Convert.ToDouble(rows.Rows[i][c + 2]), 3);
                    }
                }
                Assert.Equal(5.8, Convert.ToDouble(rows.Rows[3]["d02"]), 3);
                Assert.Equal(-29, Convert.ToDouble(rows.Rows[3]["d03"]), 3);
                DataTable kc = Sub.GetTable("select d04, d05, d06 from tb_01 order by id");
                Assert.Equal(20, Convert.ToDouble(kc.Rows[0]["d04"]), 3);
                Assert.Equal(5.8, Convert.ToDouble(kc.Rows[0]["d05"]), 3);
                Assert.Equal(116, Convert.ToDouble(kc.Rows[0]["d06"]), 3);
                // a product without stock lines is left as it is
                Assert.Equal(7, Convert.ToDouble(kc.Rows[1]["d04"]), 3);
            }
        }

        [Fact]
        public void CompactKeepsTheRowsAndDoesNotGrow()
        {
            using (new TestLedger())
            {
                string pad = new string('x', 2000);
                for (int i = 0; i < 200; i++)
                {
                    Sub.ExeSqlNonQuery("insert into tb_100 (s01, s06) values (?, ?)", "WX" + i, pad);
                }
                // Deleting all but the first three rows leaves unused space inside the file for
                // compacting to reclaim.
                Sub.ExeSqlNonQuery("delete from tb_100 where id > 3");
                string before = Rows();
                // CloseDb releases the file so its size can be read and the compact can work on
                // it.
                Sub.CloseDb();
                long size = new FileInfo(SharedState.zbPath).Length;

                Assert.Equal(1, RunOk(1));

                // The ledger must be no larger, no .tmp file may remain beside it, and both the
                // rows and the operator table must be unchanged.
                Assert.True(new FileInfo(SharedState.zbPath).Length <= size);
                Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(SharedState.zbPath), "*.tmp"));
                Assert.Equal(before, Rows());
                Assert.Equal(1, Count("tb_08"));
            }
        }

        private static string Rows()
        {
            string all = "";
            foreach (DataRow row in Sub.GetTable("select id, s01, s06 from tb_100 order by id").Rows)
            {
                all += string.Join("|", row.ItemArray) + "\n";
            }
            return all;
        }

        [Fact]
        public void ClearEmptiesTheLedgerAndKeepsSettingsAndOperators()
        {
            using (new TestLedger())
            {
                Sub.ExeSqlNonQuery("insert into tb_100 (s01, s13) values (?, ?)", "WX1", "在修");
                Sub.ExeSqlNonQuery("insert into tb_05 (st) values ('a')");
                Sub.ExeSqlNonQuery("insert into tb_05b (st, i02) values ('a', 1)");
                Sub.ExeSqlNonQuery("insert into tb_55 (s01) values ('p')");
                Sub.ExeSqlNonQuery("insert into tb_01 (d04) values (3)");
                Sub.ExeSqlNonQuery("insert into tb_07 (i01, s01) values (803, ?)", "维修单");
                using (Frmsjwh frm = new Frmsjwh(2))
                {
                    frm.Show();
                    Button cancel = (Button)frm.Controls["btnCancel"];
                    Assert.Equal("取消", cancel.Text);
                    // Cancel hides the form without showing any message box.
                    Assert.Empty(TestLedger.Answer(cancel.PerformClick));
                    Assert.False(frm.Visible);
                }
                // Answering Cancel to the clear question shows only that box and deletes nothing.
                Assert.Equal(1, RunOk(2, DialogResult.Cancel));
                Assert.Equal(1, Count("tb_100"));

                // With OK, the confirmation and the result make two boxes.
                Assert.Equal(2, RunOk(2));

                foreach (string tb in new[] { "tb_100", "tb_05", "tb_05b", "tb_55", "tb_01" })
                {
                    Assert.Equal(0, Count(tb));
                }
                // The settings in tb_07, the operator in tb_08 and the two tb_06 rows survive the
                // clear.
                Assert.Equal(1, Count("tb_07"));
                Assert.Equal(1, Count("tb_08"));
                Assert.Equal(2, Count("tb_06"));
            }
        }
    }
}
