/*
 * Tests the main FrmMDI window in two ways. In process, it calls private menu handlers by
 * reflection and checks permission rights, IsNumber, and the about and VIP forms. Out of process,
 * App1 copies the build folder and runs MivoVex.exe under mono. Tests drive that copy with xdotool
 * key presses and watch its windows, output, exit and files. App1 owns both the folder and the
 * process, and Dispose kills the process and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using belbenor;
using MivoVex.UI;
using SharedLib;
using Xunit;

namespace MivoVex.Tests
{
    public class MdiTests
    {
        static void Click(FrmMDI mdi, string handler)
        {
            // Handlers are private instance methods, so they are looked up by name and invoked
            // with a null sender and empty event args.
            typeof(FrmMDI).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(mdi, new object[] { null, EventArgs.Empty });
        }

        [Fact]
        public void MenuOpensFormOnlyForGrantedDepartment()
        {
            using (new TestLedger())
            using (FrmMDI mdi = new FrmMDI())
            {
                Assert.True(F.qxpass_sjwx("系统管理员", "i01"));
                Assert.True(F.qxpass("系统管理员", 15, "i01"));
                // 系统管理员 holds right i01 in group 15 but not i10.
                Assert.False(F.qxpass("系统管理员", 15, "i10"));
                SharedState.CurrentOperator.Department = "前台";
                // A department without the right gets exactly one message box and no child window.
                Assert.Single(TestLedger.Answer(() => Click(mdi, "维修工单ToolStripMenuItem_Click")));
                Assert.Empty(mdi.MdiChildren);
                SharedState.CurrentOperator.Department = "系统管理员";
                Assert.Empty(TestLedger.Answer(() => Click(mdi, "维修工单ToolStripMenuItem_Click")));
                // With the right, no box appears and exactly one FrmWxdj opens as an MDI child.
                Assert.IsType<FrmWxdj>(Assert.Single(mdi.MdiChildren));
            }
        }

        [Fact]
        public void MaintenanceItemsOfTheLiveMenuOpenTheirDialogs()
        {
            using (new TestLedger())
            using (FrmMDI mdi = new FrmMDI())
            {
                SharedState.CurrentOperator.Department = "系统管理员";
                // The menu item is a private field, so reflection reads it from this form
                // instance.
                ToolStripMenuItem menu = (ToolStripMenuItem)typeof(FrmMDI).GetField("数据维护ToolStripMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mdi);
                List<string> seen = new List<string>();
                foreach (ToolStripItem item in menu.DropDownItems)
                {
                    // Each item must belong to the menu's own drop-down, so clicking it runs the
                    // live menu rather than a detached copy.
                    Assert.Same(menu.DropDown, item.GetCurrentParent());
                    if (item.Text != "&1.备份与恢复")
                        seen.AddRange(TestLedger.Answer(item.PerformClick, DialogResult.Cancel));
                }
                // For the other three items, Answer's strings must be exactly these, in menu
                // order.
                Assert.Equal(new[] { "库存数据重算", "账本数据清除", "数据库压缩与修复" }, seen);
            }
        }

        [Fact]
        public void IsNumberTakesSignedDecimalsWithThousands()
        {
            // Accepted: one leading minus, comma thousand separators and a single decimal point. A
            // second point, a doubled sign or letters are refused.
            Assert.True(FrmMDI.IsNumber("1,234.5"));
            Assert.True(FrmMDI.IsNumber("-3"));
            Assert.False(FrmMDI.IsNumber("1.2.3"));
            Assert.False(FrmMDI.IsNumber("--1"));
            Assert.False(FrmMDI.IsNumber("abc"));
        }

        [Fact]
        public void LedgerLabelShowsNameAndPlace()
        {
            using (new TestLedger())
            using (FrmMDI mdi = new FrmMDI())
            {
                string text = null;
                TestLedger.Answer(() => Click(mdi, "mdiztl_lbl3_Click"));
                // LastText is the text of the last message box shown, which must give both the
                // ledger's name and its path.
                text = TestLedger.LastText;
                Assert.Contains(SharedState.LedgerName, text);
                Assert.Contains(SharedState.zbPath, text);
            }
        }

        [Fact]
        public void AboutAndVipShowTrialEditionAndUnit()
        {
            // IsTrial is set from usernameIssame before getusername fills Name3, and here it ends
            // as 1.
            SharedState.IsTrial = App.usernameIssame() ? 0 : 1;
            App.getusername();
            Assert.Equal(1, SharedState.IsTrial);
            Assert.False(string.IsNullOrEmpty(SharedState.softuser.Name3));
            using (new TestLedger())
            using (AboutMe about = new AboutMe())
            using (FrmVip vip = new FrmVip())
            {
                about.Show();
                vip.Show();
                Assert.Contains(SharedState.softuser.Name3, about.Controls["lblUser"].Text);
                Assert.Contains(SharedState.softuser.Name3, vip.Controls["lblUser"].Text);
                Assert.Contains("试用", vip.Controls["lblEdition"].Text);
            }
        }

        // The program as a user starts it: a copy of the build folder, under the tests' Xvfb.
        sealed class App1 : IDisposable
        {
            /// <summary>
            /// The trailing separator lets file names be appended with plain string concatenation.
            /// </summary>
            public readonly string Folder = Path.Combine(Path.GetTempPath(), "mivovex-app-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            public readonly StringBuilder Log = new StringBuilder();
            public Process Proc;

            public App1()
            {
                Directory.CreateDirectory(Folder);
                // Everything in the build folder is copied except files whose name contains
                // "Tests".
                foreach (string f in Directory.GetFiles(TestLedger.BuildFolder))
                {
                    if (!Path.GetFileName(f).Contains("Tests"))
                        File.Copy(f, Folder + Path.GetFileName(f));
                }
            }

            public void Start()
            {
                ProcessStartInfo psi = new ProcessStartInfo("mono", "MivoVex.exe") { WorkingDirectory = Folder, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
                Proc = Process.Start(psi);
                // Output events arrive on other threads, so each append locks Log.
                Proc.OutputDataReceived += (s, e) => { lock (Log) Log.AppendLine(e.Data); };
                Proc.ErrorDataReceived += (s, e) => { lock (Log) Log.AppendLine(e.Data); };
                Proc.BeginOutputReadLine();
                Proc.BeginErrorReadLine();
                // Start fails, with the captured output, unless a window titled exactly Cancel
                // appears.
                Assert.True(WaitFor(() => Xdo("search --name ^Cancel$").Length > 0), "no question box: " + Log);
            }

            public static bool WaitFor(Func<bool> cond)
            {
                // Polls up to 120 times every 250 ms, about 30 seconds, then tests the condition
                // once more for the result.
                for (int i = 0; i < 120 && !cond(); i++)
                    Thread.Sleep(250);
                return cond();
            }

            public static string Xdo(string args)
            {
                Process p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true });
                // Output is read to the end before WaitForExit so a full pipe cannot stall
                // xdotool. An empty trimmed result means nothing matched.
                string o = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return o.Trim();
            }

            public void Key(string key)
            {
                Xdo("key " + key);
                // Waits 1.5 seconds after every key so the program can react before the next
                // check.
                Thread.Sleep(1500);
            }

            public void Dispose()
            {
                if (Proc != null && !Proc.HasExited)
                    Proc.Kill();
                Directory.Delete(Folder, true);
            }
        }

        [Fact]
        public void StartCreatesLedgerAndOpensMenusWithoutDeviceError()
        {
            using (App1 app = new App1())
            {
                app.Start();
                // A first start creates 默认账本.KIS next to the copied program, opens the menu strip,
                // and logs nothing naming user32.
                Assert.True(File.Exists(app.Folder + "默认账本.KIS"));
                Assert.NotEqual("", App1.Xdo("search --name menuStrip1"));
                Assert.DoesNotContain("user32", app.Log.ToString());
            }
        }

        // Under Mono the main window's Load stops at the first hidden string and the window is then closed:
        // its FormClosing question is the first thing a user answers.
        [Fact]
        public void ExitAndCloseAskFirstAndCloseBacksUp()
        {
            using (App1 app = new App1())
            {
                // The ledger is built in the copy's folder before start, and a tb_07 row with i01
                // 88 and i03 1 points at a bak folder. Only the close path is then expected to
                // write the dated backup.
                SharedState.zbPath = app.Folder + "默认账本.KIS";
                SharedState.cnStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + SharedState.zbPath;
                Program.CreateLedger(app.Folder + "ledger.sql");
                Sub.ExeSqlNonQuery("insert into tb_07 (i01, i03, s01) values (88, 1, ?)", app.Folder + "bak");
                string bak = app.Folder + "bak/默认账本_bak_" + DateTime.Now.ToString("yyyyMMdd") + ".KIS";
                app.Start();
                // Escape answers the first question and the program keeps running with no question
                // box left open.
                app.Key("Escape");
                Assert.False(app.Proc.HasExited);
                Assert.Equal("", App1.Xdo("search --name ^Cancel$"));
                // The exit item under alt+s raises the question again, Return confirms, and that
                // exit writes no backup.
                app.Key("alt+s 6");
                Assert.NotEqual("", App1.Xdo("search --name ^Cancel$"));
                app.Key("Return");
                Assert.True(app.Proc.WaitForExit(20000));
                Assert.False(File.Exists(bak));
                app.Start();
                // On the second start, Return answers the close question, and that close writes
                // the dated backup within 90 seconds.
                app.Key("Return");
                Assert.True(app.Proc.WaitForExit(90000));
                Assert.True(File.Exists(bak));
            }
        }

        [Fact]
        public void UpdateStartsUpdaterAndEnds()
        {
            using (App1 app = new App1())
            {
                app.Start();
                app.Key("Escape");
                // The update item ends the program, and the updater's line must appear in the
                // captured output.
                app.Key("alt+u");
                Assert.True(app.Proc.WaitForExit(20000));
                Assert.True(App1.WaitFor(() => app.Log.ToString().Contains("AutoUpdate stand-in")));
            }
        }
    }
}
