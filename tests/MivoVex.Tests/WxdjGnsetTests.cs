/*
 * Tests the order form and the settings form on fresh ledgers, checking both what the forms show
 * and the rows written to tb_100 and tb_07. The first test creates, edits and deletes orders
 * through the buttons and the grid. The second saves settings and reads them back, both in a
 * second settings form and as the order form's captions. The third inserts a caption row directly
 * before the order form is shown. TestLedger.Answer counts the dialogs that saves and deletes
 * raise, and answers them.
 */
using System;
using System.Data;
using System.Windows.Forms;
using MivoVex.UI;
using SharedLib;
using Xunit;

namespace MivoVex.Tests
{
    public class WxdjGnsetTests
    {
        /// <summary>
        /// Searches nested containers as well. An unknown name throws IndexOutOfRangeException.
        /// </summary>
        static T Get<T>(Form f, string name) where T : Control
        {
            return (T)f.Controls.Find(name, true)[0];
        }

        static void Click(Form f, string name)
        {
            Get<Button>(f, name).PerformClick();
        }

        [Fact]
        public void OrdersAreNumberedSavedChangedAndDeleted()
        {
            using (new TestLedger())
            using (FrmWxdj frm = new FrmWxdj())
            {
                frm.Show();
                DateTime day = new DateTime(2026, 3, 5);
                DataGridView list = Get<DataGridView>(frm, "dgvList");

                Click(frm, "btnNew");
                // Picking the day fills in the order number. The first order of the day ends in
                // 0001, and each later one goes up by one.
                Get<DateTimePicker>(frm, "dtpDt01").Value = day;
                Assert.Equal("WX2603050001", Get<TextBox>(frm, "txtS01").Text);
                Get<TextBox>(frm, "txtS02").Text = "张三";
                Get<TextBox>(frm, "txtS07").Text = "黑色";
                Get<NumericUpDown>(frm, "numD01").Value = 120.5m;
                // A save that has a customer raises no dialog.
                Assert.Empty(TestLedger.Answer(() => Click(frm, "btnSave")));

                Click(frm, "btnNew");
                Get<DateTimePicker>(frm, "dtpDt01").Value = day;
                Get<TextBox>(frm, "txtS02").Text = "李四";
                Get<ComboBox>(frm, "cmbS13").SelectedItem = "已修好";
                // This save is not wrapped in Answer, so it must open no modal dialog, or the test
                // would block.
                Click(frm, "btnSave");

                // The first order never set cmbS13, so its s13 shows the form's default status.
                DataTable rows = Sub.GetTable("select s01,s07,d01,s13 from tb_100 where i99=0 order by s01");
                Assert.Equal(2, rows.Rows.Count);
                Assert.Equal("WX2603050001", rows.Rows[0]["s01"]);
                Assert.Equal("WX2603050002", rows.Rows[1]["s01"]);
                Assert.Equal("黑色", rows.Rows[0]["s07"]);
                Assert.Equal(120.5, Convert.ToDouble(rows.Rows[0]["d01"]));
                Assert.Equal("在修", rows.Rows[0]["s13"]);
                Assert.Equal("已修好", rows.Rows[1]["s13"]);
                Assert.Equal(2, list.Rows.Count);
                // The grid lists the newer number first.
                Assert.Equal("WX2603050002", list.Rows[0].Cells[0].Value);

                // choose the older order in the grid: it is loaded into the fields
                list.CurrentCell = list.Rows[1].Cells[0];
                Assert.Equal("WX2603050001", Get<TextBox>(frm, "txtS01").Text);
                Assert.Equal("张三", Get<TextBox>(frm, "txtS02").Text);
                Assert.Equal("黑色", Get<TextBox>(frm, "txtS07").Text);
                // The older order is loaded, so saving updates its row rather than adding one, as
                // the count of 2 shows.
                Get<TextBox>(frm, "txtS03").Text = "13800000000";
                Get<ComboBox>(frm, "cmbS13").SelectedItem = "已取机";
                Click(frm, "btnSave");
                Assert.Equal("13800000000", Sub.GetOneStr("select s03 from tb_100 where s01='WX2603050001'"));
                Assert.Equal("已取机", Sub.GetOneStr("select s13 from tb_100 where s01='WX2603050001'"));
                Assert.Equal("2", Sub.GetOneStr("select count(id) from tb_100"));

                // delete it: cancelled first, then confirmed
                Assert.Single(TestLedger.Answer(() => Click(frm, "btnDelete"), DialogResult.Cancel));
                Assert.Equal(2, list.Rows.Count);
                Assert.Single(TestLedger.Answer(() => Click(frm, "btnDelete")));
                // Deleting only sets i99 to 1. The row stays in tb_100 but drops out of the grid.
                Assert.Equal("1", Sub.GetOneStr("select i99 from tb_100 where s01='WX2603050001'"));
                Assert.Equal(1, list.Rows.Count);
                Assert.Equal("WX2603050002", list.Rows[0].Cells[0].Value);

                // a deleted order's number is not given again; an empty customer is refused
                Get<DateTimePicker>(frm, "dtpDt01").Value = day;
                // The next number is 0003; the deleted order's 0001 is not used again.
                Assert.Equal("WX2603050003", Get<TextBox>(frm, "txtS01").Text);
                // A customer of only spaces counts as empty, so the save gives one dialog and adds
                // no row.
                Get<TextBox>(frm, "txtS02").Text = "  ";
                Assert.Single(TestLedger.Answer(() => Click(frm, "btnSave")));
                Assert.Equal("2", Sub.GetOneStr("select count(id) from tb_100"));
            }
        }

