/*
 * Gives each test a new ledger in its own temporary folder, plus a helper that answers modal
 * dialogs. The static constructor waits for an X display. The instance constructor points
 * SharedState at the folder and then builds the ledger from ledger.sql. Dispose closes the
 * database and then deletes the folder. Answer runs an action while a timer closes each visible
 * modal form with a chosen result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SharedLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MivoVex.Tests
{
    /// <summary>A fresh ledger from ledger.sql in a folder of its own, as the program's start makes one.</summary>
    public sealed class TestLedger : IDisposable
    {
        /// <summary>
        /// Ends in exactly one separator, so file names such as ledger.sql can be appended to it
        /// directly.
        /// </summary>
        public static readonly string BuildFolder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        public readonly string Folder;
        /// <summary>
        /// Answer sets this from each dialog it closes, through a msgbox_text field; it is null
        /// when the form has no such field.
        /// </summary>
        public static string LastText;

        // This process opens the X display once, at its first form, for every test after it: wait until the tests' Xvfb answers.
        static TestLedger()
        {
            string err = "";
            // Retries up to 60 times, one second apart; the stderr of the last try goes into the
            // exception.
            for (int i = 0; i < 60; i++)
            {
                Process p = Process.Start(new ProcessStartInfo("xdotool", "getdisplaygeometry") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
                p.StandardOutput.ReadToEnd();
                err = p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode == 0)
                    return;
                System.Threading.Thread.Sleep(1000);
            }
            throw new InvalidOperationException("no X display at " + Environment.GetEnvironmentVariable("DISPLAY") + ": " + err);
        }

        public TestLedger()
        {
            Folder = Path.Combine(Path.GetTempPath(), "mivovex-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(Folder);
            SharedState.AppPath = Folder;
            SharedState.LedgerName = "默认账本";
            // The ledger file lies inside Folder, and cnStr names that file as the Jet data
            // source.
            SharedState.zbPath = Folder + "默认账本.KIS";
            SharedState.cnStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + SharedState.zbPath;
            MivoVex.UI.Program.CreateLedger(BuildFolder + "ledger.sql");
        }

        public void Dispose()
        {
            Sub.CloseDb();
            Directory.Delete(Folder, true);
        }

        /// <summary>Runs the action, answering each modal dialog it opens; returns the dialogs' captions.</summary>
        public static List<string> Answer(Action action, DialogResult answer = DialogResult.OK)
        {
            List<string> seen = new List<string>();
            // A Windows Forms timer ticks on the UI thread, so it still fires while a dialog
            // opened inside action runs its modal loop. Each tick closes at most one dialog.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Modal && f.Visible)
                    {
                        seen.Add(f.Text);
                        FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        LastText = text == null ? null : (string)text.GetValue(f);
                        // Setting DialogResult on a modal form closes it, and ShowDialog returns
                        // answer to the code that opened it.
                        f.DialogResult = answer;
                        break;
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Stopped in finally, so no later tick can answer another test's dialogs, even
                // when action throws.
                timer.Stop();
                timer.Dispose();
            }
            return seen;
        }
    }
}
