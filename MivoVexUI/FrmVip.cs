/*
 * Shows the edition, the registered unit and the message from SharedState. The edition reads as
 * the free trial when SharedState.IsTrial is 1 and as the VIP edition for any other value. The
 * only button closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SharedLib;

namespace MivoVex.UI
{
  public class FrmVip : Form
  {
    private System.ComponentModel.IContainer components = null;
    private Label lblEdition;
    private Label lblUser;
    private Label lblMsg;
    private Button btnOk;

    public FrmVip() {
      InitializeComponent();
    }

    private void FrmVip_Load(object sender, EventArgs e) {
      lblEdition.Text = string.Format("当前版本: {0}", SharedState.IsTrial == 1 ? "免费试用版" : "VIP正式版");
      lblUser.Text = string.Format("注册单位: {0}", SharedState.softuser.Name3);
      lblMsg.Text = SharedState.MyMsgInfo;
    }

    private void btnOk_Click(object sender, EventArgs e) {
      this.Close();
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.lblEdition = new Label();
      this.lblUser = new Label();
      this.lblMsg = new Label();
      this.btnOk = new Button();
      this.SuspendLayout();
      this.lblEdition.Font = new Font("宋体", 12F, FontStyle.Bold);
      this.lblEdition.Location = new Point(20, 20);
      this.lblEdition.Name = "lblEdition";
      this.lblEdition.Size = new Size(460, 25);
      this.lblUser.Location = new Point(20, 55);
      this.lblUser.Name = "lblUser";
      this.lblUser.Size = new Size(460, 20);
      this.lblMsg.Location = new Point(20, 85);
      this.lblMsg.Name = "lblMsg";
      this.lblMsg.Size = new Size(460, 60);
      this.btnOk.Location = new Point(405, 155);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new Size(75, 25);
      this.btnOk.Text = "确定";
      this.btnOk.Click += new EventHandler(this.btnOk_Click);
      this.AcceptButton = this.btnOk;
      this.ClientSize = new Size(500, 195);
      this.Controls.Add(this.lblEdition);
      this.Controls.Add(this.lblUser);
      this.Controls.Add(this.lblMsg);
      this.Controls.Add(this.btnOk);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FrmVip";
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "升级为VIP版";
      this.Load += new EventHandler(this.FrmVip_Load);
      this.ResumeLayout(false);
    }
  }
}