        [Fact]
        public void SettingsAreSavedReadBackAndCaptionTheOrder()
        {
            using (new TestLedger())
            {
                using (FrmGnset set = new FrmGnset())
                {
                    set.Show();
                    // Fills txtZdy1 to txtZdy6 with numbered texts, which the order form later
                    // shows as captions.
                    for (int i = 1; i <= 6; i++)
                    {
                        Get<TextBox>(set, "txtZdy" + i).Text = "字段" + i;
                    }
                    Get<TextBox>(set, "txtTitle").Text = "维修单";
                    Get<CheckBox>(set, "chkPrintLogo").Checked = true;
                    Get<TextBox>(set, "txtLogo").Text = "shop.jpg";
                    Get<CheckBox>(set, "chkAutoBackup").Checked = true;
                    Get<TextBox>(set, "txtBackupPath").Text = "/tmp/bak";
                    // One dialog follows the save. SharedState then holds the logo settings at
                    // once, as the asserts after the form closes expect.
                    Assert.Single(TestLedger.Answer(() => Click(set, "btnSave")));
                }
                Assert.Equal(1, SharedState.PrintLogo);
                Assert.Equal("shop.jpg", SharedState.PrintLogoFilename);
                // Auto backup is stored in the tb_07 row with i01=88: i03 holds the flag and s01
                // the folder.
                Assert.Equal("1", Sub.GetOneStr("select i03 from tb_07 where i01=88 and i99=0"));
                Assert.Equal("/tmp/bak", Sub.GetOneStr("select s01 from tb_07 where i01=88 and i99=0"));

                using (FrmGnset set = new FrmGnset())
                {
                    set.Show();
                    Assert.Equal("维修单", Get<TextBox>(set, "txtTitle").Text);
                    Assert.Equal("shop.jpg", Get<TextBox>(set, "txtLogo").Text);
                    Assert.True(Get<CheckBox>(set, "chkPrintLogo").Checked);
                    Assert.True(Get<CheckBox>(set, "chkAutoBackup").Checked);
                    Get<CheckBox>(set, "chkPrintLogo").Checked = false;
                    // The dialog list is ignored here; only the effect of the save is checked.
                    TestLedger.Answer(() => Click(set, "btnSave"));
                }
                Assert.Equal(0, SharedState.PrintLogo);
                Assert.Equal("5", Sub.GetOneStr("select count(id) from tb_07"));

                using (FrmWxdj frm = new FrmWxdj())
                {
                    frm.Show();
                    // Labels show the custom text plus a colon, while the grid header shows it
                    // without one.
                    Assert.Equal("字段1:", Get<Label>(frm, "lblS07").Text);
                    Assert.Equal("字段6:", Get<Label>(frm, "lblS12").Text);
                    Assert.Equal("字段4", Get<DataGridView>(frm, "dgvList").Columns["colS10"].HeaderText);
                }
            }
        }

        [Fact]
        public void MissingCaptionRowsFallBackToDefaults()
        {
            using (new TestLedger())
            using (FrmWxdj frm = new FrmWxdj())
            {
                // Inserted before Show, because the asserts expect the captions to be read when
                // the form is shown.
                Sub.ExeSqlNonQuery("insert into tb_07 (i01,s01,s02,s03) values (801,'颜色','','配件')");
                frm.Show();
                // The non-empty s01 becomes the caption. The empty s02 and the fields with no
                // value both fall back to 自定义 followed by the field's number.
                Assert.Equal("颜色:", Get<Label>(frm, "lblS07").Text);
                Assert.Equal("自定义2:", Get<Label>(frm, "lblS08").Text);
                Assert.Equal("自定义5:", Get<Label>(frm, "lblS11").Text);
            }
        }
    }
}
