/*
 * Checks FrmZbbfhf's backup and restore against a throwaway ledger made by TestLedger. Each test
 * puts a path into txtFolder or txtFile and clicks a button with PerformClick. TestLedger.Answer
 * reports the message boxes that click raised, and the test counts them. The test then checks the
 * file system or the number of WX001 orders in tb_100.
 */
using System;
using System.IO;
using System.Windows.Forms;
using MivoVex.UI;
using SharedLib;
using Xunit;

namespace MivoVex.Tests
{
    public class BackupTests
    {
        static T Find<T>(Form form, string name) where T : Control
        {
            // Controls.Find with true also searches nested containers. Indexing [0] throws when no
            // control has that name, which fails the test.
            return (T)form.Controls.Find(name, true)[0];
        }

        static string Orders()
        {
            // GetOneStr returns the count as text, so callers compare it with "1" and "0" rather
            // than with numbers.
            return Sub.GetOneStr("select count(id) from tb_100 where s01='WX001'");
        }

        [Fact]
        public void BackedUpOrderComesBackOnRestore()
        {
            using (TestLedger ledger = new TestLedger())
            using (FrmZbbfhf form = new FrmZbbfhf())
            {
                Sub.ExeSqlNonQuery("insert into tb_100 (s01, dt01, s02, i99) values (?, ?, ?, 0)", "WX001", "2024-05-01", "张三");
                Assert.Equal("1", Orders());
                form.Show();

                string folder = Path.Combine(ledger.Folder, "备份");
                Directory.CreateDirectory(folder);
                Find<TextBox>(form, "txtFolder").Text = folder;
                Assert.Single(TestLedger.Answer(Find<Button>(form, "btnBackup").PerformClick));
                string bak = Path.Combine(folder, "默认账本_bak_" + DateTime.Now.ToString("yyyyMMdd") + ".KIS");
                Assert.True(File.Exists(bak));

                Sub.ExeSqlNonQuery("delete from tb_100 where s01=?", "WX001");
                Assert.Equal("0", Orders());

                TextBox file = Find<TextBox>(form, "txtFile");
                Button restore = Find<Button>(form, "btnRestore");
                file.Text = bak;
                // With Cancel the restore question is the only box, and the deleted order must
                // stay deleted.
                Assert.Single(TestLedger.Answer(restore.PerformClick, DialogResult.Cancel));
                Assert.Equal("0", Orders());

                // With the default answer a second box follows the question, and the order count
                // back at 1 shows the backup copy replaced the live data.
                Assert.Equal(2, TestLedger.Answer(restore.PerformClick).Count);
                Assert.Equal("1", Orders());
            }
        }

        [Fact]
        public void EmptyOrMissingFolderIsRefusedAndWritesNothing()
        {
            using (TestLedger ledger = new TestLedger())
            using (FrmZbbfhf form = new FrmZbbfhf())
            {
                form.Show();
                string missing = Path.Combine(ledger.Folder, "无此文件夹");
                foreach (string text in new[] { "", missing })
                {
                    Find<TextBox>(form, "txtFolder").Text = text;
                    // An empty path and a path that does not exist are each refused with exactly
                    // one message box.
                    Assert.Single(TestLedger.Answer(Find<Button>(form, "btnBackup").PerformClick));
                }
                Assert.False(Directory.Exists(missing));
                // The ledger folder still holding a single entry shows neither refused click
                // created a folder or a file there.
                Assert.Single(Directory.GetFileSystemEntries(ledger.Folder));
            }
        }
    }
}
