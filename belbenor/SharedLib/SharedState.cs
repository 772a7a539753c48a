/*
 * Holds program-wide state as public static fields that any code can read and overwrite: licensing
 * values read by App, database connection objects, the current operator, number formats, inventory
 * defaults and labels. Static initializers run once, on first access to SharedState, so the
 * DecryptText calls run then; their empty input makes DecryptText return empty text without
 * decrypting anything. The nested structs are mutable value types kept in static fields, so
 * changes must be written through the field itself, as App.getusername does with softuser.Name3; a
 * copy taken into a local changes nothing shared.
 */
using System.Windows.Forms;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Drawing.Printing;


namespace SharedLib
{
    /// <summary>
    /// Has only static members, so every caller shares the one set of values whether or not an
    /// instance is created.
    /// </summary>
    public class SharedState
    {
        public static int DBver = 6510;

        /// <summary>
        /// 使用人名称
        /// </summary>
        public static string myname = "kim";

        /// <summary>
        /// 用户名长度
        /// </summary>
        public static int mynamelenth = 3;

        /// <summary>
        /// 因绿化拆分问题 将不动的备用
        /// </summary>
        public static string mybz = string.Empty;

        /// <summary>
        /// 软件官方网站网址
        /// </summary>
        public static string MyUrl = belbenor.Crypto.DecryptText("");

        /// <summary>
        /// 下载链接
        /// </summary>
        public static string MySiteUrl = belbenor.Crypto.DecryptText("");

        /// <summary>
        /// qq链接
        /// </summary>
        public static string MyQQurl = belbenor.Crypto.DecryptText("");


        /// <summary>
        /// email链接
        /// </summary>
        public static string MyEmailUrl = belbenor.Crypto.DecryptText("");


        /// <summary>
        /// 旺旺链接
        /// </summary>
        public static string MyWangWangUrl = belbenor.Crypto.DecryptText("");


        /// <summary>
        /// 无此版功能提示
        /// </summary>
        public static string MyMsgInfo = "此版本无此功能,如有需要请与软件开发商联系!我司长期承接软件功能修改,软件全新定制开发业务!\n客服QQ:100000 客服热线:000-000-0000 网址:www.vendor.example";


        #region 全局公共函数定义

        /// <summary>
        /// 公共SQL查询,产生结果集
        /// </summary>
        public static string SqlStr;

        /// <summary>
        /// 服务器型数据库标识
        /// 0 微软SQLSERVER
        /// 1 OLEDB
        /// </summary>
        public static int CnDbType = 0;

        /// <summary>
        /// 服务器型数据，自动备份路径与名称
        /// </summary>
        public static string ZbFilePath = string.Empty;

        /// <summary>
        /// The struct does not keep cur within min and max; whoever updates it has to keep the
        /// three consistent.
        /// </summary>
        public struct ProgressRange
        {
            public int min;
            public int max;
            public int cur;
        }
        /// <summary>
        /// Starts as all zeros; update its fields through SharedState.DbProgress directly, since
        /// reading it into a local variable copies the struct.
        /// </summary>
        public static ProgressRange DbProgress;

        /// <summary>
        /// 软件注册用户信息
        /// </summary>
        public static ClientInfo softuser;

        /// <summary>
        /// 无锁判断,默认0
        /// 0有锁
        /// 1无锁
        /// </summary>
        public static int nodog = 0;

        #region 进度条定义

        /// <summary>
        /// 进度条类定义
        /// </summary>
        public static ProgressRange MyProgress;
        #endregion

        /// <summary>
        /// Left null by the initializer, unlike the string.Empty defaults nearby, so reading it
        /// before assignment yields null.
        /// </summary>
        public static string AppPath;

        /// <summary>
        /// 数据库连接字符串(创建时使用)
        /// </summary>
        public static string cnStr = "";

        /// <summary>
        /// sqlserver的数据库连接
        /// </summary>
        public static SqlConnection sqlCn = new SqlConnection();

        /// <summary>
        /// oledb 的数据库连接
        /// </summary>
        public static OleDbConnection OleDbLink = new OleDbConnection();

        /// <summary>
        /// 操作员定义
        /// </summary>
        public struct Operator
        {
            public int Id;
            public string Department;
            public string Name;
            public string Password;
            public string Remark;
            public bool Disabled;
        }
        /// <summary>
        /// Starts with Id 0, null strings and Disabled false until it is assigned.
        /// </summary>
        public static Operator CurrentOperator;
        #endregion

        #region 销售相关参数定义
        /// <summary>
        /// 销售数量小数位数
        /// </summary>
        public static int SalesQuantityDigits = 2;
        /// <summary>
        /// 销售数量格式化字符串
        /// </summary>
        public static string SalesQuantityFormat = "{0:C2}";
        /// <summary>
        /// 销售金额小数位数
        /// </summary>
        public static int SalesAmountDigits = 3;
        /// <summary>
        /// 销售金额格式化字符串
        /// </summary>
        public static string SalesAmountFormat = "{0:C3}";
        /// <summary>
        /// 销售单价小数位数
        /// </summary>
        public static int SalesPriceDigits = 1;
        /// <summary>
        /// 销售单价格式化字符串
        /// </summary>
        public static string SalesPriceFormat = "{0:C1}";
        #endregion

