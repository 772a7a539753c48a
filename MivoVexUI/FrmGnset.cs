/*
 * Edits system settings kept as rows of tb_07, each picked by its i01 code: two rows of custom
 * order-field names, one row for the order title and contact text, one for the print logo and one
 * for automatic backup. Load reads each row through GetRow and fills the controls; a missing row
 * shows as empty text and unchecked boxes. Save writes each row back through SaveRow, which
 * updates and falls back to an insert, and then copies the logo choice into SharedState. The
 * controls are built in code with AddGroup and AddField.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SharedLib;

namespace MivoVex.UI
{
  /// <summary>
  /// 系统功能设置:tb_07的801、802(工单自定义字段名称)、803(工单标题、联系信息)、301(打印LOGO)、88(退出时自动备份)
  /// </summary>
  public class FrmGnset : Form
  {
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Six name boxes; the box at index r*3+c holds column s0(c+1) of row 801+r.
    /// </summary>
    private TextBox[] txtZdy = new TextBox[6];
    private TextBox txtTitle;
    private TextBox txtContact;
    private CheckBox chkPrintLogo;
    private TextBox txtLogo;
    private CheckBox chkAutoBackup;
    private TextBox txtBackupPath;
    private Button btnBrowse;
    private Button btnSave;
    private Button btnCancel;

    public FrmGnset() {
      InitializeComponent();
    }

    #region 读取设置
    /// <summary>
    /// 读取tb_07中一个设置行,缺行时返回null
    /// </summary>
    private static DataRow GetRow(int i01) {
      // Only code 88 is filtered to i99=0; for every code, the lowest id wins when several rows
      // match.
      string sql = "select i02,i03,s01,s02,s03 from tb_07 where i01=?" + (i01 == 88 ? " and i99=0" : "") + " order by id";
      DataTable dt = Sub.GetTable(sql, i01);
      return dt.Rows.Count > 0 ? dt.Rows[0] : null;
    }

    private static string Str(DataRow row, string col) {
      return row == null ? "" : Convert.ToString(row[col]);
    }

    private static bool Flag(DataRow row, string col) {
      // A flag counts as set only when its trimmed text is "1", so a missing row reads as
      // unchecked.
      return Str(row, col).Trim() == "1";
    }

    private void FrmGnset_Load(object sender, EventArgs e) {
      for (int r = 0; r < 2; r++) {
        DataRow row = GetRow(801 + r);
        for (int c = 0; c < 3; c++) {
          // For example, r=1 and c=2 put column s03 of row 802 into txtZdy[5].
          txtZdy[r * 3 + c].Text = Str(row, "s0" + (c + 1));
        }
      }
      DataRow title = GetRow(803);
      txtTitle.Text = Str(title, "s01");
      txtContact.Text = Str(title, "s02");
      DataRow logo = GetRow(301);
      chkPrintLogo.Checked = Flag(logo, "i02");
      txtLogo.Text = Str(logo, "s01");
      DataRow backup = GetRow(88);
      chkAutoBackup.Checked = Flag(backup, "i03");
      txtBackupPath.Text = Str(backup, "s01");
    }
    #endregion

    #region 保存设置
    /// <summary>
    /// 更新一个设置行,缺行时插入(i99=0)
    /// </summary>
    private static void SaveRow(int i01, string[] cols, object[] values) {
      object[] all = new object[values.Length + 1];
      values.CopyTo(all, 0);
      all[values.Length] = i01;
      // For i01=88 and cols {i03,s01} this builds "update tb_07 set i03=?,s01=? where i01=? and
      // i99=0", and the parameters are the values followed by i01 in that order.
      string update = string.Format("update tb_07 set {0}=? where i01=?{1}", string.Join("=?,", cols), i01 == 88 ? " and i99=0" : "");
      // Zero affected rows means the setting row does not exist yet, so the parameters are rebuilt
      // with i01 first to match the insert's column list.
      if (Sub.ExeSqlNonQuery(update, all) == 0) {
        all = new object[values.Length + 1];
        all[0] = i01;
        values.CopyTo(all, 1);
        // With two values this yields "?,?,?": one mark for i01 plus one per value, while i99 is
        // written as a literal 0.
        string marks = "?" + new string(',', values.Length).Replace(",", ",?");
        Sub.ExeSqlNonQuery(string.Format("insert into tb_07 (i01,{0},i99) values ({1},0)", string.Join(",", cols), marks), all);
      }
    }

    private void btnSave_Click(object sender, EventArgs e) {
      string[] s0x = { "s01", "s02", "s03" };
      for (int r = 0; r < 2; r++) {
        SaveRow(801 + r, s0x, new object[] { txtZdy[r * 3].Text.Trim(), txtZdy[r * 3 + 1].Text.Trim(), txtZdy[r * 3 + 2].Text.Trim() });
      }
      SaveRow(803, new string[] { "s01", "s02" }, new object[] { txtTitle.Text.Trim(), txtContact.Text.Trim() });
      string logo = txtLogo.Text.Trim();
      SaveRow(301, new string[] { "i02", "s01" }, new object[] { chkPrintLogo.Checked ? 1 : 0, logo });
      SaveRow(88, new string[] { "i03", "s01" }, new object[] { chkAutoBackup.Checked ? 1 : 0, txtBackupPath.Text.Trim() });

      // Only a checked box replaces the filename, using plogo.jpg when the path is blank;
      // unchecking leaves the earlier filename in SharedState.
      if (chkPrintLogo.Checked) {
        SharedState.PrintLogo = 1;
        SharedState.PrintLogoFilename = logo != "" ? logo : "plogo.jpg";
      } else {
        SharedState.PrintLogo = 0;
      }

      MessageBox.Show("系统功能设置已保存!", "佳智源小贴士", MessageBoxButtons.OK, MessageBoxIcon.Information);
      this.DialogResult = DialogResult.OK;
      // A modal form closes as soon as DialogResult is set, so Close is needed only when the form
      // is shown modeless.
      if (!this.Modal) {
        this.Close();
      }
    }
    #endregion

    private void btnBrowse_Click(object sender, EventArgs e) {
      using (FolderBrowserDialog dlg = new FolderBrowserDialog()) {
        dlg.Description = "请选择自动备份账本的文件夹";
        if (txtBackupPath.Text.Trim() != "") {
          dlg.SelectedPath = txtBackupPath.Text.Trim();
        }
        if (dlg.ShowDialog(this) == DialogResult.OK) {
          txtBackupPath.Text = dlg.SelectedPath;
        }
      }
    }

    private void btnCancel_Click(object sender, EventArgs e) {
      this.DialogResult = DialogResult.Cancel;
      if (!this.Modal) {
        this.Close();
      }
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private GroupBox AddGroup(string text, int y, int height) {
      GroupBox grp = new GroupBox();
      grp.Location = new Point(10, y);
      grp.Size = new Size(500, height);
      grp.Text = text;
      this.Controls.Add(grp);
      return grp;
    }

    private TextBox AddField(Control parent, string caption, string name, int x, int y, int width) {
      Label lbl = new Label();
      lbl.Location = new Point(x, y + 3);
      lbl.Size = new Size(80, 20);
      lbl.TextAlign = ContentAlignment.TopRight;
      lbl.Text = caption;
      TextBox txt = new TextBox();
      txt.Location = new Point(x + 85, y);
      txt.Name = name;
      txt.Size = new Size(width, 21);
      parent.Controls.Add(lbl);
      parent.Controls.Add(txt);
      return txt;
    }

    private void InitializeComponent() {
      this.SuspendLayout();

      GroupBox grpZdy = AddGroup("工单自定义字段名称", 10, 85);
      for (int i = 0; i < 6; i++) {
        this.txtZdy[i] = AddField(grpZdy, string.Format("自定义{0}:", i + 1), "txtZdy" + (i + 1), 5 + (i % 3) * 160, 22 + (i / 3) * 30, 65);
      }

      GroupBox grpTitle = AddGroup("工单打印", 105, 85);
      this.txtTitle = AddField(grpTitle, "工单标题:", "txtTitle", 5, 22, 385);
      this.txtContact = AddField(grpTitle, "联系信息:", "txtContact", 5, 52, 385);

      GroupBox grpLogo = AddGroup("LOGO", 200, 55);
      this.chkPrintLogo = new CheckBox();
      this.chkPrintLogo.Location = new Point(15, 22);
      this.chkPrintLogo.Name = "chkPrintLogo";
      this.chkPrintLogo.Size = new Size(100, 20);
      this.chkPrintLogo.Text = "打印LOGO";
      grpLogo.Controls.Add(this.chkPrintLogo);
      this.txtLogo = AddField(grpLogo, "图片文件:", "txtLogo", 150, 22, 250);

      GroupBox grpBackup = AddGroup("退出时自动备份账本", 265, 85);
      this.chkAutoBackup = new CheckBox();
      this.chkAutoBackup.Location = new Point(15, 22);
      this.chkAutoBackup.Name = "chkAutoBackup";
      this.chkAutoBackup.Size = new Size(200, 20);
      this.chkAutoBackup.Text = "退出系统时自动备份账本";
      grpBackup.Controls.Add(this.chkAutoBackup);
      this.txtBackupPath = AddField(grpBackup, "备份文件夹:", "txtBackupPath", 5, 52, 300);
      this.btnBrowse = new Button();
      this.btnBrowse.Location = new Point(400, 50);
      this.btnBrowse.Name = "btnBrowse";
      this.btnBrowse.Size = new Size(75, 25);
      this.btnBrowse.Text = "浏览";
      this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
      grpBackup.Controls.Add(this.btnBrowse);

      this.btnSave = new Button();
      this.btnSave.Location = new Point(325, 362);
      this.btnSave.Name = "btnSave";
      this.btnSave.Size = new Size(75, 25);
      this.btnSave.Text = "保存";
      this.btnSave.Click += new EventHandler(this.btnSave_Click);
      this.btnCancel = new Button();
      this.btnCancel.Location = new Point(415, 362);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new Size(75, 25);
      this.btnCancel.Text = "取消";
      this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
      this.Controls.Add(this.btnSave);
      this.Controls.Add(this.btnCancel);

      this.AcceptButton = this.btnSave;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new Size(520, 400);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FrmGnset";
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "系统功能设置";
      this.Load += new EventHandler(this.FrmGnset_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
