/*
 * Starts the application. It points SharedState at the default ledger file in the program folder,
 * creates that ledger from ledger.sql when the file is missing, sets the trial flag from App, and
 * then runs the FrmMDI main window.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using SharedLib;
using belbenor;

namespace MivoVex.UI
{
  public static class Program
  {
    [STAThread]
    static void Main() {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      // AppPath ends with a separator, so file names can be appended to it directly, as the next
      // lines do.
      SharedState.AppPath = Application.StartupPath + Path.DirectorySeparatorChar;
      SharedState.LedgerName = "默认账本";
      SharedState.zbPath = SharedState.AppPath + SharedState.LedgerName + ".KIS";
      SharedState.cnStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + SharedState.zbPath;
      if (!File.Exists(SharedState.zbPath)) {
        CreateLedger(SharedState.AppPath + "ledger.sql");
      }
      SharedState.IsTrial = App.usernameIssame() ? 0 : 1;
      App.getusername();
      Application.Run(new FrmMDI());
    }

    /// <summary>
    /// 按建账脚本新建账本
    /// </summary>
    public static void CreateLedger(string sqlFile) {
      ArrayList List = new ArrayList();
      // Statements are split on every ';', so the script must not contain a semicolon inside a
      // statement. Empty or blank pieces, such as the one after the last ';', are skipped.
      foreach (string sql in File.ReadAllText(sqlFile).Split(';')) {
        if (sql.Trim() != "") {
          List.Add(sql);
        }
      }
      Sub.ExeSqlNonQuery(List);
    }
  }
}
