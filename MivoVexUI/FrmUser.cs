/*
 * Maintains the operators in tb_08 and the department permissions in tb_06 that F reads. The grid
 * lists every operator, and selecting a row copies it into the edit panel through ShowUser, while
 * LoadQx ticks the permission boxes for that operator's department. Save writes the operator, then
 * both permission rows for the department, and reloads the grid with the same operator selected.
 * curId marks the row being edited, with 0 meaning a new operator, and loading keeps grid events
 * from refilling the fields while the grid is rebuilt.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SharedLib;

namespace MivoVex.UI
{
  /// <summary>
  /// 操作员管理:tb_08的操作员,及其部门在tb_06中的权限
  /// </summary>
  public class FrmUser : Form
  {
    private System.ComponentModel.IContainer components = null;
    private DataGridView dgvUser;
    private Panel pnlEdit;
    private Label lblBm;
    private TextBox txtBm;
    private Label lblName;
    private TextBox txtName;
    private Label lblPass;
    private TextBox txtPass;
    private Label lblRemark;
    private TextBox txtRemark;
    private CheckBox chkDisabled;
    private GroupBox grpQx;
    private CheckBox chkWxdj;
    private CheckBox chkCzygl;
    private CheckBox chkBfhf;
    private CheckBox chkGnset;
    private CheckBox chkSjwh;
    private Button btnNew;
    private Button btnSave;
    private Button btnDel;
    /// <summary>
    /// A snapshot of tb_08 used by ShowUser; only LoadUsers refreshes it.
    /// </summary>
    private DataTable czy;
    private int curId = 0;
    /// <summary>
    /// The department whose permissions the boxes currently show, so txtBm_Leave can tell when it
    /// changed.
    /// </summary>
    private string qxBm = "";
    private bool loading = false;

    public FrmUser() {
      InitializeComponent();
    }

    private void FrmUser_Load(object sender, EventArgs e) {
      LoadUsers(0);
    }

    /// <summary>
    /// 读取操作员列表,并选中编号为id的操作员(0为新增状态)
    /// </summary>
    private void LoadUsers(int id) {
      loading = true;
      // Unlike the login list, this includes disabled operators (i01=1).
      czy = Sub.GetTable("select id,s01,s02,s03,s04,i01 from tb_08 order by id");
      dgvUser.Rows.Clear();
      int sel = -1;
      foreach (DataRow row in czy.Rows) {
        int i = dgvUser.Rows.Add(row["id"], row["s01"], row["s02"], row["s04"], Convert.ToString(row["i01"]) == "1" ? "是" : "");
        if (Convert.ToInt32(row["id"]) == id) {
          sel = i;
        }
      }
      // Column 0 holds the hidden id, so selection targets the department cell; null leaves no
      // current row.
      dgvUser.CurrentCell = sel >= 0 ? dgvUser.Rows[sel].Cells[1] : null;
      loading = false;
      if (sel >= 0) {
        ShowUser(id);
      } else {
        ClearFields();
      }
    }

    private void dgvUser_CurrentCellChanged(object sender, EventArgs e) {
      if (!loading && dgvUser.CurrentRow != null) {
        ShowUser(Convert.ToInt32(dgvUser.CurrentRow.Cells[0].Value));
      }
    }

    private void ShowUser(int id) {
      // The id must exist in czy, because [0] is taken without checking for an empty result.
      DataRow row = czy.Select("id=" + id)[0];
      curId = id;
      txtBm.Text = Convert.ToString(row["s01"]);
      txtName.Text = Convert.ToString(row["s02"]);
      txtPass.Text = Convert.ToString(row["s03"]);
      txtRemark.Text = Convert.ToString(row["s04"]);
      chkDisabled.Checked = Convert.ToString(row["i01"]) == "1";
      LoadQx(txtBm.Text);
    }

    private void LoadQx(string bm) {
      qxBm = bm;
      // Module 0 carries four flags (i01, i10, i14, i15) and module 15 carries one (i01), matching
      // the two SaveQx calls in btnSave_Click.
      chkWxdj.Checked = F.qxpass_sjwx(bm, "i01");
      chkCzygl.Checked = F.qxpass_sjwx(bm, "i10");
      chkBfhf.Checked = F.qxpass_sjwx(bm, "i14");
      chkGnset.Checked = F.qxpass_sjwx(bm, "i15");
      chkSjwh.Checked = F.qxpass(bm, 15, "i01");
    }

    private void ClearFields() {
      curId = 0;
      txtBm.Text = "";
      txtName.Text = "";
      txtPass.Text = "";
      txtRemark.Text = "";
      chkDisabled.Checked = false;
      qxBm = "";
      chkWxdj.Checked = false;
      chkCzygl.Checked = false;
      chkBfhf.Checked = false;
      chkGnset.Checked = false;
      chkSjwh.Checked = false;
    }

    /// <summary>
    /// 部门改变后显示该部门已有的权限
    /// </summary>
    private void txtBm_Leave(object sender, EventArgs e) {
      // Reloading only on a real change keeps box edits made for the same department.
      if (txtBm.Text.Trim() != qxBm) {
        LoadQx(txtBm.Text.Trim());
      }
    }

    private void btnNew_Click(object sender, EventArgs e) {
      loading = true;
      dgvUser.CurrentCell = null;
      loading = false;
      ClearFields();
      txtBm.Focus();
    }

    private void btnSave_Click(object sender, EventArgs e) {
      string bm = txtBm.Text.Trim();
      string name = txtName.Text.Trim();
      if (name == "") {
        MessageBox.Show("操作员姓名不能为空!", "佳智源小贴士", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        txtName.Focus();
        return;
      }
      int disabled = chkDisabled.Checked ? 1 : 0;
      if (curId == 0) {
        Sub.ExeSqlNonQuery("insert into tb_08 (s01,s02,s03,s04,i01) values (?,?,?,?,?)", bm, name, txtPass.Text, txtRemark.Text, disabled);
        // The new operator's id is taken as the highest id, so curId points at that operator for
        // the permission save and the reselect.
        curId = Convert.ToInt32(Sub.GetTable("select max(id) from tb_08").Rows[0][0]);
      } else {
        Sub.ExeSqlNonQuery("update tb_08 set s01=?,s02=?,s03=?,s04=?,i01=? where id=?", bm, name, txtPass.Text, txtRemark.Text, disabled, curId);
      }
      // Permissions belong to the department, so these writes apply to every operator who shares
      // bm.
      SaveQx(bm, 0, "i01,i10,i14,i15", chkWxdj, chkCzygl, chkBfhf, chkGnset);
      SaveQx(bm, 15, "i01", chkSjwh);
      LoadUsers(curId);
    }

    /// <summary>
    /// 保存部门在模块mk中的权限,没有该行时新增
    /// </summary>
    private void SaveQx(string bm, int mk, string cols, params CheckBox[] chks) {
      // The layout is one 1 or 0 per box, then bm, then mk, matching both the update's set list
      // and where clause and the insert's column list.
      object[] values = new object[chks.Length + 2];
      string marks = "?,?";
      for (int i = 0; i < chks.Length; i++) {
        values[i] = chks[i].Checked ? 1 : 0;
        marks += ",?";
      }
      values[chks.Length] = bm;
      values[chks.Length + 1] = mk;
      if (Sub.GetTable("select id from tb_06 where s01=? and i00=?", bm, mk).Rows.Count > 0) {
        // For cols "i01,i10,i14,i15" this becomes "update tb_06 set i01=?,i10=?,i14=?,i15=? where
        // s01=? and i00=?".
        Sub.ExeSqlNonQuery(string.Format("update tb_06 set {0}=? where s01=? and i00=?", cols.Replace(",", "=?,")), values);
      } else {
        // marks starts with two entries for s01 and i00 and gains one per box, so four boxes give
        // six placeholders.
        Sub.ExeSqlNonQuery(string.Format("insert into tb_06 ({0},s01,i00) values ({1})", cols, marks), values);
      }
    }

    private void btnDel_Click(object sender, EventArgs e) {
      if (curId == 0) {
        return;
      }
      if (MessageBox.Show(string.Format("确定要删除操作员[{0}]吗?", txtName.Text), "佳智源小贴士", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK) {
        return;
      }
      // Only the operator row is removed; the department's tb_06 rows stay.
      Sub.ExeSqlNonQuery("delete from tb_08 where id=?", curId);
      // Reloading with 0 leaves nothing selected and clears the panel.
      LoadUsers(0);
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private Label NewLabel(string text, int y) {
      Label lbl = new Label();
      lbl.Location = new Point(15, y + 3);
      lbl.Size = new Size(60, 20);
      lbl.Text = text;
      return lbl;
    }

    private TextBox NewTextBox(string name, int y) {
      TextBox txt = new TextBox();
      txt.Location = new Point(80, y);
      txt.Name = name;
      txt.Size = new Size(170, 21);
      return txt;
    }

    private CheckBox NewCheckBox(string name, string text, int x, int y) {
      CheckBox chk = new CheckBox();
      chk.Location = new Point(x, y);
      chk.Name = name;
      chk.Size = new Size(110, 22);
      chk.Text = text;
      return chk;
    }

    private Button NewButton(string name, string text, int x, EventHandler click) {
      Button btn = new Button();
      // Every button sits on the row at y=345; only x varies.
      btn.Location = new Point(x, 345);
      btn.Name = name;
      btn.Size = new Size(70, 25);
      btn.Text = text;
      btn.Click += click;
      return btn;
    }

    private void InitializeComponent() {
      this.dgvUser = new DataGridView();
      this.pnlEdit = new Panel();
      this.lblBm = NewLabel("部    门:", 15);
      this.txtBm = NewTextBox("txtBm", 15);
      this.lblName = NewLabel("姓    名:", 45);
      this.txtName = NewTextBox("txtName", 45);
      this.lblPass = NewLabel("密    码:", 75);
      this.txtPass = NewTextBox("txtPass", 75);
      this.lblRemark = NewLabel("备    注:", 105);
      this.txtRemark = NewTextBox("txtRemark", 105);
      this.chkDisabled = NewCheckBox("chkDisabled", "禁用", 80, 135);
      this.grpQx = new GroupBox();
      this.chkWxdj = NewCheckBox("chkWxdj", "维修工单", 15, 25);
      this.chkCzygl = NewCheckBox("chkCzygl", "操作员管理", 130, 25);
      this.chkBfhf = NewCheckBox("chkBfhf", "备份与恢复", 15, 55);
      this.chkGnset = NewCheckBox("chkGnset", "系统功能设置", 130, 55);
      this.chkSjwh = NewCheckBox("chkSjwh", "数据维护", 15, 85);
      this.btnNew = NewButton("btnNew", "新增", 20, new EventHandler(this.btnNew_Click));
      this.btnSave = NewButton("btnSave", "保存", 100, new EventHandler(this.btnSave_Click));
      this.btnDel = NewButton("btnDel", "删除", 180, new EventHandler(this.btnDel_Click));
      ((System.ComponentModel.ISupportInitialize)(this.dgvUser)).BeginInit();
      this.pnlEdit.SuspendLayout();
      this.grpQx.SuspendLayout();
      this.SuspendLayout();
      this.dgvUser.AllowUserToAddRows = false;
      this.dgvUser.AllowUserToDeleteRows = false;
      this.dgvUser.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
      this.dgvUser.BackgroundColor = SystemColors.Window;
      this.dgvUser.Columns.Add("colId", "编号");
      this.dgvUser.Columns.Add("colBm", "部门");
      this.dgvUser.Columns.Add("colName", "姓名");
      this.dgvUser.Columns.Add("colRemark", "备注");
      this.dgvUser.Columns.Add("colDisabled", "禁用");
      this.dgvUser.Columns[0].Visible = false;
      this.dgvUser.Dock = DockStyle.Fill;
      this.dgvUser.MultiSelect = false;
      this.dgvUser.Name = "dgvUser";
      this.dgvUser.ReadOnly = true;
      this.dgvUser.RowHeadersVisible = false;
      this.dgvUser.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      this.dgvUser.CurrentCellChanged += new EventHandler(this.dgvUser_CurrentCellChanged);
      this.txtPass.PasswordChar = '*';
      this.txtBm.Leave += new EventHandler(this.txtBm_Leave);
      this.grpQx.Controls.Add(this.chkWxdj);
      this.grpQx.Controls.Add(this.chkCzygl);
      this.grpQx.Controls.Add(this.chkBfhf);
      this.grpQx.Controls.Add(this.chkGnset);
      this.grpQx.Controls.Add(this.chkSjwh);
      this.grpQx.Location = new Point(15, 170);
      this.grpQx.Name = "grpQx";
      this.grpQx.Size = new Size(250, 120);
      this.grpQx.Text = "部门权限";
      this.pnlEdit.Controls.Add(this.lblBm);
      this.pnlEdit.Controls.Add(this.txtBm);
      this.pnlEdit.Controls.Add(this.lblName);
      this.pnlEdit.Controls.Add(this.txtName);
      this.pnlEdit.Controls.Add(this.lblPass);
      this.pnlEdit.Controls.Add(this.txtPass);
      this.pnlEdit.Controls.Add(this.lblRemark);
      this.pnlEdit.Controls.Add(this.txtRemark);
      this.pnlEdit.Controls.Add(this.chkDisabled);
      this.pnlEdit.Controls.Add(this.grpQx);
      this.pnlEdit.Controls.Add(this.btnNew);
      this.pnlEdit.Controls.Add(this.btnSave);
      this.pnlEdit.Controls.Add(this.btnDel);
      this.pnlEdit.Dock = DockStyle.Right;
      this.pnlEdit.Name = "pnlEdit";
      this.pnlEdit.Size = new Size(280, 400);
      this.ClientSize = new Size(700, 400);
      this.Controls.Add(this.dgvUser);
      this.Controls.Add(this.pnlEdit);
      this.Name = "FrmUser";
      this.Text = "操作员管理";
      this.Load += new EventHandler(this.FrmUser_Load);
      ((System.ComponentModel.ISupportInitialize)(this.dgvUser)).EndInit();
      this.grpQx.ResumeLayout(false);
      this.pnlEdit.ResumeLayout(false);
      this.pnlEdit.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
