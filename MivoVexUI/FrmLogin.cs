/*
 * A login dialog. Load lists the operators in tb_08 whose i01 is 0. OK checks the typed password
 * against the selected row, copies that row into SharedState.CurrentOperator and raises
 * Evnt_ReturnUserName. Cancel closes the database through Sub and ends the process.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SharedLib;

namespace MivoVex.UI
{
  /// <summary>
  /// Handlers receive the operator who just logged in and a text that FrmLogin fills with the
  /// EncryptText result for softuser.Name3.
  /// </summary>
  public delegate void delegate_return_czy(SharedState.Operator User, string softtitle);

  public class FrmLogin : Form
  {
    private System.ComponentModel.IContainer components = null;
    private Label lblCzy;
    private ComboBox cmbCzy;
    private Label lblPass;
    private TextBox txtPass;
    private Button btnOk;
    private Button btnCancel;
    /// <summary>
    /// Rows are kept in the same order as the cmbCzy items, so a combo index doubles as a row
    /// index.
    /// </summary>
    private DataTable czy;

    public event delegate_return_czy Evnt_ReturnUserName;

    public FrmLogin() {
      InitializeComponent();
    }

    private void FrmLogin_Load(object sender, EventArgs e) {
      czy = Sub.GetTable("select id,s01,s02,s03,s04 from tb_08 where i01=0 order by id");
      cmbCzy.Items.Clear();
      foreach (DataRow row in czy.Rows) {
        cmbCzy.Items.Add(string.Format("{0}.{1}", row["s01"], row["s02"]));
      }
      if (cmbCzy.Items.Count > 0) {
        cmbCzy.SelectedIndex = 0;
      }
    }

    private void btnOk_Click(object sender, EventArgs e) {
      if (cmbCzy.SelectedIndex < 0) {
        MessageBox.Show("请选择操作员!", "佳智源小贴士", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      DataRow row = czy.Rows[cmbCzy.SelectedIndex];
      // This is an exact comparison with s03; the typed text is not trimmed.
      if (Convert.ToString(row["s03"]) != txtPass.Text) {
        MessageBox.Show("密码错误,请重新输入!", "佳智源小贴士", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        txtPass.SelectAll();
        return;
      }
      SharedState.CurrentOperator.Id = Convert.ToInt32(row["id"]);
      SharedState.CurrentOperator.Department = Convert.ToString(row["s01"]);
      SharedState.CurrentOperator.Name = Convert.ToString(row["s02"]);
      SharedState.CurrentOperator.Password = Convert.ToString(row["s03"]);
      SharedState.CurrentOperator.Remark = Convert.ToString(row["s04"]);
      SharedState.CurrentOperator.Disabled = false;
      // DialogResult is set before the event is raised, and a modal dialog closes once this
      // handler returns, even with no subscriber.
      this.DialogResult = DialogResult.OK;
      if (Evnt_ReturnUserName != null) {
        Evnt_ReturnUserName(SharedState.CurrentOperator, belbenor.Crypto.EncryptText(SharedState.softuser.Name3));
      }
    }

    private void btnCancel_Click(object sender, EventArgs e) {
      Sub.CloseDb();
      // Exit code 0 ends the whole process, not just this dialog.
      Environment.Exit(0);
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.lblCzy = new Label();
      this.cmbCzy = new ComboBox();
      this.lblPass = new Label();
      this.txtPass = new TextBox();
      this.btnOk = new Button();
      this.btnCancel = new Button();
      this.SuspendLayout();
      this.lblCzy.Location = new Point(30, 30);
      this.lblCzy.Size = new Size(60, 20);
      this.lblCzy.Text = "操作员:";
      this.cmbCzy.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cmbCzy.Location = new Point(95, 27);
      this.cmbCzy.Name = "cmbCzy";
      this.cmbCzy.Size = new Size(170, 20);
      this.lblPass.Location = new Point(30, 65);
      this.lblPass.Size = new Size(60, 20);
      this.lblPass.Text = "密  码:";
      this.txtPass.Location = new Point(95, 62);
      this.txtPass.Name = "txtPass";
      this.txtPass.PasswordChar = '*';
      this.txtPass.Size = new Size(170, 21);
      this.btnOk.Location = new Point(95, 105);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new Size(75, 25);
      this.btnOk.Text = "确定";
      this.btnOk.Click += new EventHandler(this.btnOk_Click);
      this.btnCancel.Location = new Point(190, 105);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new Size(75, 25);
      this.btnCancel.Text = "取消";
      this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
      this.ClientSize = new Size(300, 150);
      this.Controls.Add(this.lblCzy);
      this.Controls.Add(this.cmbCzy);
      this.Controls.Add(this.lblPass);
      this.Controls.Add(this.txtPass);
      this.Controls.Add(this.btnOk);
      this.Controls.Add(this.btnCancel);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FrmLogin";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "操作员登录";
      this.Load += new EventHandler(this.FrmLogin_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
