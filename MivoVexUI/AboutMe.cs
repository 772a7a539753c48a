/*
 * An about box. On load it fills its labels from SharedState values and the application's product
 * version. Its one button closes it. The layout and the Load handler are wired up in
 * InitializeComponent before Load fires.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SharedLib;

namespace MivoVex.UI
{
  public class AboutMe : Form
  {
    private System.ComponentModel.IContainer components = null;
    private Label lblTitle;
    private Label lblVersion;
    private Label lblUser;
    private Label lblMsg;
    private Button btnOk;

    public AboutMe() {
      InitializeComponent();
    }

    private void AboutMe_Load(object sender, EventArgs e) {
      lblTitle.Text = string.Format("{0}{1}", SharedState.softSb, SharedState.SoftTitle);
      // Application.ProductVersion comes from the running executable's assembly and is shown after
      // a literal "V".
      lblVersion.Text = string.Format("版本: V{0}", Application.ProductVersion);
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
      this.lblTitle = new Label();
      this.lblVersion = new Label();
      this.lblUser = new Label();
      this.lblMsg = new Label();
      this.btnOk = new Button();
      this.SuspendLayout();
      this.lblTitle.Font = new Font("宋体", 12F, FontStyle.Bold);
      this.lblTitle.Location = new Point(20, 20);
      this.lblTitle.Name = "lblTitle";
      this.lblTitle.Size = new Size(460, 25);
      this.lblVersion.Location = new Point(20, 55);
      this.lblVersion.Name = "lblVersion";
      this.lblVersion.Size = new Size(460, 20);
      this.lblUser.Location = new Point(20, 80);
      this.lblUser.Name = "lblUser";
      this.lblUser.Size = new Size(460, 20);
      this.lblMsg.Location = new Point(20, 110);
      this.lblMsg.Name = "lblMsg";
      this.lblMsg.Size = new Size(460, 60);
      this.btnOk.Location = new Point(405, 180);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new Size(75, 25);
      this.btnOk.Text = "确定";
      this.btnOk.Click += new EventHandler(this.btnOk_Click);
      this.AcceptButton = this.btnOk;
      this.ClientSize = new Size(500, 220);
      this.Controls.Add(this.lblTitle);
      this.Controls.Add(this.lblVersion);
      this.Controls.Add(this.lblUser);
      this.Controls.Add(this.lblMsg);
      this.Controls.Add(this.btnOk);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "AboutMe";
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "关于软件";
      this.Load += new EventHandler(this.AboutMe_Load);
      this.ResumeLayout(false);
    }
  }
}
