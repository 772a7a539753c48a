/*
 * Checks FrmLogin against a fresh ledger. With no operator selected, or with a wrong password, a
 * click on btnOk shows one message box and leaves DialogResult at None. With the first operator
 * and an empty password no box appears, Evnt_ReturnUserName is raised with the admin operator, and
 * CurrentOperator's department is set.
 */
using System.Windows.Forms;
using MivoVex.UI;
using SharedLib;
using Xunit;

namespace MivoVex.Tests
{
    public class LoginTests
    {
        [Fact]
        public void WrongPasswordIsRefusedAndRightOneLogsIn()
        {
            using (new TestLedger())
            using (FrmLogin login = new FrmLogin())
            {
                login.Show();
                TextBox pass = (TextBox)login.Controls["txtPass"];
                Button ok = (Button)login.Controls["btnOk"];
                ComboBox czy = (ComboBox)login.Controls["cmbCzy"];
                czy.SelectedIndex = -1;
                Assert.Single(TestLedger.Answer(ok.PerformClick));
                czy.SelectedIndex = 0;
                pass.Text = "wrong";
                Assert.Single(TestLedger.Answer(ok.PerformClick));
                Assert.Equal(DialogResult.None, login.DialogResult);

                SharedState.Operator raised = new SharedState.Operator();
                login.Evnt_ReturnUserName += delegate (SharedState.Operator user, string title) { raised = user; };
                SharedState.softuser.Name3 = "x";
                // The default admin operator has an empty password.
                pass.Text = "";
                Assert.Empty(TestLedger.Answer(ok.PerformClick));
                Assert.Equal("admin", raised.Name);
                Assert.Equal("系统管理员", SharedState.CurrentOperator.Department);
            }
        }
    }
}
