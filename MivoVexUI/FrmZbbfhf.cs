/*
 * Backs up and restores the current ledger by copying the whole file at SharedState.zbPath. The
 * backup half takes a folder, typed or picked with a browse dialog, and copies the ledger into it
 * under a dated name. The restore half takes a .KIS file, asks for confirmation, and copies that
 * file over the ledger. Both handlers stop with a warning when the path is empty or does not
 * exist, and both call Sub.CloseDb before File.Copy, so each copy runs with the database closed.
 * Errors from the copy are not caught here and propagate out of the click handler.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SharedLib;

namespace MivoVex.UI
{
  public class FrmZbbfhf : Form
  {
    private System.ComponentModel.IContainer components = null;
    private GroupBox grpBackup;
    private Label lblFolder;
    private TextBox txtFolder;
    private Button btnFolder;
    private Button btnBackup;
    private GroupBox grpRestore;
    private Label lblFile;
    private TextBox txtFile;
    private Button btnFile;
    private Button btnRestore;

    public FrmZbbfhf() {
      InitializeComponent();
    }

    private void btnFolder_Click(object sender, EventArgs e) {
      using (FolderBrowserDialog dlg = new FolderBrowserDialog()) {
        if (dlg.ShowDialog(this) == DialogResult.OK) {
          txtFolder.Text = dlg.SelectedPath;
        }
      }
    }

    private void btnBackup_Click(object sender, EventArgs e) {
      // Trim makes a path of only spaces count as empty and removes stray spaces around a typed
      // path.
      string folder = txtFolder.Text.Trim();
      if (string.IsNullOrEmpty(folder)) {
        MessageBox.Show("请先选择存放备份文件的文件夹!", "佳智源小贴士", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      if (!Directory.Exists(folder)) {
        MessageBox.Show(string.Format("文件夹不存在:\n\n{0}", folder), "佳智源小贴士", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      // The name is the ledger name, then _bak_, then today's date as eight yyyyMMdd digits, then
      // .KIS. For the ledger 默认账本 that is 默认账本_bak_ plus the date plus .KIS, so the name changes
      // only once a day.
      string backfilename = Path.Combine(folder, string.Format("{0}_bak_{1}.KIS", SharedState.LedgerName, DateTime.Now.ToString("yyyyMMdd")));
      Sub.CloseDb();
      // Overwrite is true, so a second backup on the same day to the same folder replaces the
      // first one.
      File.Copy(SharedState.zbPath, backfilename, true);
      MessageBox.Show(string.Format("账本已备份到:\n\n{0}", backfilename), "佳智源小贴士", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    private void btnFile_Click(object sender, EventArgs e) {
      using (OpenFileDialog dlg = new OpenFileDialog()) {
        dlg.Filter = "账本备份文件(*.KIS)|*.KIS";
        if (dlg.ShowDialog(this) == DialogResult.OK) {
          txtFile.Text = dlg.FileName;
        }
      }
    }

    private void btnRestore_Click(object sender, EventArgs e) {
      string file = txtFile.Text.Trim();
      if (string.IsNullOrEmpty(file)) {
        MessageBox.Show("请先选择要恢复的备份文件!", "佳智源小贴士", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      if (!File.Exists(file)) {
        MessageBox.Show(string.Format("备份文件不存在:\n\n{0}", file), "佳智源小贴士", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      // Only OK goes on; Cancel or closing the box leaves the ledger untouched.
      if (MessageBox.Show(string.Format("恢复后, 账本【{0}】中现有的数据将被备份文件中的数据替换, 且无法撤销!\n\n备份文件:{1}\n\n您确定要恢复吗?", SharedState.LedgerName, file), "佳智源小贴士", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK) {
        return;
      }
      Sub.CloseDb();
      // The ledger file is overwritten in place. Only the backup file's existence was checked
      // above, not its contents.
      File.Copy(file, SharedState.zbPath, true);
      MessageBox.Show(string.Format("账本【{0}】已从备份文件恢复:\n\n{1}", SharedState.LedgerName, file), "佳智源小贴士", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds two matching group boxes, each holding a label, a path box, a browse button and an
    /// action button, and wires the four Click handlers. Layout stays suspended while the controls
    /// are added and resumes at the end.
    /// </summary>
    private void InitializeComponent() {
      this.grpBackup = new GroupBox();
      this.lblFolder = new Label();
      this.txtFolder = new TextBox();
      this.btnFolder = new Button();
      this.btnBackup = new Button();
      this.grpRestore = new GroupBox();
      this.lblFile = new Label();
      this.txtFile = new TextBox();
      this.btnFile = new Button();
      this.btnRestore = new Button();
      this.grpBackup.SuspendLayout();
      this.grpRestore.SuspendLayout();
      this.SuspendLayout();
      // 
      // grpBackup
      // 
      this.grpBackup.Controls.Add(this.lblFolder);
      this.grpBackup.Controls.Add(this.txtFolder);
      this.grpBackup.Controls.Add(this.btnFolder);
      this.grpBackup.Controls.Add(this.btnBackup);
      this.grpBackup.Location = new Point(20, 20);
      this.grpBackup.Name = "grpBackup";
      this.grpBackup.Size = new Size(560, 70);
      this.grpBackup.Text = "账本备份";
      this.lblFolder.Location = new Point(15, 30);
      this.lblFolder.Name = "lblFolder";
      this.lblFolder.Size = new Size(80, 20);
      this.lblFolder.Text = "备份到文件夹:";
      this.txtFolder.Location = new Point(100, 27);
      this.txtFolder.Name = "txtFolder";
      this.txtFolder.Size = new Size(280, 21);
      this.btnFolder.Location = new Point(390, 25);
      this.btnFolder.Name = "btnFolder";
      this.btnFolder.Size = new Size(70, 25);
      this.btnFolder.Text = "浏览...";
      this.btnFolder.Click += new EventHandler(this.btnFolder_Click);
      this.btnBackup.Location = new Point(470, 25);
      this.btnBackup.Name = "btnBackup";
      this.btnBackup.Size = new Size(75, 25);
      this.btnBackup.Text = "备份";
      this.btnBackup.Click += new EventHandler(this.btnBackup_Click);
      // 
      // grpRestore
      // 
      this.grpRestore.Controls.Add(this.lblFile);
      this.grpRestore.Controls.Add(this.txtFile);
      this.grpRestore.Controls.Add(this.btnFile);
      this.grpRestore.Controls.Add(this.btnRestore);
      this.grpRestore.Location = new Point(20, 110);
      this.grpRestore.Name = "grpRestore";
      this.grpRestore.Size = new Size(560, 70);
      this.grpRestore.Text = "账本恢复";
      this.lblFile.Location = new Point(15, 30);
      this.lblFile.Name = "lblFile";
      this.lblFile.Size = new Size(80, 20);
      this.lblFile.Text = "备份文件:";
      this.txtFile.Location = new Point(100, 27);
      this.txtFile.Name = "txtFile";
      this.txtFile.Size = new Size(280, 21);
      this.btnFile.Location = new Point(390, 25);
      this.btnFile.Name = "btnFile";
      this.btnFile.Size = new Size(70, 25);
      this.btnFile.Text = "浏览...";
      this.btnFile.Click += new EventHandler(this.btnFile_Click);
      this.btnRestore.Location = new Point(470, 25);
      this.btnRestore.Name = "btnRestore";
      this.btnRestore.Size = new Size(75, 25);
      this.btnRestore.Text = "恢复";
      this.btnRestore.Click += new EventHandler(this.btnRestore_Click);
      // 
      // FrmZbbfhf
      // 
      this.ClientSize = new Size(600, 200);
      this.Controls.Add(this.grpBackup);
      this.Controls.Add(this.grpRestore);
      this.Name = "FrmZbbfhf";
      this.Text = "备份与恢复";
      this.grpBackup.ResumeLayout(false);
      this.grpBackup.PerformLayout();
      this.grpRestore.ResumeLayout(false);
      this.grpRestore.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
