/*
 * Main MDI window of a repair-order and inventory application. It hosts every child form, and it
 * watches USB device removal through a Windows device notification. On load it sets up the status
 * bar, the background image, default rows in tb_07 and the print-logo settings, then shows the
 * modal login. Menu handlers check the operator's department against a column code before opening
 * a form, and openChildFrm keeps one instance per form type. Closing the window can back up the
 * ledger file, and every exit path ends the process through Environment.Exit after
 * SharedLib.Sub.CloseDb.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;

namespace MivoVex.UI
{
  /// <summary>
  /// Most of its state lives in SharedLib.SharedState (IsTrial, nodog, CurrentOperator, AppPath,
  /// LedgerName, zbPath), which the handlers below read and write directly.
  /// </summary>
  public class FrmMDI : Form 
  {
    /// <summary>
    /// Designer container that Dispose releases; it stays null unless the designer adds components
    /// to it.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private ToolStripMenuItem 项目ToolStripMenuItem;
    private ToolStripMenuItem 入库ToolStripMenuItem;
    private ToolStripMenuItem 出库ToolStripMenuItem;
    private ToolStripMenuItem 报表ToolStripMenuItem;
    private ToolStripMenuItem 系统设置ToolStripMenuItem;
    private ToolStripMenuItem 帮助ToolStripMenuItem;
    private ToolStripMenuItem 关于ToolStripMenuItem;
    private ToolStripStatusLabel ztl_lbl1;
    private ToolStripStatusLabel ztl_lbl2;
    private ToolStripStatusLabel ztl_lbl3;
    private ToolStripMenuItem 货品资料ToolStripMenuItem;
    private ToolStripMenuItem 库存查询ToolStripMenuItem;
    private ToolStripMenuItem 进出存明细表ToolStripMenuItem;
    private ToolStripMenuItem 进出存汇总表ToolStripMenuItem;
    private ToolStripMenuItem frmtestToolStripMenuItem;
    private ToolStripMenuItem 清空数据ToolStripMenuItem;
    private ToolStripMenuItem l锁定ToolStripMenuItem;
    private ToolStripMenuItem q退出系统ToolStripMenuItem;
    private ToolStripMenuItem u操作员管理ToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem1;
    private ToolStripMenuItem 在线客服QQToolStripMenuItem;
    private ToolStripMenuItem 在线客服MSNToolStripMenuItem;
    private ToolStripMenuItem 软件官方网站ToolStripMenuItem;
    private ToolStripMenuItem 给客服发邮件ToolStripMenuItem;
    private ToolStripMenuItem 我要修改功能ToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem2;
    private ToolStripLabel gjl_lbl1;
    private ToolStripMenuItem s功能设置ToolStripMenuItem;
    private ToolStripMenuItem s系统功能设置ToolStripMenuItem;
    private ToolStripMenuItem 入库单ToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem4;
    private ToolStripMenuItem 入库统计ToolStripMenuItem;
    private ToolStripMenuItem 出库单ToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem5;
    private ToolStripMenuItem 出库统计ToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem6;
    private ToolStripMenuItem 常用信息设置ToolStripMenuItem;
    private ToolStripMenuItem 清空工单ToolStripMenuItem;
    private ToolStripMenuItem 清空所有数据ToolStripMenuItem;
    private ToolStripMenuItem u我要最新版ToolStripMenuItem;
    private ToolStripMenuItem 从EXCEL导入货品资料ToolStripMenuItem;
    private ToolStripMenuItem 相关单位管理ToolStripMenuItem;
    private ToolStripMenuItem 供应商资料库ToolStripMenuItem;
    private ToolStripMenuItem 部门资料库ToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem7;
    private ToolStripStatusLabel ztl_lbl4;
    private ToolStripMenuItem d数据维护ToolStripMenuItem;
    private ToolStripMenuItem 数据备份与恢复ToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem8;
    private ToolStripMenuItem toolStripMenuItem10;
    private ToolStripSeparator toolStripMenuItem9;
    private ToolStripMenuItem 数据库压缩与修复ToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem3;
    private ToolStripMenuItem 账本数据清除ToolStripMenuItem;
    /// <summary>
    /// The only menu strip added to Controls, so only items reachable from its Items tree appear on
    /// the form; the other top-level items declared above are built in InitializeComponent but
    /// never attached.
    /// </summary>
    private MenuStrip menu;
    private ToolStripMenuItem s系统功能ToolStripMenuItem;
    private ToolStripMenuItem 操作员管理ToolStripMenuItem;
    private ToolStripMenuItem 操作员个人设置ToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem17;
    private ToolStripMenuItem 系统设置ToolStripMenuItem1;
    private ToolStripMenuItem 数据维护ToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem18;
    private ToolStripMenuItem 更换操作员锁屏ToolStripMenuItem;
    private ToolStripMenuItem 退出系统ToolStripMenuItem;
    private ToolStripMenuItem 数据备份与恢复ToolStripMenuItem1;
    private ToolStripMenuItem h技术与帮助ToolStripMenuItem;
    private ToolStripMenuItem toolStripMenuItem24;
    private ToolStripMenuItem 联系在线QQ客服ToolStripMenuItem;
    private ToolStripMenuItem 联系在线MSN客服ToolStripMenuItem;
    private ToolStripMenuItem 联系在线淘宝客服ToolStripMenuItem;
    /// <summary>
    /// Top-level "software upgrade" item; Load hides it when IsTrial is 0.
    /// </summary>
    private ToolStripMenuItem autoupdate;
    /// <summary>
    /// Bottom status strip: label 2 opens the website on click, label 3 shows the ledger name and
    /// record count and opens ledger details on click, label 4 shows the operator.
    /// </summary>
    private StatusStrip mdiztl;
    private ToolStripStatusLabel mdiztl_lbl1;
    private ToolStripStatusLabel mdiztl_lbl2;
    private ToolStripStatusLabel mdiztl_lbl3;
    private ToolStripStatusLabel mdiztl_lbl4;
    private ToolStripMenuItem 系统功能设置ToolStripMenuItem;
    private ToolStripMenuItem addgongneng;
    private ToolStripMenuItem s视频教程ToolStripMenuItem;
    private ToolStripMenuItem s维修管理ToolStripMenuItem;
    private ToolStripMenuItem 维修工单ToolStripMenuItem;
    /// <summary>
    /// Upgrade item under the help menu; Load shows it only when tb_100 holds more than two rows.
    /// </summary>
    private ToolStripMenuItem tsbUpdateVip;
    /// <summary>
    /// Top banner strip; it starts hidden and nothing in this class shows it.
    /// </summary>
    private StatusStrip ztl_top;
    private ToolStripStatusLabel ztl_top_lbl02;
    private ToolStripStatusLabel ztl_top_lbl01;
    private ToolStripMenuItem 值班手机ToolStripMenuItem;

    /// <summary>
    /// Only builds controls and wires Load/FormClosing; all runtime setup waits for FrmMDI_Load.
    /// </summary>
    public FrmMDI()  {
      InitializeComponent();
    }

    #region 调用硬件设备监控

    /// <summary>
    /// 向Windows注册硬件设备改变监控
    /// </summary>
    private void RegisterDeviceNotification() {
      // The filter is filled in managed memory, then marshalled, because
      // RegisterDeviceNotification takes a pointer to an unmanaged struct.
      Win32.DEV_BROADCAST_DEVICEINTERFACE dbdi = new Win32.DEV_BROADCAST_DEVICEINTERFACE();
      // dbcc_size must equal the marshalled size, so it is measured from the struct's marshalled
      // layout rather than hard-coded.
      int size = Marshal.SizeOf(dbdi);

      dbdi.dbcc_size = size;
      dbdi.dbcc_devicetype = Win32.DBT_DEVTYP_DEVICEINTERFACE;
      dbdi.dbcc_reserved = 0;
      // The class GUID limits notifications to USB device interfaces, so WndProc only sees
      // arrivals and removals of that class.
      dbdi.dbcc_classguid = Win32.GUID_DEVINTERFACE_USB_DEVICE;

      dbdi.dbcc_name = 0;

      // The struct is copied into a temporary HGlobal buffer for the call and freed immediately
      // after it.
      IntPtr buffer = Marshal.AllocHGlobal(size);
      Marshal.StructureToPtr(dbdi, buffer, true);

      // Flag 0 asks for notifications as window messages to this form's handle, so the handle must
      // already exist; Load satisfies that.
      IntPtr hdev = Win32.RegisterDeviceNotification(this.Handle, buffer, 0);
      Marshal.FreeHGlobal(buffer);

      // A zero handle means registration failed; the Win32 error code is shown as a bare number,
      // and the form keeps running without device notifications.
      if (hdev == System.IntPtr.Zero)
      {
        MessageBox.Show(Win32.GetLastError().ToString());
      }
    }

    #region 接收系统的硬件设备改变的消息
    /// <summary>
    /// Device-change messages are handled first, and every message, including WM_DEVICECHANGE,
    /// still falls through to base.WndProc so normal form processing is unaffected.
    /// </summary>
    protected override void WndProc(ref Message m) {
      switch (m.Msg) {
        case Win32.WM_DEVICECHANGE:
          OnDeviceChange(ref m);
          break;
      }
      base.WndProc(ref m);
    }
    #endregion
    #region 硬件设备改变消息的处理函数,在其中依据实际情况决定处理
    /// <summary>
    /// Arrivals are ignored; only a completed removal can end the application.
    /// </summary>
    private void OnDeviceChange(ref Message msg) {
      sndntdkj.PrintNew newprint;
      string findPort = string.Empty;
      // For WM_DEVICECHANGE, WParam carries the event type (arrival, removal and so on).
      Int32 eventType = (Int32)msg.WParam;
      
      switch (eventType) {
        case Win32.DBT_DEVICEARRIVAL://增加usb设备
          break;
        case Win32.DBT_DEVICEREMOVECOMPLETE://删除usb设备
          // The probe runs only when IsTrial equals the decrypted constant; any other mode ignores
          // removals.
          if (SharedLib.SharedState.IsTrial == Convert.ToInt16(belbenor.Crypto.DecryptText("a+oqr3BsU3s="))) {
            newprint = new sndntdkj.PrintNew();
            // If FindPort on port 0 returns anything other than that same constant, the device
            // counts as gone.
            if (newprint.FindPort(0, ref findPort) != Convert.ToInt16(belbenor.Crypto.DecryptText("a+oqr3BsU3s="))) {
              // Sets nodog so menu_ItemClicked can also exit if this path is interrupted; the
              // database is then closed and the process ends with code 0.
              SharedLib.SharedState.nodog = Convert.ToInt16(belbenor.Crypto.DecryptText("f6GWqlISErk="));
              MessageBox.Show("此为正式版软件，加密狗被拔出，软件将自动关闭！", "佳智源小贴士", MessageBoxButtons.OK, MessageBoxIcon.Warning);
              SharedLib.Sub.CloseDb();
              GC.Collect();
              Environment.Exit(0);
            }
          }

          break;
        default:
          break;
      }
    }
    #endregion
    #endregion 调用硬件设备监控


    /// <summary>
    /// 修改主窗口的Title---用户信息
    /// </summary>
    private void returnUserInfo(SharedLib.SharedState.Operator User, string softtitle) {
      // Operator label becomes the decrypted prefix followed by "Department.Name", for example
      // department "Sales" and name "Li" give prefix + "Sales.Li".
      mdiztl_lbl4.Text = belbenor.Crypto.DecryptText("ve/yT/yqm2BP5bZOTY5Nfw==") + string.Format("{0}.{1}", User.Department,User.Name);
      Version Ver = new Version(Application.ProductVersion);
      
      // The title has three forms, chosen by comparing IsTrial with two decrypted constants: the
      // free title, the registered title with the decrypted softtitle appended, and a free title
      // marked debug mode for any other value.
      if (SharedLib.SharedState.IsTrial == Convert.ToInt16(belbenor.Crypto.DecryptText("f6GWqlISErk="))) {
        this.Text = string.Format("{0}免费{1} V{2}.{3}.{4}.{5}H",
          SharedLib.SharedState.softSb,
          SharedLib.SharedState.SoftTitle,
          Ver.Major.ToString(),
          Ver.Minor.ToString(),
          Ver.Build.ToString(),
          Ver.Revision.ToString());
      } else {
        
        if (SharedLib.SharedState.IsTrial == Convert.ToInt16(belbenor.Crypto.DecryptText("a+oqr3BsU3s="))) {
          this.Text = string.Format("{0}{1} V{2}.{3}.{4}.{5}H{6}{7}{8}",
          SharedLib.SharedState.softSb,
          SharedLib.SharedState.SoftTitle,
          Ver.Major.ToString(),
          Ver.Minor.ToString(),
          Ver.Build.ToString(),
          Ver.Revision.ToString(),
          belbenor.Crypto.DecryptText("Z+TI4WWRQcOr/eg3jupKa90EcBdyGRo4"),
          belbenor.Crypto.DecryptText(softtitle),
          belbenor.Crypto.DecryptText(""));
        } else {
          this.Text = string.Format("{0}免费{1} V{2}.{3}.{4}.{5}H 【调试模式】",
          SharedLib.SharedState.softSb,
          SharedLib.SharedState.SoftTitle,
          Ver.Major.ToString(),
          Ver.Minor.ToString(),
          Ver.Build.ToString(),
          Ver.Revision.ToString());
        }
      }
    }

    /// <summary>
    /// 判断字符串是否为数值
    /// </summary>
    /// <param name="strNumber">字符串</param>
    /// <returns>true:数值　false:非数值</returns>
    public static bool IsNumber(string strNumber) {
      // Thousands separators are stripped first, so "1,234.5" is tested as "1234.5"; a null
      // argument throws at this call.
      strNumber = strNumber.Replace(",", "");  //去除千位符,的影响 
      // Any character other than digits, '.' or '-' rejects the input at once.
      System.Text.RegularExpressions.Regex NotNumberRegex = new System.Text.RegularExpressions.Regex(@"[^0-9.-]");
      // Rejects a second decimal point, for example "1.2.3".
      System.Text.RegularExpressions.Regex TwoDotRegex = new System.Text.RegularExpressions.Regex(@"[0-9]*[.][0-9]*[.][0-9]*");
      // Rejects a second minus sign, for example "1-2-3".
      System.Text.RegularExpressions.Regex TwoMinusRegex = new System.Text.RegularExpressions.Regex(@"[0-9]*[-][0-9]*[-][0-9]*");
      // Needs at least two characters with a final digit, so "5" fails this pattern and is
      // accepted by IntNumberStr instead, while a lone "-" or "." fails both.
      string realNumberStr = @"^([-]|[.]|[-.]|[0-9])[0-9]*[.]*[0-9]+$";
      string IntNumberStr = @"^([-][0-9]|[0-9])[0-9]*$";
      // Each alternative carries its own anchors, so the whole string must match one of them.
      System.Text.RegularExpressions.Regex numberRegex = new System.Text.RegularExpressions.Regex("(" + realNumberStr + ")|(" + IntNumberStr + ")");
      return (!NotNumberRegex.IsMatch(strNumber)
          && !TwoDotRegex.IsMatch(strNumber)
          && !TwoMinusRegex.IsMatch(strNumber)
          && numberRegex.IsMatch(strNumber));
    }

    #region 初始化系统
    /// <summary>
    /// Runs once before the main window is visible; the modal login at the end blocks until the
    /// dialog closes.
    /// </summary>
    private void FrmMDI_Load(object sender, EventArgs e) {
      MdiClient ctlMdi = new MdiClient();
      int ictl, i;
      ictl = this.Controls.Count;

      for (i = 0; i < ictl; i++) {//从MdiParent的控件集合中找找到MdiClient控件    
        
        // Type names are compared as strings to find the MdiClient that IsMdiContainer created,
        // because the background image has to go on that client to show behind child forms.
        if (this.Controls[i].GetType().ToString() == "System.Windows.Forms.MdiClient") {
          ctlMdi = (MdiClient)this.Controls[i];
          break;
        }
    
      }

      if (ctlMdi != null) {
        #region 设置MDI背景图像
        // If sysbk.jpg is missing, it is recreated from sp.dat.
        if (!File.Exists(string.Format("{0}{1}", SharedLib.SharedState.AppPath, "sysbk.jpg"))) {
          if (File.Exists(string.Format("{0}{1}", SharedLib.SharedState.AppPath, "sp.dat"))) {
            File.Copy(string.Format("{0}{1}", SharedLib.SharedState.AppPath, "sp.dat"), string.Format("{0}{1}", SharedLib.SharedState.AppPath, "sysbk.jpg"));
          }
        }

        if (File.Exists(string.Format("{0}{1}", SharedLib.SharedState.AppPath, "sysbk.jpg"))) {
          if (File.Exists(string.Format("{0}{1}", SharedLib.SharedState.AppPath, "sp.dat"))) {
            FileInfo fi1 = new FileInfo(string.Format("{0}{1}", SharedLib.SharedState.AppPath, "sp.dat"));
            FileInfo fi2 = new FileInfo(string.Format("{0}{1}", SharedLib.SharedState.AppPath, "sysbk.jpg"));

            // The image is loaded when IsTrial is 0, or otherwise only when sysbk.jpg is the same
            // size as sp.dat, so a replaced background is shown only in the IsTrial 0 mode.
            if (SharedLib.SharedState.IsTrial == 0 || fi1.Length == fi2.Length) {
              ctlMdi.BackgroundImage = Image.FromFile(string.Format("{0}{1}", SharedLib.SharedState.AppPath, "sysbk.jpg"));
            }
          }
        }
        #endregion
      }

      #region 监控硬件设备的连接
      // Registered here because the form handle now exists; OnDeviceChange depends on it.
      RegisterDeviceNotification();
      #endregion

      #region  初始化状态栏与配置

      ArrayList List = new ArrayList();

      // Hides the upgrade and add-feature items for IsTrial 0.
      if (SharedLib.SharedState.IsTrial==0) {
        autoupdate.Visible = false;
        addgongneng.Visible = false;

      }


      // Resets the shared customer-info fields; every field ends up empty or decrypted from an
      // empty string in both branches.
      if (SharedLib.SharedState.IsTrial == Convert.ToInt16(belbenor.Crypto.DecryptText("f6GWqlISErk="))) {
        SharedLib.SharedState.softuser.Address = "";
        SharedLib.SharedState.softuser.Phone = belbenor.Crypto.DecryptText("");
        SharedLib.SharedState.softuser.ContactPerson = belbenor.Crypto.DecryptText("");
        SharedLib.SharedState.softuser.Note = belbenor.Crypto.DecryptText("");
        SharedLib.SharedState.softuser.other = "";

      }
      else {
        SharedLib.SharedState.softuser.Address = "";
        SharedLib.SharedState.softuser.Phone = "";
        SharedLib.SharedState.softuser.ContactPerson = "";
        SharedLib.SharedState.softuser.Note = "";
        SharedLib.SharedState.softuser.other = "";
      }

      // Row count of tb_100, reused below for the ledger label and the upgrade-item visibility;
      // Convert.ToInt32 throws if the result is not numeric.
      string myid = SharedLib.Sub.GetOneStr("select count(id) from tb_100");

      this.mdiztl_lbl1.Text = belbenor.Crypto.DecryptText("");
      this.mdiztl_lbl2.Text = "官方网站：www.vendor.example(点击访问)";

      // Ledger label shows decrypted prefix and suffix texts around LedgerName, then the row count
      // in brackets.
      this.mdiztl_lbl3.Text = string.Format("{0}{1}{2}【{3}】", belbenor.Crypto.DecryptText(""),SharedLib.SharedState.LedgerName,belbenor.Crypto.DecryptText(""), myid);
      this.mdiztl_lbl4.Text = string.Format("{0}{1}", belbenor.Crypto.DecryptText("ve/yT/yqm2BP5bZOTY5Nfw=="), SharedLib.SharedState.CurrentOperator.Name);

      

      if (Convert.ToInt32(myid) > 2) {
        tsbUpdateVip.Visible = true;
      }
      else {
        tsbUpdateVip.Visible = false;
      }

      #region  判断送修单配置选项是否已经添加
      // The shared list collects only the inserts whose i01 key (801, 802, 803) is missing, then
      // sends them as one batch.
      List.Clear();

      if (!F.Exist("select top 1 id from tb_07 where i01=801")) {
        List.Add("insert into tb_07 (i01,s01,s02,s03) values (801,'自定义1','自定义2','自定义3')");
      }
      if (!F.Exist("select top 1 id from tb_07 where i01=802")) {
        List.Add("insert into tb_07 (i01,s01,s02,s03) values (802,'自定义4','自定义5','自定义6')");
      }

      if (!F.Exist("select top 1 id from tb_07 where i01=803")) {
        List.Add("insert into tb_07 (i01,s01,s02,s03) values (803,'手机检测维修工单','您的地址/电话/传真等联系信息','')");
      }

      SharedLib.Sub.ExeSqlNonQuery(List);
      #endregion

      #region 初始化企业LOGO
      // Logo setting lives in the tb_07 row with i01=301: i02 is the on/off flag and s01 the file
      // name.
      if (!SharedLib.Sub.Exist("select count(i02) from tb_07 where i01=301")) {
        List.Clear();
        // First run writes logo enabled with plogo.jpg and sets the shared state to match, without
        // reading the row back.
        List.Add("insert into tb_07 (i01,i02,s01) values(301,1,'plogo.jpg')");
        SharedLib.Sub.ExeSqlNonQuery(List);
        SharedLib.SharedState.PrintLogo = 1;
        SharedLib.SharedState.PrintLogoFilename = "plogo.jpg";
      } else {
        myid = SharedLib.Sub.GetOneStr("select i02 from tb_07 where i01=301");
        // Only an i02 value of exactly 1 enables the logo; a null, empty or other value sets
        // PrintLogo to 0 and leaves PrintLogoFilename unchanged.
        if (!String.IsNullOrEmpty(myid) && Convert.ToInt16(myid) == 1) {
          SharedLib.SharedState.PrintLogo = 1;
          myid = SharedLib.Sub.GetOneStr("select s01 from tb_07 where i01=301");
          if (!String.IsNullOrEmpty(myid)) {
            SharedLib.SharedState.PrintLogoFilename = myid;
          } else {
            SharedLib.SharedState.PrintLogoFilename = "plogo.jpg";
          }
        } else {
          SharedLib.SharedState.PrintLogo = 0;          
        }
      }
      #endregion


      #endregion

      #region 显示登录窗口
      FrmLogin frmLogin = new FrmLogin();
      // The handler is attached before ShowDialog so returnUserInfo can update the title and
      // operator label while the dialog is open.
      frmLogin.Evnt_ReturnUserName += new delegate_return_czy(returnUserInfo);
      frmLogin.ShowDialog();
      #endregion

     
    }
    #endregion


    #region 将点击的子窗口的打开父窗口中打开

    /// <summary>
    /// Keeps one child per form type: an open instance of childType is activated instead of
    /// creating another. The type needs a public parameterless constructor for
    /// Activator.CreateInstance.
    /// </summary>
    public void openChildFrm(System.Type childType) {
      bool IsOpen = false;
      foreach (Form myForm in base.MdiChildren) {
        if (myForm.GetType() == childType) {
          myForm.Activate();
          IsOpen = true;
          break;
        }
      }
      if (!IsOpen) {
        Form frm = (Form)Activator.CreateInstance(childType);
        // MdiParent must be set before Show so the form opens inside this window, maximized.
        frm.MdiParent = this;
        frm.WindowState = FormWindowState.Maximized;
        this.ActivateMdiChild(frm);
        frm.Show();
      }

    }
    #endregion

    #region 退出程序
    private void FrmMDI_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Cancelling here is the only way to keep the window; past this point every path ends in
      // Environment.Exit in the finally block.
      if (MessageBox.Show(string.Format("您真的确定要退出{0}吗?", SharedLib.SharedState.SoftTitle), "佳智源小贴士", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
      {
        e.Cancel = true;
        return;
      }
      string backpath = string.Empty;
      string backfilename = string.Empty;
      string nowpath=string.Empty;
      string use = string.Empty;

      #region 自动备份账本
      try {
        // Count of tb_100 rows with i99=0, used later to decide whether the closing message is
        // shown.
        string s = SharedLib.Sub.GetOneStr("select count(id) from tb_100 where i99=0");
        use = SharedLib.Sub.GetOneStr("select i03 from tb_07 where i01=88 and i99=0");
        // Automatic backup uses the tb_07 row with i01=88: i03 equal to 1 turns it on, and s01
        // holds the target folder.
        if (!string.IsNullOrEmpty(use) && Convert.ToInt32(use) == 1) {
          backpath = SharedLib.Sub.GetOneStr("select s01 from tb_07 where i01=88 and i99=0");
          backpath = backpath.Trim();
          if (!string.IsNullOrEmpty(backpath)) {
            // Separator handling: "D:\bak" gives nowpath "D:\bak" and backpath "D:\bak\";
            // "D:\bak\" gives the same pair by trimming, so the folder check and the file name
            // both work.
            if (backpath[backpath.Length - 1] != Path.DirectorySeparatorChar) {
              nowpath = backpath;
              backpath += Path.DirectorySeparatorChar;
            } else
              nowpath = backpath.Substring(0, backpath.Length - 1);


            if (!Directory.Exists(nowpath))
              Directory.CreateDirectory(nowpath);


            // The database is closed before the ledger file at zbPath is copied, so the copy runs
            // with the connection released.
            SharedLib.Sub.CloseDb();
            // One backup per ledger per day, for example "D:\bak\Main_bak_20240101.KIS"; an
            // existing file with that name is deleted and replaced.
            backfilename = string.Format("{0}{1}_bak_{2}.KIS", backpath, SharedLib.SharedState.LedgerName, DateTime.Now.ToString("yyyyMMdd"));
            if (System.IO.File.Exists(backfilename))
              System.IO.File.Delete(backfilename);
            System.IO.File.Copy(SharedLib.SharedState.zbPath, backfilename);
          }
          else
            MessageBox.Show("自动备份功能已经开启,但备份文件夹未设置,无法进行自动备份!", "佳智源小贴士", MessageBoxButtons.OK, MessageBoxIcon.Warning);

        }
        // The closing message and web page appear only when IntExitToUrl and the row count meet
        // decrypted thresholds and the count is not empty.
        if (SharedLib.SharedState.IntExitToUrl == Convert.ToInt16(belbenor.Crypto.DecryptText("qwlDStybwss=")) && !string.IsNullOrEmpty(s)) {
          int ss = Convert.ToInt32(s);
          if (ss >= Convert.ToInt16(belbenor.Crypto.DecryptText("mcV9esS/UxE="))) {
            MessageBox.Show("感谢您使用佳智源旗下所有管理软件！我司还有以下几款软件可供大家免费使用：\n\n1.【账管家免费记账财务软件系统】\n\n2.【企管王仓库管理系统软件】\n\n3.【企管王生产计件工资管理系统】即将发布...\n\n如果您在使用过程中有任何疑问，或者想增加，修改软件功能请与我们联系！\n\n当然，也可以完全按照您的实际需求，为您量身定制一款完全适合您操作习惯和工作流程的管理软件！\n\n佳智源官方网站：www.vendor.example 客服QQ：100000 免费咨询热线：400-000-0000\n\n【佳智源软件学院】为您提供了丰富的软件使用方法的在线视频教程，让您10分钟学会软件使用！\n\n【佳智源软件学院】网址：xueyuan.vendor.example", "佳智源小贴士", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Process.Start("http://www.vendor.example/index_shouji.html");
          }
        }
      } catch (System.Exception ex) {
        // The failure message appears only if a backup folder was set and the backup file does not
        // exist; other errors are silent.
        if (!string.IsNullOrEmpty(backpath) && !File.Exists(backfilename))
          MessageBox.Show("自动备份账本失败:" + ex.Message, "佳智源小贴士", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      #endregion

      finally {
        // Runs whether or not the backup succeeded, so closing always ends the process here.
        SharedLib.Sub.CloseDb();
        GC.Collect();
        Environment.Exit(0);
      }
    }
    #endregion

    private void mdiztl_lbl3_Click(object sender, EventArgs e)
    {
      // Shows the ledger name and its file path from shared state.
      MessageBox.Show(string.Format("账本名称:{0}\n\n存放位置:{1}",SharedLib.SharedState.LedgerName,SharedLib.SharedState.zbPath), "佳智源小贴士", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    #region 系统管理------操作员管理
    private void 操作员管理ToolStripMenuItem_Click(object sender, EventArgs e) {
      // When F.qxpass_sjwx returns false for the operator's department and code "i10", the message
      // is shown and no form opens; the other gated handlers follow the same pattern with their
      // own codes.
      if (!F.qxpass_sjwx(SharedLib.SharedState.CurrentOperator.Department, "i10")) {
        MessageBox.Show("您没有执行此操作的权限，请更换操作员帐号重新登录系统，或联系超级管理员为您修改操作权限！", "佳智源小贴士", MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }
      openChildFrm(typeof(FrmUser));
    }
    #endregion 操作员管理

    #region 系统管理--备份与还原
    private void 数据备份与恢复ToolStripMenuItem1_Click(object sender, EventArgs e) {
      if (!F.qxpass_sjwx(SharedLib.SharedState.CurrentOperator.Department, "i14")) {
        MessageBox.Show("您没有执行此操作的权限，请更换操作员帐号重新登录系统，或联系超级管理员为您修改操作权限！", "佳智源小贴士", MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }
      openChildFrm(typeof(FrmZbbfhf));
    }
    #endregion 备份与还原

    /// <summary>
    /// 账本数据重算
    /// </summary>
    private void 账本数据重算ToolStripMenuItem_Click(object sender, EventArgs e) {
      // The constructor argument picks the maintenance action: 0 here with no department check,
      // while 1 and 2 below are gated by F.qxpass with 15 and "i01".
      Frmsjwh frm = new Frmsjwh(0);
      frm.ShowDialog();
    }

    /// <summary>
    /// 数据库压缩与修复
    /// </summary>
    private void 数据库压缩整理ToolStripMenuItem_Click(object sender, EventArgs e) {
      if (!F.qxpass(SharedLib.SharedState.CurrentOperator.Department, 15, "i01")) {
        MessageBox.Show("您没有执行此操作的权限，请更换操作员帐号重新登录系统，或联系超级管理员！", "佳智源小贴士", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      Frmsjwh frm = new Frmsjwh(1);
      frm.ShowDialog();
    }

    /// <summary>
    /// 账本数据清除
    /// </summary>
    private void 账本数据清除ToolStripMenuItem1_Click(object sender, EventArgs e) {
      if (!F.qxpass(SharedLib.SharedState.CurrentOperator.Department, 15, "i01")) {
        MessageBox.Show("您没有执行此操作的权限，请更换操作员帐号重新登录系统，或联系超级管理员！", "佳智源小贴士", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      Frmsjwh frm = new Frmsjwh(2);
      frm.ShowDialog();
    }


    #region 系统管理------更换操作员(锁屏)
    /// <summary>
    /// 更换操作员(锁屏)
    /// </summary>
    private void 更换操作员锁屏ToolStripMenuItem_Click(object sender, EventArgs e) {
      FrmLogin frmLogin = new FrmLogin();//FrmLogin窗口
      // Reuses the startup login with the same callback, so a new operator updates the title and
      // status label in place.
      frmLogin.Evnt_ReturnUserName += new delegate_return_czy(returnUserInfo);
      frmLogin.ShowDialog();
    }
    #endregion

    #region 系统管理------退出系统
    /// <summary>
    /// 退出系统
    /// </summary>
    private void 退出系统ToolStripMenuItem_Click(object sender, EventArgs e) {
      // Exits directly without the closing confirmation or automatic backup, because
      // Environment.Exit ends the process without raising FormClosing.
      if (MessageBox.Show("您确定要退出本应程序吗?", "佳智源小贴士", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK) {
        SharedLib.Sub.CloseDb();
        GC.Collect();
        Environment.Exit(0);
      }
    }
    #endregion

    #region 关于
    /// <summary>
    /// 关于
    /// </summary>
    private void toolStripMenuItem24_Click(object sender, EventArgs e) {
      AboutMe frm = new AboutMe();
      frm.ShowDialog();
    }

    private void u自动升级ToolStripMenuItem_Click(object sender, EventArgs e) {     
      // Launches AutoUpdate.exe from the application folder, then closes the database and exits at
      // once without the closing backup.
      Process.Start(string.Format("{0}AutoUpdate.exe",SharedLib.SharedState.AppPath));
      SharedLib.Sub.CloseDb();
      GC.Collect();
      Environment.Exit(0);
    }

    private void 联系在线QQ客服ToolStripMenuItem_Click(object sender, EventArgs e) {
      // The contact and website handlers pass shared-state strings to Process.Start, which opens
      // them with their registered handler.
      Process.Start(SharedLib.SharedState.MyQQurl);
    }

    private void 联系在线MSN客服ToolStripMenuItem_Click(object sender, EventArgs e) {
      Process.Start(SharedLib.SharedState.MyMsgInfo);
    }

    private void 联系在线淘宝客服ToolStripMenuItem_Click(object sender, EventArgs e) {
      Process.Start(SharedLib.SharedState.MyWangWangUrl);
    }

    private void 我要提意见建议ToolStripMenuItem_Click(object sender, EventArgs e) {
      Process.Start(SharedLib.SharedState.MyEmailUrl);
    }

    private void 登录佳智源官方网站ToolStripMenuItem_Click(object sender, EventArgs e) {
      Process.Start(SharedLib.SharedState.MyUrl);
    }

    private void toolStripMenuItem27_Click(object sender, EventArgs e) {
      Process.Start(SharedLib.SharedState.MyUrl);
    }
    #endregion

    #region 咨询客服
    private void mdigjl_lbl1_Click(object sender, EventArgs e) {
      Process.Start(SharedLib.SharedState.MyQQurl);
    }
    #endregion

    #region 系统功能设置
    private void 系统功能设置ToolStripMenuItem_Click(object sender, EventArgs e) {
      if (!F.qxpass_sjwx(SharedLib.SharedState.CurrentOperator.Department, "i15")) {
        MessageBox.Show("您没有执行此操作的权限，请更换操作员帐号重新登录系统，或联系超级管理员为您修改操作权限！", "佳智源小贴士", MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }
      FrmGnset frm = new FrmGnset();
      frm.ShowDialog();
    }
    #endregion

    #region 我想加新功能
    private void n新手指南ToolStripMenuItem_Click(object sender, EventArgs e) {
      // Only OK opens the contact link; Cancel just closes the message.
      if (MessageBox.Show("佳智源软件正在广泛收集客户对软件的意见与建议，欢迎将您想要的功能告诉我们！\n\n我们会对该功能的通用性，复杂程度等进行评估，并综合其它因素考虑是否将其免费加入到本系统中！\n\n新功能一旦增加到系统中，我们将第一时间为提出此功能建议的客户免费升级到最新版，让您免费畅享新功能...\n\n您可以通过发邮件【service@vendor.example】以及客服QQ【100000】两种方式与我们联系，谢谢！\n\n点击【确定】按钮立即联系客服QQ提意见和建议，点击【取消】按钮关闭本窗口！", "我要免费加功能", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK) {
        Process.Start(SharedLib.SharedState.MyQQurl);
      }
    }
    #endregion

    #region 加密狗拔出后禁止继续操作
    private void menu_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
      // Fires for items on the menu strip itself; once OnDeviceChange has set nodog while IsTrial
      // is 0, any such click ends the process.
      if (SharedLib.SharedState.IsTrial == 0 && SharedLib.SharedState.nodog == 1) {
        Environment.Exit(0);
      }
    }
    #endregion

    private void s视频教程ToolStripMenuItem_Click(object sender, EventArgs e) {
      Process.Start(SharedLib.SharedState.MyUrl);
    }

    private void 观看视频操作教程ToolStripMenuItem_Click(object sender, EventArgs e) {
      Process.Start(SharedLib.SharedState.MyUrl);
    }

    private void 维修工单ToolStripMenuItem_Click(object sender, EventArgs e) {
      if (!F.qxpass_sjwx(SharedLib.SharedState.CurrentOperator.Department, "i01")) {
        MessageBox.Show("您没有执行此操作的权限，请更换操作员帐号重新登录系统，或联系超级管理员为您修改操作权限！", "佳智源小贴士", MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }
      // Opens the repair-order form through openChildFrm after the "i01" department check, so a
      // second click reactivates the open instance.
      openChildFrm(typeof(FrmWxdj));
      
    }

    private void tsbUpdateVip_Click(object sender, EventArgs e) {
      FrmVip frm = new FrmVip();
      frm.ShowDialog();
    }

    private void 值班手机ToolStripMenuItem_Click(object sender, EventArgs e) {
      Process.Start(SharedLib.SharedState.MyQQurl);
    }

    private void mdiztl_lbl2_Click(object sender, EventArgs e) {
      Process.Start(SharedLib.SharedState.MyUrl);
    }

    /// <summary>
    /// Releases designer components, then lets the base form dispose its controls.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds all menus and strips. Only menu, mdiztl and ztl_top are added to Controls, and only
    /// those items get Click handlers. The three maintenance items are placed in d数据维护's list first
    /// and then in 数据维护's list under the attached menu.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMDI));
      this.项目ToolStripMenuItem = new ToolStripMenuItem();
      this.货品资料ToolStripMenuItem = new ToolStripMenuItem();
      this.从EXCEL导入货品资料ToolStripMenuItem = new ToolStripMenuItem();
      this.常用信息设置ToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem6 = new ToolStripSeparator();
      this.供应商资料库ToolStripMenuItem = new ToolStripMenuItem();
      this.相关单位管理ToolStripMenuItem = new ToolStripMenuItem();
      this.部门资料库ToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem7 = new ToolStripSeparator();
      this.入库ToolStripMenuItem = new ToolStripMenuItem();
      this.入库单ToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem4 = new ToolStripSeparator();
      this.入库统计ToolStripMenuItem = new ToolStripMenuItem();
      this.出库ToolStripMenuItem = new ToolStripMenuItem();
      this.出库单ToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem5 = new ToolStripSeparator();
      this.出库统计ToolStripMenuItem = new ToolStripMenuItem();
      this.报表ToolStripMenuItem = new ToolStripMenuItem();
      this.库存查询ToolStripMenuItem = new ToolStripMenuItem();
      this.进出存明细表ToolStripMenuItem = new ToolStripMenuItem();
      this.进出存汇总表ToolStripMenuItem = new ToolStripMenuItem();
      this.系统设置ToolStripMenuItem = new ToolStripMenuItem();
      this.u操作员管理ToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem1 = new ToolStripSeparator();
      this.s功能设置ToolStripMenuItem = new ToolStripMenuItem();
      this.s系统功能设置ToolStripMenuItem = new ToolStripMenuItem();
      this.d数据维护ToolStripMenuItem = new ToolStripMenuItem();
      this.数据备份与恢复ToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem8 = new ToolStripSeparator();
      this.toolStripMenuItem10 = new ToolStripMenuItem();
      this.账本数据清除ToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem9 = new ToolStripSeparator();
      this.数据库压缩与修复ToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem3 = new ToolStripSeparator();
      this.l锁定ToolStripMenuItem = new ToolStripMenuItem();
      this.q退出系统ToolStripMenuItem = new ToolStripMenuItem();
      this.帮助ToolStripMenuItem = new ToolStripMenuItem();
      this.在线客服QQToolStripMenuItem = new ToolStripMenuItem();
      this.在线客服MSNToolStripMenuItem = new ToolStripMenuItem();
      this.给客服发邮件ToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem2 = new ToolStripSeparator();
      this.软件官方网站ToolStripMenuItem = new ToolStripMenuItem();
      this.我要修改功能ToolStripMenuItem = new ToolStripMenuItem();
      this.关于ToolStripMenuItem = new ToolStripMenuItem();
      this.清空数据ToolStripMenuItem = new ToolStripMenuItem();
      this.清空工单ToolStripMenuItem = new ToolStripMenuItem();
      this.清空所有数据ToolStripMenuItem = new ToolStripMenuItem();
      this.frmtestToolStripMenuItem = new ToolStripMenuItem();
      this.u我要最新版ToolStripMenuItem = new ToolStripMenuItem();
      this.ztl_lbl1 = new ToolStripStatusLabel();
      this.ztl_lbl2 = new ToolStripStatusLabel();
      this.ztl_lbl3 = new ToolStripStatusLabel();
      this.ztl_lbl4 = new ToolStripStatusLabel();
      this.gjl_lbl1 = new ToolStripLabel();
      this.menu = new MenuStrip();
      this.s维修管理ToolStripMenuItem = new ToolStripMenuItem();
      this.维修工单ToolStripMenuItem = new ToolStripMenuItem();
      this.s系统功能ToolStripMenuItem = new ToolStripMenuItem();
      this.操作员管理ToolStripMenuItem = new ToolStripMenuItem();
      this.操作员个人设置ToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem17 = new ToolStripSeparator();
      this.系统设置ToolStripMenuItem1 = new ToolStripMenuItem();
      this.系统功能设置ToolStripMenuItem = new ToolStripMenuItem();
      this.数据维护ToolStripMenuItem = new ToolStripMenuItem();
      this.数据备份与恢复ToolStripMenuItem1 = new ToolStripMenuItem();
      this.toolStripMenuItem18 = new ToolStripSeparator();
      this.更换操作员锁屏ToolStripMenuItem = new ToolStripMenuItem();
      this.退出系统ToolStripMenuItem = new ToolStripMenuItem();
      this.h技术与帮助ToolStripMenuItem = new ToolStripMenuItem();
      this.联系在线QQ客服ToolStripMenuItem = new ToolStripMenuItem();
      this.联系在线MSN客服ToolStripMenuItem = new ToolStripMenuItem();
      this.联系在线淘宝客服ToolStripMenuItem = new ToolStripMenuItem();
      this.tsbUpdateVip = new ToolStripMenuItem();
      this.toolStripMenuItem24 = new ToolStripMenuItem();
      this.s视频教程ToolStripMenuItem = new ToolStripMenuItem();
      this.autoupdate = new ToolStripMenuItem();
      this.addgongneng = new ToolStripMenuItem();
      this.值班手机ToolStripMenuItem = new ToolStripMenuItem();
      this.mdiztl = new StatusStrip();
      this.mdiztl_lbl1 = new ToolStripStatusLabel();
      this.mdiztl_lbl2 = new ToolStripStatusLabel();
      this.mdiztl_lbl3 = new ToolStripStatusLabel();
      this.mdiztl_lbl4 = new ToolStripStatusLabel();
      this.ztl_top = new StatusStrip();
      this.ztl_top_lbl01 = new ToolStripStatusLabel();
      this.ztl_top_lbl02 = new ToolStripStatusLabel();
      this.menu.SuspendLayout();
      this.mdiztl.SuspendLayout();
      this.ztl_top.SuspendLayout();
      this.SuspendLayout();
      // 
      // 项目ToolStripMenuItem
      // 
      this.项目ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.货品资料ToolStripMenuItem,
        this.从EXCEL导入货品资料ToolStripMenuItem,
        this.常用信息设置ToolStripMenuItem,
        this.toolStripMenuItem6,
        this.供应商资料库ToolStripMenuItem,
        this.相关单位管理ToolStripMenuItem,
        this.部门资料库ToolStripMenuItem,
        this.toolStripMenuItem7});
      this.项目ToolStripMenuItem.Name = "项目ToolStripMenuItem";
      this.项目ToolStripMenuItem.Size = new Size(76, 20);
      this.项目ToolStripMenuItem.Text = "&J.基础数据";
      this.货品资料ToolStripMenuItem.Name = "货品资料ToolStripMenuItem";
      this.货品资料ToolStripMenuItem.Size = new Size(244, 22);
      this.货品资料ToolStripMenuItem.Text = "&1.货品资料库";
      this.从EXCEL导入货品资料ToolStripMenuItem.Name = "从EXCEL导入货品资料ToolStripMenuItem";
      this.从EXCEL导入货品资料ToolStripMenuItem.Size = new Size(244, 22);
      this.从EXCEL导入货品资料ToolStripMenuItem.Text = "&2.从EXCEL导入数据到货品资料库";
      this.常用信息设置ToolStripMenuItem.Name = "常用信息设置ToolStripMenuItem";
      this.常用信息设置ToolStripMenuItem.Size = new Size(244, 22);
      this.常用信息设置ToolStripMenuItem.Text = "&3.货品所属类别设置";
      this.toolStripMenuItem6.Name = "toolStripMenuItem6";
      this.toolStripMenuItem6.Size = new Size(241, 6);
      this.供应商资料库ToolStripMenuItem.Name = "供应商资料库ToolStripMenuItem";
      this.供应商资料库ToolStripMenuItem.Size = new Size(244, 22);
      this.供应商资料库ToolStripMenuItem.Text = "&4.供应商资料库";
      this.相关单位管理ToolStripMenuItem.Name = "相关单位管理ToolStripMenuItem";
      this.相关单位管理ToolStripMenuItem.Size = new Size(244, 22);
      this.相关单位管理ToolStripMenuItem.Text = "&5.客户资料库";
      this.部门资料库ToolStripMenuItem.Name = "部门资料库ToolStripMenuItem";
      this.部门资料库ToolStripMenuItem.Size = new Size(244, 22);
      this.部门资料库ToolStripMenuItem.Text = "&6.部门资料库";
      this.toolStripMenuItem7.Name = "toolStripMenuItem7";
      this.toolStripMenuItem7.Size = new Size(241, 6);
      // 
      // 入库ToolStripMenuItem
      // 
      this.入库ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.入库单ToolStripMenuItem,
        this.toolStripMenuItem4,
        this.入库统计ToolStripMenuItem});
      this.入库ToolStripMenuItem.Name = "入库ToolStripMenuItem";
      this.入库ToolStripMenuItem.Size = new Size(78, 20);
      this.入库ToolStripMenuItem.Text = "&R.入库管理";
      this.入库单ToolStripMenuItem.Name = "入库单ToolStripMenuItem";
      this.入库单ToolStripMenuItem.Size = new Size(130, 22);
      this.入库单ToolStripMenuItem.Text = "&1.入库单";
      this.toolStripMenuItem4.Name = "toolStripMenuItem4";
      this.toolStripMenuItem4.Size = new Size(127, 6);
      this.入库统计ToolStripMenuItem.Name = "入库统计ToolStripMenuItem";
      this.入库统计ToolStripMenuItem.Size = new Size(130, 22);
      this.入库统计ToolStripMenuItem.Text = "&2.入库统计";
      // 
      // 出库ToolStripMenuItem
      // 
      this.出库ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.出库单ToolStripMenuItem,
        this.toolStripMenuItem5,
        this.出库统计ToolStripMenuItem});
      this.出库ToolStripMenuItem.Name = "出库ToolStripMenuItem";
      this.出库ToolStripMenuItem.Size = new Size(78, 20);
      this.出库ToolStripMenuItem.Text = "&C.出库管理";
      this.出库单ToolStripMenuItem.Name = "出库单ToolStripMenuItem";
      this.出库单ToolStripMenuItem.Size = new Size(130, 22);
      this.出库单ToolStripMenuItem.Text = "&1.出库单";
      this.toolStripMenuItem5.Name = "toolStripMenuItem5";
      this.toolStripMenuItem5.Size = new Size(127, 6);
      this.出库统计ToolStripMenuItem.Name = "出库统计ToolStripMenuItem";
      this.出库统计ToolStripMenuItem.Size = new Size(130, 22);
      this.出库统计ToolStripMenuItem.Text = "&2.出库统计";
      // 
      // 报表ToolStripMenuItem
      // 
      this.报表ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.库存查询ToolStripMenuItem,
        this.进出存明细表ToolStripMenuItem,
        this.进出存汇总表ToolStripMenuItem});
      this.报表ToolStripMenuItem.Name = "报表ToolStripMenuItem";
      this.报表ToolStripMenuItem.Size = new Size(78, 20);
      this.报表ToolStripMenuItem.Text = "&R.统计报表";
      this.库存查询ToolStripMenuItem.Name = "库存查询ToolStripMenuItem";
      this.库存查询ToolStripMenuItem.Size = new Size(154, 22);
      this.库存查询ToolStripMenuItem.Text = "&1.库存查询";
      this.进出存明细表ToolStripMenuItem.Name = "进出存明细表ToolStripMenuItem";
      this.进出存明细表ToolStripMenuItem.Size = new Size(154, 22);
      this.进出存明细表ToolStripMenuItem.Text = "&2.进出存明细表";
      this.进出存汇总表ToolStripMenuItem.Name = "进出存汇总表ToolStripMenuItem";
      this.进出存汇总表ToolStripMenuItem.Size = new Size(154, 22);
      this.进出存汇总表ToolStripMenuItem.Text = "&3.进出存汇总表";
      // 
      // 系统设置ToolStripMenuItem
      // 
      this.系统设置ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.u操作员管理ToolStripMenuItem,
        this.toolStripMenuItem1,
        this.s功能设置ToolStripMenuItem,
        this.d数据维护ToolStripMenuItem,
        this.toolStripMenuItem3,
        this.l锁定ToolStripMenuItem,
        this.q退出系统ToolStripMenuItem});
      this.系统设置ToolStripMenuItem.Name = "系统设置ToolStripMenuItem";
      this.系统设置ToolStripMenuItem.Size = new Size(77, 20);
      this.系统设置ToolStripMenuItem.Text = "&S.系统设置";
      this.u操作员管理ToolStripMenuItem.Name = "u操作员管理ToolStripMenuItem";
      this.u操作员管理ToolStripMenuItem.Size = new Size(178, 22);
      this.u操作员管理ToolStripMenuItem.Text = "&1.操作员管理";
      this.toolStripMenuItem1.Name = "toolStripMenuItem1";
      this.toolStripMenuItem1.Size = new Size(175, 6);
      this.s功能设置ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.s系统功能设置ToolStripMenuItem});
      this.s功能设置ToolStripMenuItem.Name = "s功能设置ToolStripMenuItem";
      this.s功能设置ToolStripMenuItem.Size = new Size(178, 22);
      this.s功能设置ToolStripMenuItem.Text = "&2.功能设置";
      this.s系统功能设置ToolStripMenuItem.Name = "s系统功能设置ToolStripMenuItem";
      this.s系统功能设置ToolStripMenuItem.Size = new Size(154, 22);
      this.s系统功能设置ToolStripMenuItem.Text = "&1.工单类型设置";
      this.d数据维护ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.数据备份与恢复ToolStripMenuItem,
        this.toolStripMenuItem8,
        this.toolStripMenuItem9});
      this.d数据维护ToolStripMenuItem.Name = "d数据维护ToolStripMenuItem";
      this.d数据维护ToolStripMenuItem.Size = new Size(178, 22);
      this.d数据维护ToolStripMenuItem.Text = "&3.数据维护";
      this.数据备份与恢复ToolStripMenuItem.Name = "数据备份与恢复ToolStripMenuItem";
      this.数据备份与恢复ToolStripMenuItem.Size = new Size(190, 22);
      this.数据备份与恢复ToolStripMenuItem.Text = "&1.账本数据备份与恢复";
      this.toolStripMenuItem8.Name = "toolStripMenuItem8";
      this.toolStripMenuItem8.Size = new Size(187, 6);
      this.toolStripMenuItem10.Name = "toolStripMenuItem10";
      this.toolStripMenuItem10.Size = new Size(190, 22);
      this.toolStripMenuItem10.Text = "&2.库存数据重算";
      this.toolStripMenuItem10.Click += new EventHandler(this.账本数据重算ToolStripMenuItem_Click);
      this.账本数据清除ToolStripMenuItem.Name = "账本数据清除ToolStripMenuItem";
      this.账本数据清除ToolStripMenuItem.Size = new Size(190, 22);
      this.账本数据清除ToolStripMenuItem.Text = "&3.账本数据清除";
      this.账本数据清除ToolStripMenuItem.Click += new EventHandler(this.账本数据清除ToolStripMenuItem1_Click);
      this.toolStripMenuItem9.Name = "toolStripMenuItem9";
      this.toolStripMenuItem9.Size = new Size(187, 6);
      this.数据库压缩与修复ToolStripMenuItem.Name = "数据库压缩与修复ToolStripMenuItem";
      this.数据库压缩与修复ToolStripMenuItem.Size = new Size(190, 22);
      this.数据库压缩与修复ToolStripMenuItem.Text = "&4.数据库压缩与修复";
      this.数据库压缩与修复ToolStripMenuItem.Click += new EventHandler(this.数据库压缩整理ToolStripMenuItem_Click);
      this.toolStripMenuItem3.Name = "toolStripMenuItem3";
      this.toolStripMenuItem3.Size = new Size(175, 6);
      this.l锁定ToolStripMenuItem.Name = "l锁定ToolStripMenuItem";
      this.l锁定ToolStripMenuItem.Size = new Size(178, 22);
      this.l锁定ToolStripMenuItem.Text = "&4.更换操作员(锁屏)";
      this.q退出系统ToolStripMenuItem.Name = "q退出系统ToolStripMenuItem";
      this.q退出系统ToolStripMenuItem.Size = new Size(178, 22);
      this.q退出系统ToolStripMenuItem.Text = "&5.退出系统";
      // 
      // 帮助ToolStripMenuItem
      // 
      this.帮助ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.在线客服QQToolStripMenuItem,
        this.在线客服MSNToolStripMenuItem,
        this.给客服发邮件ToolStripMenuItem,
        this.toolStripMenuItem2,
        this.软件官方网站ToolStripMenuItem,
        this.我要修改功能ToolStripMenuItem});
      this.帮助ToolStripMenuItem.Name = "帮助ToolStripMenuItem";
      this.帮助ToolStripMenuItem.Size = new Size(54, 20);
      this.帮助ToolStripMenuItem.Text = "&H.帮助";
      this.在线客服QQToolStripMenuItem.Name = "在线客服QQToolStripMenuItem";
      this.在线客服QQToolStripMenuItem.Size = new Size(178, 22);
      this.在线客服QQToolStripMenuItem.Text = "&1.在线客服QQ";
      this.在线客服MSNToolStripMenuItem.Name = "在线客服MSNToolStripMenuItem";
      this.在线客服MSNToolStripMenuItem.Size = new Size(178, 22);
      this.在线客服MSNToolStripMenuItem.Text = "&2.淘宝旺旺客服";
      this.给客服发邮件ToolStripMenuItem.Name = "给客服发邮件ToolStripMenuItem";
      this.给客服发邮件ToolStripMenuItem.Size = new Size(178, 22);
      this.给客服发邮件ToolStripMenuItem.Text = "&3.给客服发邮件";
      this.toolStripMenuItem2.Name = "toolStripMenuItem2";
      this.toolStripMenuItem2.Size = new Size(175, 6);
      this.软件官方网站ToolStripMenuItem.Name = "软件官方网站ToolStripMenuItem";
      this.软件官方网站ToolStripMenuItem.Size = new Size(178, 22);
      this.软件官方网站ToolStripMenuItem.Text = "&4.软件官方网站";
      this.我要修改功能ToolStripMenuItem.Name = "我要修改功能ToolStripMenuItem";
      this.我要修改功能ToolStripMenuItem.Size = new Size(178, 22);
      this.我要修改功能ToolStripMenuItem.Text = "&5.我要修改软件功能";
      // 
      // 关于ToolStripMenuItem
      // 
      this.关于ToolStripMenuItem.Name = "关于ToolStripMenuItem";
      this.关于ToolStripMenuItem.Size = new Size(54, 20);
      this.关于ToolStripMenuItem.Text = "&A.关于";
      // 
      // 清空数据ToolStripMenuItem
      // 
      this.清空数据ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.清空工单ToolStripMenuItem,
        this.清空所有数据ToolStripMenuItem});
      this.清空数据ToolStripMenuItem.Name = "清空数据ToolStripMenuItem";
      this.清空数据ToolStripMenuItem.Size = new Size(67, 20);
      this.清空数据ToolStripMenuItem.Text = "清空数据";
      this.清空数据ToolStripMenuItem.Visible = false;
      this.清空工单ToolStripMenuItem.Name = "清空工单ToolStripMenuItem";
      this.清空工单ToolStripMenuItem.Size = new Size(154, 22);
      this.清空工单ToolStripMenuItem.Text = "&1.清空工单";
      this.清空所有数据ToolStripMenuItem.Name = "清空所有数据ToolStripMenuItem";
      this.清空所有数据ToolStripMenuItem.Size = new Size(154, 22);
      this.清空所有数据ToolStripMenuItem.Text = "&2.清空所有数据";
      // 
      // frmtestToolStripMenuItem
      // 
      this.frmtestToolStripMenuItem.Name = "frmtestToolStripMenuItem";
      this.frmtestToolStripMenuItem.Size = new Size(54, 20);
      this.frmtestToolStripMenuItem.Text = "frmtest";
      this.frmtestToolStripMenuItem.Visible = false;
      // 
      // u我要最新版ToolStripMenuItem
      // 
      this.u我要最新版ToolStripMenuItem.Name = "u我要最新版ToolStripMenuItem";
      this.u我要最新版ToolStripMenuItem.Size = new Size(126, 20);
      this.u我要最新版ToolStripMenuItem.Text = "&U.自动升级到最新版";
      // 
      // ztl_lbl1 ... ztl_lbl4
      // 
      this.ztl_lbl1.Name = "ztl_lbl1";
      this.ztl_lbl1.Size = new Size(250, 17);
      this.ztl_lbl1.Spring = true;
      this.ztl_lbl2.LinkBehavior = LinkBehavior.NeverUnderline;
      this.ztl_lbl2.Name = "ztl_lbl2";
      this.ztl_lbl2.Size = new Size(250, 17);
      this.ztl_lbl2.Spring = true;
      this.ztl_lbl3.LinkBehavior = LinkBehavior.NeverUnderline;
      this.ztl_lbl3.Name = "ztl_lbl3";
      this.ztl_lbl3.Size = new Size(250, 17);
      this.ztl_lbl3.Spring = true;
      this.ztl_lbl4.LinkBehavior = LinkBehavior.NeverUnderline;
      this.ztl_lbl4.Name = "ztl_lbl4";
      this.ztl_lbl4.Size = new Size(250, 17);
      this.ztl_lbl4.Spring = true;
      // 
      // gjl_lbl1
      // 
      this.gjl_lbl1.IsLink = true;
      this.gjl_lbl1.LinkBehavior = LinkBehavior.NeverUnderline;
      this.gjl_lbl1.Name = "gjl_lbl1";
      this.gjl_lbl1.Size = new Size(929, 22);
      this.gjl_lbl1.Text = "温馨提示：如果您需要增加、修改软件功能或者需要全新定做软件，请与我们联系。联系电话：400-000-0000(7x24小时)\u3000QQ：100000\u3000感谢您的支持！(点击这里咨询客服QQ)";
      // 
      // menu
      // 
      this.menu.Items.AddRange(new ToolStripItem[] {
        this.s维修管理ToolStripMenuItem,
        this.s系统功能ToolStripMenuItem,
        this.h技术与帮助ToolStripMenuItem,
        this.toolStripMenuItem24,
        this.s视频教程ToolStripMenuItem,
        this.autoupdate,
        this.addgongneng,
        this.值班手机ToolStripMenuItem});
      this.menu.Location = new Point(0, 0);
      this.menu.Name = "menu";
      this.menu.Size = new Size(1190, 24);
      this.menu.TabIndex = 5;
      this.menu.Text = "menuStrip1";
      this.menu.ItemClicked += new ToolStripItemClickedEventHandler(this.menu_ItemClicked);
      // 
      // s维修管理ToolStripMenuItem
      // 
      this.s维修管理ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.维修工单ToolStripMenuItem});
      this.s维修管理ToolStripMenuItem.Name = "s维修管理ToolStripMenuItem";
      this.s维修管理ToolStripMenuItem.Size = new Size(77, 20);
      this.s维修管理ToolStripMenuItem.Text = "&W.维修管理";
      this.维修工单ToolStripMenuItem.Name = "维修工单ToolStripMenuItem";
      this.维修工单ToolStripMenuItem.Size = new Size(130, 22);
      this.维修工单ToolStripMenuItem.Text = "&1.维修工单";
      this.维修工单ToolStripMenuItem.Click += new EventHandler(this.维修工单ToolStripMenuItem_Click);
      // 
      // s系统功能ToolStripMenuItem
      // 
      this.s系统功能ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.操作员管理ToolStripMenuItem,
        this.操作员个人设置ToolStripMenuItem,
        this.toolStripMenuItem17,
        this.系统设置ToolStripMenuItem1,
        this.数据维护ToolStripMenuItem,
        this.toolStripMenuItem18,
        this.更换操作员锁屏ToolStripMenuItem,
        this.退出系统ToolStripMenuItem});
      this.s系统功能ToolStripMenuItem.Name = "s系统功能ToolStripMenuItem";
      this.s系统功能ToolStripMenuItem.Size = new Size(77, 20);
      this.s系统功能ToolStripMenuItem.Text = "&S.系统管理";
      this.操作员管理ToolStripMenuItem.Name = "操作员管理ToolStripMenuItem";
      this.操作员管理ToolStripMenuItem.Size = new Size(178, 22);
      this.操作员管理ToolStripMenuItem.Text = "&1.操作员管理";
      this.操作员管理ToolStripMenuItem.Click += new EventHandler(this.操作员管理ToolStripMenuItem_Click);
      this.操作员个人设置ToolStripMenuItem.Name = "操作员个人设置ToolStripMenuItem";
      this.操作员个人设置ToolStripMenuItem.Size = new Size(178, 22);
      this.操作员个人设置ToolStripMenuItem.Text = "&2.操作员个人设置";
      this.操作员个人设置ToolStripMenuItem.Visible = false;
      this.toolStripMenuItem17.Name = "toolStripMenuItem17";
      this.toolStripMenuItem17.Size = new Size(175, 6);
      this.系统设置ToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
        this.系统功能设置ToolStripMenuItem});
      this.系统设置ToolStripMenuItem1.Name = "系统设置ToolStripMenuItem1";
      this.系统设置ToolStripMenuItem1.Size = new Size(178, 22);
      this.系统设置ToolStripMenuItem1.Text = "&3.系统设置";
      this.系统功能设置ToolStripMenuItem.Name = "系统功能设置ToolStripMenuItem";
      this.系统功能设置ToolStripMenuItem.Size = new Size(154, 22);
      this.系统功能设置ToolStripMenuItem.Text = "&1.系统功能设置";
      this.系统功能设置ToolStripMenuItem.Click += new EventHandler(this.系统功能设置ToolStripMenuItem_Click);
      this.数据维护ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.数据备份与恢复ToolStripMenuItem1,
        this.toolStripMenuItem10,
        this.账本数据清除ToolStripMenuItem,
        this.数据库压缩与修复ToolStripMenuItem});
      this.数据维护ToolStripMenuItem.Name = "数据维护ToolStripMenuItem";
      this.数据维护ToolStripMenuItem.Size = new Size(178, 22);
      this.数据维护ToolStripMenuItem.Text = "&4.数据维护";
      this.数据备份与恢复ToolStripMenuItem1.Name = "数据备份与恢复ToolStripMenuItem1";
      this.数据备份与恢复ToolStripMenuItem1.Size = new Size(142, 22);
      this.数据备份与恢复ToolStripMenuItem1.Text = "&1.备份与恢复";
      this.数据备份与恢复ToolStripMenuItem1.Click += new EventHandler(this.数据备份与恢复ToolStripMenuItem1_Click);
      this.toolStripMenuItem18.Name = "toolStripMenuItem18";
      this.toolStripMenuItem18.Size = new Size(175, 6);
      this.更换操作员锁屏ToolStripMenuItem.Name = "更换操作员锁屏ToolStripMenuItem";
      this.更换操作员锁屏ToolStripMenuItem.Size = new Size(178, 22);
      this.更换操作员锁屏ToolStripMenuItem.Text = "&5.更换操作员(锁屏)";
      this.更换操作员锁屏ToolStripMenuItem.Click += new EventHandler(this.更换操作员锁屏ToolStripMenuItem_Click);
      this.退出系统ToolStripMenuItem.Name = "退出系统ToolStripMenuItem";
      this.退出系统ToolStripMenuItem.Size = new Size(178, 22);
      this.退出系统ToolStripMenuItem.Text = "&6.退出系统";
      this.退出系统ToolStripMenuItem.Click += new EventHandler(this.退出系统ToolStripMenuItem_Click);
      // 
      // h技术与帮助ToolStripMenuItem
      // 
      this.h技术与帮助ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.联系在线QQ客服ToolStripMenuItem,
        this.联系在线MSN客服ToolStripMenuItem,
        this.联系在线淘宝客服ToolStripMenuItem,
        this.tsbUpdateVip});
      this.h技术与帮助ToolStripMenuItem.Name = "h技术与帮助ToolStripMenuItem";
      this.h技术与帮助ToolStripMenuItem.Size = new Size(77, 20);
      this.h技术与帮助ToolStripMenuItem.Text = "&H.帮助信息";
      this.联系在线QQ客服ToolStripMenuItem.Name = "联系在线QQ客服ToolStripMenuItem";
      this.联系在线QQ客服ToolStripMenuItem.Size = new Size(154, 22);
      this.联系在线QQ客服ToolStripMenuItem.Text = "&1.QQ咨询";
      this.联系在线QQ客服ToolStripMenuItem.Click += new EventHandler(this.联系在线QQ客服ToolStripMenuItem_Click);
      this.联系在线MSN客服ToolStripMenuItem.Name = "联系在线MSN客服ToolStripMenuItem";
      this.联系在线MSN客服ToolStripMenuItem.Size = new Size(154, 22);
      this.联系在线MSN客服ToolStripMenuItem.Text = "&2.MSN咨询";
      this.联系在线MSN客服ToolStripMenuItem.Click += new EventHandler(this.联系在线MSN客服ToolStripMenuItem_Click);
      this.联系在线淘宝客服ToolStripMenuItem.Name = "联系在线淘宝客服ToolStripMenuItem";
      this.联系在线淘宝客服ToolStripMenuItem.Size = new Size(154, 22);
      this.联系在线淘宝客服ToolStripMenuItem.Text = "&3.淘宝旺旺咨询";
      this.联系在线淘宝客服ToolStripMenuItem.Click += new EventHandler(this.联系在线淘宝客服ToolStripMenuItem_Click);
      this.tsbUpdateVip.Name = "tsbUpdateVip";
      this.tsbUpdateVip.Size = new Size(154, 22);
      this.tsbUpdateVip.Text = "&4.升级为VIP版";
      this.tsbUpdateVip.Click += new EventHandler(this.tsbUpdateVip_Click);
      // 
      // toolStripMenuItem24
      // 
      this.toolStripMenuItem24.Name = "toolStripMenuItem24";
      this.toolStripMenuItem24.Size = new Size(77, 20);
      this.toolStripMenuItem24.Text = "&A.关于软件";
      this.toolStripMenuItem24.Click += new EventHandler(this.toolStripMenuItem24_Click);
      // 
      // s视频教程ToolStripMenuItem
      // 
      this.s视频教程ToolStripMenuItem.Name = "s视频教程ToolStripMenuItem";
      this.s视频教程ToolStripMenuItem.Size = new Size(161, 20);
      this.s视频教程ToolStripMenuItem.Text = "&V.软件学院(观看视频教程)";
      this.s视频教程ToolStripMenuItem.Click += new EventHandler(this.s视频教程ToolStripMenuItem_Click);
      // 
      // autoupdate
      // 
      this.autoupdate.Name = "autoupdate";
      this.autoupdate.Size = new Size(77, 20);
      this.autoupdate.Text = "&U.软件升级";
      this.autoupdate.Click += new EventHandler(this.u自动升级ToolStripMenuItem_Click);
      // 
      // addgongneng
      // 
      this.addgongneng.Name = "addgongneng";
      this.addgongneng.Size = new Size(89, 20);
      this.addgongneng.Text = "&N.我想加功能";
      this.addgongneng.Visible = false;
      this.addgongneng.Click += new EventHandler(this.n新手指南ToolStripMenuItem_Click);
      // 
      // 值班手机ToolStripMenuItem
      // 
      this.值班手机ToolStripMenuItem.ForeColor = SystemColors.ActiveCaption;
      this.值班手机ToolStripMenuItem.Name = "值班手机ToolStripMenuItem";
      this.值班手机ToolStripMenuItem.Size = new Size(455, 20);
      this.值班手机ToolStripMenuItem.Text = "【客服热线：400-000-0000 值班手机：13800000000 客服QQ:100000(点击咨询)】";
      this.值班手机ToolStripMenuItem.Click += new EventHandler(this.值班手机ToolStripMenuItem_Click);
      // 
      // mdiztl
      // 
      this.mdiztl.Items.AddRange(new ToolStripItem[] {
        this.mdiztl_lbl1,
        this.mdiztl_lbl2,
        this.mdiztl_lbl3,
        this.mdiztl_lbl4});
      this.mdiztl.Location = new Point(0, 572);
      this.mdiztl.Name = "mdiztl";
      this.mdiztl.Size = new Size(1190, 22);
      this.mdiztl.TabIndex = 7;
      this.mdiztl_lbl1.Name = "mdiztl_lbl1";
      this.mdiztl_lbl1.Size = new Size(293, 17);
      this.mdiztl_lbl1.Spring = true;
      this.mdiztl_lbl2.ForeColor = SystemColors.ActiveCaption;
      this.mdiztl_lbl2.IsLink = true;
      this.mdiztl_lbl2.LinkBehavior = LinkBehavior.HoverUnderline;
      this.mdiztl_lbl2.Name = "mdiztl_lbl2";
      this.mdiztl_lbl2.Size = new Size(286, 17);
      this.mdiztl_lbl2.Spring = true;
      this.mdiztl_lbl2.Click += new EventHandler(this.mdiztl_lbl2_Click);
      this.mdiztl_lbl3.Name = "mdiztl_lbl3";
      this.mdiztl_lbl3.Size = new Size(293, 17);
      this.mdiztl_lbl3.Spring = true;
      this.mdiztl_lbl3.Click += new EventHandler(this.mdiztl_lbl3_Click);
      this.mdiztl_lbl4.Name = "mdiztl_lbl4";
      this.mdiztl_lbl4.Size = new Size(293, 17);
      this.mdiztl_lbl4.Spring = true;
      // 
      // ztl_top
      // 
      this.ztl_top.AutoSize = false;
      this.ztl_top.BackgroundImage = ((Image)(resources.GetObject("ztl_top.BackgroundImage")));
      this.ztl_top.Dock = DockStyle.Top;
      this.ztl_top.Items.AddRange(new ToolStripItem[] {
        this.ztl_top_lbl01,
        this.ztl_top_lbl02});
      this.ztl_top.Location = new Point(0, 24);
      this.ztl_top.Name = "ztl_top";
      this.ztl_top.Size = new Size(1190, 40);
      this.ztl_top.TabIndex = 13;
      this.ztl_top.Visible = false;
      this.ztl_top_lbl01.Font = new Font("宋体", 10F);
      this.ztl_top_lbl01.Name = "ztl_top_lbl01";
      this.ztl_top_lbl01.Size = new Size(217, 35);
      this.ztl_top_lbl01.Text = "  【简捷！简单！好用！企管王】";
      this.ztl_top_lbl02.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.ztl_top_lbl02.Font = new Font("宋体", 10F);
      this.ztl_top_lbl02.Name = "ztl_top_lbl02";
      this.ztl_top_lbl02.Size = new Size(958, 35);
      this.ztl_top_lbl02.Spring = true;
      this.ztl_top_lbl02.Text = "【成都佳智源科技有限公司】";
      this.ztl_top_lbl02.TextAlign = ContentAlignment.MiddleRight;
      // 
      // FrmMDI
      // 
      this.AutoScaleDimensions = new SizeF(6F, 12F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(1190, 594);
      this.Controls.Add(this.ztl_top);
      this.Controls.Add(this.mdiztl);
      this.Controls.Add(this.menu);
      this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
      this.IsMdiContainer = true;
      this.Name = "FrmMDI";
      this.WindowState = FormWindowState.Maximized;
      this.Load += new EventHandler(this.FrmMDI_Load);
      this.FormClosing += new FormClosingEventHandler(this.FrmMDI_FormClosing);
      this.menu.ResumeLayout(false);
      this.menu.PerformLayout();
      this.mdiztl.ResumeLayout(false);
      this.mdiztl.PerformLayout();
      this.ztl_top.ResumeLayout(false);
      this.ztl_top.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