        #region 进销存相关参数定义

        /// <summary>
        /// 入库单据默认单价
        /// 0 最后售价
        /// 1 最高售价
        /// 2 最低售价
        /// </summary>
        public static int DefaultStockIn = 0;

        /// <summary>
        /// 出库单据默认单价
        /// 0 最后售价
        /// 1 最高售价
        /// 2 最低售价
        /// </summary>
        public static int DefaultStockOut = 0;
        #endregion

        #region 零售本单参数存取

        /// <summary>
        /// 返零流水号递增基数
        /// </summary>
        public static int INoOut = 1;

        /// <summary>
        /// 新建与编辑本单识别依据
        /// </summary>
        public static int ErrDanID = -1;
        #endregion

        /// <summary>
        /// 报表文件存放位置
        /// </summary>
        public static string RptFilePath = @"D:\newvoid\donet\MivoVex\MivoVex\MivoVex.UI\";

        /// <summary>
        /// 是否打印LOGO
        /// 0 不打印LOGO图片,默认
        /// 1 打印LOGO图片
        /// 单据打印时,设定默认值
        /// </summary>
        public static int PrintLogo = 1;


        public static int OpenKcbj = 0;
        public static int StockAlertFlag = 0;

        public static string StockInCustom1 = "自已设置";
        public static string StockOutCustom1 = "自己设置";

        public static string ProductCustom1 = "自定义一";
        public static string ProductCustom2 = "自定义二";
        public static string ProductCustom3 = "自定义三";

        /// <summary>
        /// LOGO图片文件名称
        /// </summary>
        public static string PrintLogoFilename = "plogo.jpg";
        public static string LedgerName = string.Empty;
        public static string zbPath = string.Empty;

        /// <summary>
        /// 生产商标识
        /// </summary>
        public static string softSb = "示例品牌";
        public static int LedgerCount = 2;

        /// <summary>
        /// Amount is a separate field, not computed from Quantity and UnitPrice, so code that
        /// changes either must set Amount as well.
        /// </summary>
        public struct ProductStock//单货品或配件库存
        {
            public int Id;
            public double Quantity;
            public double UnitPrice;
            public double Amount;
            public int StockType; //0-货品 1--配件
        }

        /// <summary>
        /// StatusText holds the status as a string, so it has to be compared as text, not as a
        /// number.
        /// </summary>
        public struct ScInfo //生产货品的构成数据
        {
            public int hpid;
            public double ProductionQuantity;
            public string ProductionOrderNo;
            public string StatusText; //0-未统计 1--已统计
        }

        /// <summary>
        /// Keeps the same Id and StockType layout as ProductStock, with nine numbered doubles in
        /// place of its three value fields.
        /// </summary>
        public struct hpkcAllInfo //单货品或配件库存
        {
            public int Id;
            public double Field01;
            public double Field02;
            public double Field03;
            public double Field04;
            public double Field05;
            public double Field06;
            public double Field07;
            public double Field08;
            public double Field09;
            public int StockType; //0-货品 1--配件
        }

        /// <summary>
        /// Holds the same single '|' character as App's private ch; as a shared array, any element
        /// written here changes splitting for every caller that passes it to String.Split.
        /// </summary>
        public static char[] SeparatorChars = { '|' };

        public struct ProductItem //公用结构
        {
            public string Name2;
            public double UnitPrice;
            public string Remark;
        }

        /// <summary>
        /// softuser starts with every field null, and App.getusername sets only Name3.
        /// </summary>
        public struct ClientInfo
        {
            public string Name3;
            public string Address;
            public string Phone;
            public string ContactPerson;
            public string Note;
            public string other;
        }

        public static string SoftTitle = "手机售后服务管理软件(示例公司旗下品牌)";
        public static bool haveScgl = false;
        public static bool haveGzgl = false;
        public static int SoftType = 0;


        /// <summary>
        /// 试用时长
        /// </summary>
        public static int LicenseLimit = 398;
        
        /// <summary>
        /// 试用标识
        /// </summary>
        public static int IsTrial = 1;

        /// <summary>
        /// 退出提示等待时间
        /// </summary>
        public static int IntExitToUrl = 7;

        /// <summary>
        /// 用户注册号码长度
        /// </summary>
        public static int codelenth = 484;

        /// <summary>
        /// 用户注册用户名及单位
        /// </summary>
        public static string codename = "5BZxJvGerPUczQaUuwr/a9T2gbGZSSoAYMoqzmheeLlXbAZBWdoOa9GYwAgiBhBJh27L5XjGK98iP0hpB32hw2pFwCfYN5bJ";
    }
}

namespace Shared.DLL
{
    class ToolBase
    {
    }
}
