/*
 * Runs one scenario on the operator form and the login form against a fresh ledger. A save with
 * only a department is refused. The test saves a new operator who can then log in, and checks the
 * stored rights shown for admin and tom. It then disables tom, which removes him from the login
 * list, and deletes him after a cancelled and then a confirmed prompt. Controls are found by name,
 * and grid rows are chosen by the name in their third cell.
 */
using System.Linq;
using System.Windows.Forms;
using MivoVex.UI;
using SharedLib;
using Xunit;

namespace MivoVex.Tests
{
    public class UserTests
    {
        /// <summary>
        /// Searches nested containers as well. An unknown name throws IndexOutOfRangeException from
        /// the empty result array.
        /// </summary>
        static T C<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Moves the current cell to every row whose cell 2 holds the name, so the last match wins.
        /// The asserts after each call expect that row to be loaded into the fields.
        /// </summary>
        static void Select(FrmUser frm, string name)
        {
            DataGridView grid = C<DataGridView>(frm, "dgvUser");
            foreach (DataGridViewRow row in grid.Rows)
                if ((string)row.Cells[2].Value == name)
                    grid.CurrentCell = row.Cells[1];
        }

        static FrmLogin Login()
        {
            FrmLogin login = new FrmLogin();
            login.Show();
            return login;
        }

        [Fact]
        public void NewOperatorWithOnlyWorkOrdersLogsInAndIsHiddenOnceDisabled()
        {
            using (new TestLedger())
            using (FrmUser frm = new FrmUser())
            {
                frm.Show();
                // A new ledger starts with one operator, admin.
                Assert.Equal(1, C<DataGridView>(frm, "dgvUser").Rows.Count);
                C<Button>(frm, "btnNew").PerformClick();
                C<TextBox>(frm, "txtBm").Text = "维修部";
                // Only the department is filled in, so the save shows exactly one dialog and adds
                // no row.
                Assert.Single(TestLedger.Answer(C<Button>(frm, "btnSave").PerformClick));
                Assert.Equal(1, C<DataGridView>(frm, "dgvUser").Rows.Count);

                C<TextBox>(frm, "txtName").Text = "tom";
                C<TextBox>(frm, "txtPass").Text = "123";
                C<CheckBox>(frm, "chkWxdj").Checked = true;
                Assert.Empty(TestLedger.Answer(C<Button>(frm, "btnSave").PerformClick));
                Assert.Equal(2, C<DataGridView>(frm, "dgvUser").Rows.Count);

                using (FrmLogin login = Login())
                {
                    ComboBox cmb = C<ComboBox>(login, "cmbCzy");
                    // The login list names operators as department.name.
                    cmb.SelectedIndex = cmb.Items.IndexOf("维修部.tom");
                    C<TextBox>(login, "txtPass").Text = "123";
                    // The right password closes the login with OK without any dialog, and makes
                    // tom the current operator.
                    Assert.Empty(TestLedger.Answer(C<Button>(login, "btnOk").PerformClick));
                    Assert.Equal(DialogResult.OK, login.DialogResult);
                    Assert.Equal("tom", SharedState.CurrentOperator.Name);
                }
                // With only chkWxdj saved, qxpass_sjwx passes for i01 but not for i10, and qxpass
                // fails.
                Assert.True(F.qxpass_sjwx("维修部", "i01"));
                Assert.False(F.qxpass_sjwx("维修部", "i10"));
                Assert.False(F.qxpass("维修部", 15, "i01"));

                Select(frm, "admin");
                Assert.Equal("系统管理员", C<TextBox>(frm, "txtBm").Text);
                foreach (string chk in new[] { "chkWxdj", "chkCzygl", "chkBfhf", "chkGnset", "chkSjwh" })
                    Assert.True(C<CheckBox>(frm, chk).Checked);

                Select(frm, "tom");
                Assert.Equal("123", C<TextBox>(frm, "txtPass").Text);
                Assert.True(C<CheckBox>(frm, "chkWxdj").Checked);
                Assert.False(C<CheckBox>(frm, "chkCzygl").Checked);
                C<CheckBox>(frm, "chkDisabled").Checked = true;
                C<CheckBox>(frm, "chkSjwh").Checked = true;
                C<Button>(frm, "btnSave").PerformClick();
                // After chkSjwh is saved, both checks pass for the department.
                Assert.True(F.qxpass("维修部", 15, "i01"));
                Assert.True(F.qxpass_sjwx("维修部", "i01"));
                // A disabled operator is left out of the login list.
                using (FrmLogin login = Login())
                    Assert.DoesNotContain("维修部.tom", C<ComboBox>(login, "cmbCzy").Items.Cast<object>());

                Select(frm, "tom");
                // Cancel on the prompt keeps the row. OK then removes it from both the grid and
                // tb_08.
                Assert.Single(TestLedger.Answer(C<Button>(frm, "btnDel").PerformClick, DialogResult.Cancel));
                Assert.Equal(2, C<DataGridView>(frm, "dgvUser").Rows.Count);
                Assert.Single(TestLedger.Answer(C<Button>(frm, "btnDel").PerformClick));
                Assert.Equal(1, C<DataGridView>(frm, "dgvUser").Rows.Count);
                Assert.Empty(Sub.GetTable("select id from tb_08 where s02='tom'").Rows);
            }
        }
    }
}
