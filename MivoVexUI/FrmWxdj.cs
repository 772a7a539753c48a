/*
 * Edits repair orders kept in tb_100. The fields at the top hold one order, and the grid below
 * lists every order not marked deleted. Load sets the six custom captions from tb_07, fills the
 * grid and starts a blank order. Picking a row loads that order, Save inserts or updates and then
 * reloads both grid and fields, and Delete only sets i99 to 1. Every change the code itself makes
 * to the selection or the date runs with loading set, so the event handlers stay quiet.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SharedLib;

namespace MivoVex.UI
{
  /// <summary>
  /// 维修工单
  /// </summary>
  public class FrmWxdj : Form
  {
    private System.ComponentModel.IContainer components = null;
    private TextBox txtS01;
    private DateTimePicker dtpDt01;
    private TextBox txtS02;
    private TextBox txtS03;
    private TextBox txtS04;
    private TextBox txtS05;
    private TextBox txtS06;
    private TextBox[] txtCustom = new TextBox[6];
    private Label[] lblCustom = new Label[6];
    private NumericUpDown numD01;
    private ComboBox cmbS13;
    private Button btnNew;
    private Button btnSave;
    private Button btnDelete;
    private DataGridView dgvList;

    /// <summary>当前工单的id,0为新工单</summary>
    private int currentId = 0;
    /// <summary>正在装载列表或工单,不响应选择与日期变化</summary>
    private bool loading = false;

    private static readonly string[] DefaultCaptions = { "自定义1", "自定义2", "自定义3", "自定义4", "自定义5", "自定义6" };
    /// <summary>
    /// Index 0 is the default for new orders and for stored values that match no entry.
    /// </summary>
    private static readonly string[] Statuses = { "在修", "已修好", "已取机" };
    /// <summary>
    /// id comes first, and the other 15 columns line up with the 15 grid columns, which LoadList
    /// relies on.
    /// </summary>
    private const string OrderColumns = "id,s01,dt01,s02,s03,s04,s05,s06,s07,s08,s09,s10,s11,s12,d01,s13";

    public FrmWxdj() {
      InitializeComponent();
    }

    private void FrmWxdj_Load(object sender, EventArgs e) {
      LoadCaptions();
      LoadList(0);
      NewOrder();
    }

    #region 自定义字段名称
    /// <summary>
    /// 按tb_07的801、802行设置六个自定义字段的名称,缺行或为空时用默认名称
    /// </summary>
    private void LoadCaptions() {
      string[] captions = (string[])DefaultCaptions.Clone();
      for (int r = 0; r < 2; r++) {
        DataTable dt = Sub.GetTable("select s01,s02,s03 from tb_07 where i01=? order by id", 801 + r);
        if (dt.Rows.Count == 0) {
          continue;
        }
        for (int c = 0; c < 3; c++) {
          string s = Convert.ToString(dt.Rows[0][c]).Trim();
          if (s != "") {
            captions[r * 3 + c] = s;
          }
        }
      }
      for (int i = 0; i < 6; i++) {
        lblCustom[i].Text = captions[i] + ":";
        // i=0 gives grid column colS07 and i=5 gives colS12, the names InitializeComponent
        // creates.
        dgvList.Columns["colS" + (7 + i).ToString("00")].HeaderText = captions[i];
      }
    }
    #endregion

    #region 列表
    /// <summary>
    /// 装载未删除的工单,最新的在前;selectId不为0时选中该工单
    /// </summary>
    private void LoadList(int selectId) {
      loading = true;
      try {
        DataTable dt = Sub.GetTable("select " + OrderColumns + " from tb_100 where i99=0 order by dt01 desc, s01 desc, id desc");
        dgvList.Rows.Clear();
        int selectIndex = -1;
        foreach (DataRow row in dt.Rows) {
          // Column 0 (id) is skipped so that values[k] fills grid column k; DBNull becomes empty
          // text.
          object[] values = new object[dt.Columns.Count - 1];
          for (int i = 1; i < dt.Columns.Count; i++) {
            values[i - 1] = row[i] is DBNull ? "" : row[i];
          }
          // values[1] is dt01, shown as yyyy-MM-dd, and values[13] is d01, shown with two
          // decimals, so 35 shows as 35.00.
          values[1] = DateText(row["dt01"]);
          values[13] = ToDouble(row["d01"]).ToString("0.00");
          int index = dgvList.Rows.Add(values);
          int id = Convert.ToInt32(row["id"]);
          dgvList.Rows[index].Tag = id;
          if (id == selectId) {
            selectIndex = index;
          }
        }
        if (selectIndex >= 0) {
          dgvList.CurrentCell = dgvList.Rows[selectIndex].Cells[0];
          dgvList.Rows[selectIndex].Selected = true;
        } else {
          dgvList.CurrentCell = null;
          dgvList.ClearSelection();
        }
      } finally {
        loading = false;
      }
    }

    private void dgvList_SelectionChanged(object sender, EventArgs e) {
      // Events are ignored while loading, when nothing is selected, or for a row without an id
      // tag.
      if (loading || dgvList.SelectedRows.Count == 0 || dgvList.SelectedRows[0].Tag == null) {
        return;
      }
      LoadOrder((int)dgvList.SelectedRows[0].Tag);
    }
    #endregion

    #region 工单
    /// <summary>
    /// 把一张工单装入各字段
    /// </summary>
    private void LoadOrder(int id) {
      DataTable dt = Sub.GetTable("select " + OrderColumns + " from tb_100 where id=?", id);
      if (dt.Rows.Count == 0) {
        // If the id has no row, the fields and currentId are left untouched.
        return;
      }
      DataRow row = dt.Rows[0];
      loading = true;
      try {
        currentId = id;
        txtS01.Text = Convert.ToString(row["s01"]);
        DateTime date;
        dtpDt01.Value = DateTime.TryParse(Convert.ToString(row["dt01"]), out date) ? date.Date : DateTime.Today;
        txtS02.Text = Convert.ToString(row["s02"]);
        txtS03.Text = Convert.ToString(row["s03"]);
        txtS04.Text = Convert.ToString(row["s04"]);
        txtS05.Text = Convert.ToString(row["s05"]);
        txtS06.Text = Convert.ToString(row["s06"]);
        for (int i = 0; i < 6; i++) {
          txtCustom[i].Text = Convert.ToString(row["s" + (7 + i).ToString("00")]);
        }
        decimal fee = (decimal)ToDouble(row["d01"]);
        // The fee is clamped to the control's 0 to 99999999 range, since an out-of-range Value
        // would throw; a stored -5 shows as 0.
        numD01.Value = Math.Max(numD01.Minimum, Math.Min(numD01.Maximum, fee));
        int status = Array.IndexOf(Statuses, Convert.ToString(row["s13"]));
        cmbS13.SelectedIndex = status < 0 ? 0 : status;
      } finally {
        loading = false;
      }
    }

    /// <summary>
    /// 清空各字段,给出新单号
    /// </summary>
    private void NewOrder() {
      loading = true;
      try {
        currentId = 0;
        // The date is reset before the number is generated because the number depends on it, and
        // loading keeps dtpDt01_ValueChanged from generating it a second time.
        dtpDt01.Value = DateTime.Today;
        txtS02.Text = "";
        txtS03.Text = "";
        txtS04.Text = "";
        txtS05.Text = "";
        txtS06.Text = "";
        foreach (TextBox t in txtCustom) {
          t.Text = "";
        }
        numD01.Value = 0;
        cmbS13.SelectedIndex = 0;
        // The number comes from Sub.GetNewDanID_sjwx for the order date with prefix WX. It is only
        // displayed here, because btnSave_Click asks for a number again when inserting.
        txtS01.Text = Sub.GetNewDanID_sjwx(dtpDt01.Value.Date, "WX", 0);
        dgvList.CurrentCell = null;
        dgvList.ClearSelection();
      } finally {
        loading = false;
      }
      txtS02.Focus();
    }

    private void dtpDt01_ValueChanged(object sender, EventArgs e) {
      // Only a new order gets a fresh number when its date changes; saved orders keep theirs.
      if (!loading && currentId == 0) {
        txtS01.Text = Sub.GetNewDanID_sjwx(dtpDt01.Value.Date, "WX", 0);
      }
    }

    private void btnNew_Click(object sender, EventArgs e) {
      NewOrder();
    }

    private void btnSave_Click(object sender, EventArgs e) {
      if (txtS02.Text.Trim() == "") {
        MessageBox.Show("客户姓名不能为空,请输入客户姓名!", "佳智源小贴士", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        txtS02.Focus();
        return;
      }
      DateTime date = dtpDt01.Value.Date;
      // These 14 values follow the order of fields below: date first, status last.
      object[] values = {
        date, txtS02.Text.Trim(), txtS03.Text.Trim(), txtS04.Text.Trim(), txtS05.Text.Trim(), txtS06.Text.Trim(),
        txtCustom[0].Text.Trim(), txtCustom[1].Text.Trim(), txtCustom[2].Text.Trim(),
        txtCustom[3].Text.Trim(), txtCustom[4].Text.Trim(), txtCustom[5].Text.Trim(),
        (double)numD01.Value, Convert.ToString(cmbS13.SelectedItem ?? Statuses[0])
      };
      const string fields = "dt01,s02,s03,s04,s05,s06,s07,s08,s09,s10,s11,s12,d01,s13";
      if (currentId == 0) {
        // The number is fetched again at save time, so it can differ from the one shown in txtS01;
        // LoadOrder afterwards displays the stored one.
        string number = Sub.GetNewDanID_sjwx(date, "WX", 0);
        object[] all = new object[values.Length + 1];
        all[0] = number;
        values.CopyTo(all, 1);
        // There are 15 placeholders, s01 plus the 14 fields, and i99 is written as a literal 0 so
        // the order appears in LoadList.
        Sub.ExeSqlNonQuery("insert into tb_100 (s01," + fields + ",i99) values (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,0)", all);
        DataTable dt = Sub.GetTable("select max(id) from tb_100 where s01=?", number);
        currentId = Convert.ToInt32(dt.Rows[0][0]);
      } else {
        object[] all = new object[values.Length + 1];
        values.CopyTo(all, 0);
        all[values.Length] = currentId;
        // fields.Replace yields "dt01=?,s02=?,...,s13=?", and currentId goes last for the where
        // clause.
        Sub.ExeSqlNonQuery("update tb_100 set " + fields.Replace(",", "=?,") + "=? where id=?", all);
      }
      int savedId = currentId;
      LoadList(savedId);
      // LoadList selects the row with events muted, so LoadOrder is called directly to show the
      // saved values.
      LoadOrder(savedId);
    }

    private void btnDelete_Click(object sender, EventArgs e) {
      if (currentId == 0 || MessageBox.Show(string.Format("您确定要删除工单【{0}】吗?", txtS01.Text), "佳智源小贴士", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK) {
        return;
      }
      // This is a soft delete: the row stays in tb_100, but LoadList filters out i99=1.
      Sub.ExeSqlNonQuery("update tb_100 set i99=1 where id=?", currentId);
      LoadList(0);
      NewOrder();
    }
    #endregion

    private static double ToDouble(object value) {
      double d;
      // Null, DBNull and non-numeric text all give 0.
      return double.TryParse(Convert.ToString(value), out d) ? d : 0;
    }

    private static string DateText(object value) {
      DateTime d;
      return DateTime.TryParse(Convert.ToString(value), out d) ? d.ToString("yyyy-MM-dd") : Convert.ToString(value);
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private Label AddLabel(string text, int x, int y) {
      Label lbl = new Label();
      lbl.Location = new Point(x, y + 3);
      lbl.Size = new Size(75, 20);
      lbl.TextAlign = ContentAlignment.TopRight;
      lbl.Text = text;
      this.Controls.Add(lbl);
      return lbl;
    }

    private TextBox AddTextBox(string name, int x, int y, int width) {
      TextBox txt = new TextBox();
      txt.Location = new Point(x, y);
      txt.Name = name;
      txt.Size = new Size(width, 21);
      this.Controls.Add(txt);
      return txt;
    }

    /// <summary>
    /// Builds the form in code as three label and input columns at the x positions in xl and xt.
    /// The six custom fields fill rows at y 102 and 132; for example, i=4 lands in column 1 at y
    /// 132. The grid columns are named colS01 to colS13, the names LoadCaptions looks up.
    /// </summary>
    private void InitializeComponent() {
      this.SuspendLayout();
      int[] xl = { 10, 250, 490 };
      int[] xt = { 90, 330, 570 };
      const int w = 150;

      AddLabel("工单号:", xl[0], 12);
      this.txtS01 = AddTextBox("txtS01", xt[0], 12, w);
      this.txtS01.ReadOnly = true;
      AddLabel("日期:", xl[1], 12);
      this.dtpDt01 = new DateTimePicker();
      this.dtpDt01.Format = DateTimePickerFormat.Custom;
      this.dtpDt01.CustomFormat = "yyyy-MM-dd";
      this.dtpDt01.Location = new Point(xt[1], 12);
      this.dtpDt01.Name = "dtpDt01";
      this.dtpDt01.Size = new Size(w, 21);
      this.dtpDt01.ValueChanged += new EventHandler(this.dtpDt01_ValueChanged);
      this.Controls.Add(this.dtpDt01);
      AddLabel("状态:", xl[2], 12);
      this.cmbS13 = new ComboBox();
      this.cmbS13.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cmbS13.Items.AddRange(Statuses);
      this.cmbS13.Location = new Point(xt[2], 12);
      this.cmbS13.Name = "cmbS13";
      this.cmbS13.Size = new Size(w, 20);
      this.Controls.Add(this.cmbS13);

      AddLabel("客户姓名:", xl[0], 42);
      this.txtS02 = AddTextBox("txtS02", xt[0], 42, w);
      AddLabel("联系电话:", xl[1], 42);
      this.txtS03 = AddTextBox("txtS03", xt[1], 42, w);
      AddLabel("维修费用:", xl[2], 42);
      this.numD01 = new NumericUpDown();
      this.numD01.DecimalPlaces = 2;
      this.numD01.Maximum = 99999999;
      this.numD01.Location = new Point(xt[2], 42);
      this.numD01.Name = "numD01";
      this.numD01.Size = new Size(w, 21);
      this.Controls.Add(this.numD01);

      AddLabel("手机型号:", xl[0], 72);
      this.txtS04 = AddTextBox("txtS04", xt[0], 72, w);
      AddLabel("串号IMEI:", xl[1], 72);
      this.txtS05 = AddTextBox("txtS05", xt[1], 72, w);
      AddLabel("故障描述:", xl[2], 72);
      this.txtS06 = AddTextBox("txtS06", xt[2], 72, w);

      for (int i = 0; i < 6; i++) {
        int y = 102 + (i / 3) * 30;
        this.lblCustom[i] = AddLabel(DefaultCaptions[i] + ":", xl[i % 3], y);
        this.lblCustom[i].Name = "lblS" + (7 + i).ToString("00");
        this.txtCustom[i] = AddTextBox("txtS" + (7 + i).ToString("00"), xt[i % 3], y, w);
      }

      this.btnNew = new Button();
      this.btnNew.Location = new Point(xt[0], 165);
      this.btnNew.Name = "btnNew";
      this.btnNew.Size = new Size(75, 25);
      this.btnNew.Text = "新增";
      this.btnNew.Click += new EventHandler(this.btnNew_Click);
      this.btnSave = new Button();
      this.btnSave.Location = new Point(xt[0] + 90, 165);
      this.btnSave.Name = "btnSave";
      this.btnSave.Size = new Size(75, 25);
      this.btnSave.Text = "保存";
      this.btnSave.Click += new EventHandler(this.btnSave_Click);
      this.btnDelete = new Button();
      this.btnDelete.Location = new Point(xt[0] + 180, 165);
      this.btnDelete.Name = "btnDelete";
      this.btnDelete.Size = new Size(75, 25);
      this.btnDelete.Text = "删除";
      this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
      this.Controls.Add(this.btnNew);
      this.Controls.Add(this.btnSave);
      this.Controls.Add(this.btnDelete);

      this.dgvList = new DataGridView();
      this.dgvList.AllowUserToAddRows = false;
      this.dgvList.AllowUserToDeleteRows = false;
      this.dgvList.ReadOnly = true;
      this.dgvList.MultiSelect = false;
      this.dgvList.RowHeadersVisible = false;
      this.dgvList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      this.dgvList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.dgvList.Location = new Point(10, 200);
      this.dgvList.Name = "dgvList";
      this.dgvList.Size = new Size(780, 290);
      string[] names = { "colS01", "colDt01", "colS02", "colS03", "colS04", "colS05", "colS06", "colS07", "colS08", "colS09", "colS10", "colS11", "colS12", "colD01", "colS13" };
      string[] headers = { "工单号", "日期", "客户姓名", "联系电话", "手机型号", "串号IMEI", "故障描述", "自定义1", "自定义2", "自定义3", "自定义4", "自定义5", "自定义6", "维修费用", "状态" };
      for (int i = 0; i < names.Length; i++) {
        this.dgvList.Columns.Add(names[i], headers[i]);
      }
      this.dgvList.SelectionChanged += new EventHandler(this.dgvList_SelectionChanged);
      this.Controls.Add(this.dgvList);

      this.ClientSize = new Size(800, 500);
      this.Name = "FrmWxdj";
      this.Text = "维修工单";
      this.Load += new EventHandler(this.FrmWxdj_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
