/*
 * Runs one of three maintenance jobs on the current ledger, chosen by the mode passed to the
 * constructor: 0 recalculates stock balances for every id in tb_01, 1 compacts the ledger file,
 * and any other value deletes the business tables. The constructor sets the window title and
 * explanation for that mode. btnOk_Click dispatches on the same stored mode, then shows the title
 * followed by 完成！ and closes with DialogResult.OK. Cancel closes with DialogResult.Cancel.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SharedLib;

namespace MivoVex.UI
{
  public class Frmsjwh : Form
  {
    private const string JetProvider = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";
    private readonly int mode;
    private Label lblInfo;
    private Button btnOk;
    private Button btnCancel;

    public Frmsjwh(int mode) {
      this.mode = mode;
      InitializeComponent();
      switch (mode) {
        case 0:
          this.Text = "库存数据重算";
          lblInfo.Text = "将按各货品的进出明细，重新计算每一笔明细的结存数量、单价、金额和货品的当前库存。";
          break;
        case 1:
          this.Text = "数据库压缩与修复";
          lblInfo.Text = "将压缩整理当前账本，清除已删除数据占用的空间。操作前请关闭其他窗口。";
          break;
        default:
          this.Text = "账本数据清除";
          lblInfo.Text = "将清除当前账本的维修工单、单据、库存明细和货品资料，系统设置和操作员保留。清除后无法恢复！";
          break;
      }
    }

    private void btnOk_Click(object sender, EventArgs e) {
      // Only mode 2 asks for this extra confirmation. A value such as 3 also reaches ClearLedger,
      // but without the prompt.
      if (mode == 2 && MessageBox.Show("确定要清除当前账本的全部业务数据吗？清除后无法恢复！", "佳智源小贴士", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK) {
        return;
      }
      Cursor = Cursors.WaitCursor;
      if (mode == 0) {
        Recalc();
      } else if (mode == 1) {
        Compact();
      } else {
        ClearLedger();
      }
      Cursor = Cursors.Default;
      MessageBox.Show(this.Text + "完成！", "佳智源小贴士", MessageBoxButtons.OK, MessageBoxIcon.Information);
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    private void btnCancel_Click(object sender, EventArgs e) {
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }

    private void Recalc() {
      ArrayList ids = Sub.GetStrLst("select id from tb_01 order by id");
      Sub.RecalcStockBalances(ids, true, 0);
    }

    private void Compact() {
      // The compacted copy is written beside the ledger and then swapped in: the original is
      // deleted and the temp file is moved to its name. A temp file left from an earlier run is
      // removed first, so the compact writes to a free path.
      string tmp = SharedState.zbPath + ".compact.tmp";
      Sub.CloseDb();
      if (File.Exists(tmp)) {
        File.Delete(tmp);
      }
      // The source is the live connection string; the destination is a Jet connection string that
      // names the temp file.
      new JRO.JetEngine().CompactDatabase(SharedState.cnStr, JetProvider + tmp);
      File.Delete(SharedState.zbPath);
      File.Move(tmp, SharedState.zbPath);
    }

    private void ClearLedger() {
      ArrayList sqlLst = new ArrayList();
      // Each table gets one unconditional delete, in this fixed order, and all five statements go
      // to Sub.ExeSqlNonQuery as one list.
      foreach (string tb in new string[] { "tb_100", "tb_05", "tb_05b", "tb_55", "tb_01" }) {
        sqlLst.Add("delete from " + tb);
      }
      Sub.ExeSqlNonQuery(sqlLst);
    }

    private void InitializeComponent() {
      this.lblInfo = new Label();
      this.btnOk = new Button();
      this.btnCancel = new Button();
      this.SuspendLayout();
      this.lblInfo.Location = new Point(20, 20);
      this.lblInfo.Name = "lblInfo";
      this.lblInfo.Size = new Size(320, 60);
      this.btnOk.Location = new Point(160, 95);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new Size(75, 25);
      this.btnOk.Text = "确定";
      this.btnOk.Click += new EventHandler(this.btnOk_Click);
      this.btnCancel.Location = new Point(255, 95);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new Size(75, 25);
      this.btnCancel.Text = "取消";
      this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
      this.AcceptButton = this.btnOk;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new Size(360, 140);
      this.Controls.Add(this.lblInfo);
      this.Controls.Add(this.btnOk);
      this.Controls.Add(this.btnCancel);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Frmsjwh";
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterParent;
      this.ResumeLayout(false);
    }
  }
}
