/*
 * Runs SQL against one shared connection held in SharedState, using the OleDb link when CnDbType
 * is 0 and the SqlClient connection when it is 1. On top of that it computes stock balances,
 * builds document numbers and converts text. CnDb opens the shared connection on demand and the
 * query helpers call it first. CloseDb, the ExeSqlNonQuery overloads and readers opened with
 * CommandBehavior.CloseConnection close it again, so the next helper simply reopens it. The stock
 * methods read the rows of tb_05b for one item (i02) in the text order of st, loading each row's
 * own d01–d03 and its running balance d04–d06 into Quantity, UnitPrice and Amount, and several
 * write recomputed balances back row by row and then into tb_01. Many of them act only when
 * CnDbType is 0 and otherwise return zeroed or empty results, while Tomiwen/Tomingwen form a
 * matching TripleDES pair and GetPYString maps text to letters by GB2312 code ranges.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace SharedLib
{
    public class Sub
    {
        /// <summary>
        /// Tomiwen uses this for both the key string and the plaintext, and Tomingwen decodes with
        /// UTF-8 as well, so non-ASCII text round-trips only while both sides keep the same
        /// encoding.
        /// </summary>
        public byte[] getbyte(string str)
        {
            return System.Text.Encoding.UTF8.GetBytes(str);
        }

        /// <summary>
        /// Encrypts text to Base64 with TripleDES under a key derived from a fixed string;
        /// Tomingwen can undo it only while both keep the same key string, MD5 derivation and mode.
        /// A null argument throws at Trim, and because ECB has no per-call randomness, equal inputs
        /// always give equal Base64 output.
        /// </summary>
        public string Tomiwen(string tmpstr)
        {
            string strKey = "jia";
            // Whitespace-only input counts as empty: "   " returns "" without any encryption
            // taking place.
            if (tmpstr.Trim() == "")
            {
                return "";
            }
            string jm = null;
            byte[] byKey = getbyte(strKey);
            
            try
            {

                byte[] buff = getbyte(tmpstr);

                byte[] keybt = null;

                System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();

                // MD5 always yields 16 bytes, a key length TripleDES accepts, so the fixed key
                // string itself may be any length.
                keybt = md5.ComputeHash(byKey);

                md5 = null;

                System.Security.Cryptography.TripleDESCryptoServiceProvider Des = new System.Security.Cryptography.TripleDESCryptoServiceProvider();

                Des.Key = keybt;

                Des.Mode = System.Security.Cryptography.CipherMode.ECB;

                // With the provider's default PKCS7 padding the ciphertext is padded up to a
                // multiple of 8 bytes: a 5-byte input becomes 8 bytes, which Base64 turns into 12
                // characters.
                jm = Convert.ToBase64String(Des.CreateEncryptor().TransformFinalBlock(buff, 0, buff.Length));
            }
            catch (System.Exception e)
            {
                string strerr = e.Message;
                // The bare throw passes the original exception up with its stack intact; the
                // caller never gets a fallback value.
                throw;
            }
            return jm;
        }

        /// <summary>
        /// Reverses Tomiwen, turning Base64 text back into a UTF-8 string. Text that is not Base64
        /// throws FormatException, and text not produced under the same key and mode can fail
        /// during padding removal with a CryptographicException.
        /// </summary>
        public string Tomingwen(string tmpstr)
        {
            string strKey = "jia";

            if (tmpstr.Trim() == "")
            {
                return "";
            }
            string mw = null;
            byte[] buff = null;
            byte[] byKey = getbyte(strKey);

            try
            {
                // Convert.FromBase64String skips white space inside the input, so a Tomiwen result
                // with stray spaces or line breaks still decodes.
                buff = Convert.FromBase64String(tmpstr);

                byte[] keybt = null;


                System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();

                keybt = md5.ComputeHash(byKey);

                md5 = null;

                System.Security.Cryptography.TripleDESCryptoServiceProvider Des = new System.Security.Cryptography.TripleDESCryptoServiceProvider();

                Des.Key = keybt;

                Des.Mode = System.Security.Cryptography.CipherMode.ECB;

                mw = System.Text.Encoding.UTF8.GetString(Des.CreateDecryptor().TransformFinalBlock(buff, 0, buff.Length));
            }
            catch (System.Exception e)
            {
                string strerr = e.Message;
                throw;
            }
            return mw;
        }

        /// <summary>
        /// 建立数据连接
        /// </summary>
        public static void CnDb()
        {
            // CnDbType picks which of the two shared connections is used; a value other than 0 or
            // 1 opens nothing.
            if (SharedState.CnDbType == 0)
            {
                if (SharedState.OleDbLink.State != System.Data.ConnectionState.Open)
                {
                    // The connection string is reassigned only while the connection is not open,
                    // so a changed SharedState.cnStr takes effect at the next open, not on a
                    // connection already open.
                    SharedState.OleDbLink.ConnectionString = SharedState.cnStr;
                    SharedState.OleDbLink.Open();
                }
            }
            else if (SharedState.CnDbType == 1)
            {
                if (SharedState.sqlCn.State != System.Data.ConnectionState.Open)
                {
                    SharedState.sqlCn.ConnectionString = SharedState.cnStr;
                    SharedState.sqlCn.Open();
                }
            }
            GC.Collect();
        }

        /// <summary>
        /// 关闭数据库连接
        /// </summary>
        public static void CloseDb()
        {
            // Only the connection selected by CnDbType is closed; the other keeps whatever state
            // it has.
            if (SharedState.CnDbType == 0)
            {
                if (SharedState.OleDbLink.State != System.Data.ConnectionState.Closed)
                {
                    SharedState.OleDbLink.Close();
                }
            }
            else if (SharedState.CnDbType == 1)
            {
                if (SharedState.sqlCn.State != System.Data.ConnectionState.Closed)
                {
                    SharedState.sqlCn.Close();
                }
            }
            GC.Collect();
        }

        /// <summary>
        /// 执行多句非查询
        /// </summary>
        /// <param name="sqlStrLst"></param>
        /// <returns></returns>
        public static int ExeSqlNonQuery(ArrayList sqlStrLst)
        {
            // Runs every statement of the list in one transaction: all commit together, or at the
            // first failure the transaction is rolled back and the exception rethrown, so a caller
            // never actually receives 2. Returns 1 after a commit, an empty list included, and 0
            // when CnDbType is neither 0 nor 1.
            CnDb();
            int iExeFlag = 0;
            if (SharedState.CnDbType == 0)
            {
                OleDbTransaction oleTran = SharedState.OleDbLink.BeginTransaction();
                OleDbCommand oleCmd = SharedState.OleDbLink.CreateCommand();
                oleCmd.Transaction = oleTran;
                try
                {
                    for (int i = 0; i < sqlStrLst.Count; i++)
                    {
                        // Each element becomes SQL through ToString, so the list may hold strings
                        // or any object whose ToString yields a statement.
                        oleCmd.CommandText = sqlStrLst[i].ToString();
                        oleCmd.ExecuteNonQuery();
                    }
                    oleTran.Commit();
                    iExeFlag = 1;
                }
                catch (Exception exp)
                {
                    // Rollback undoes the statements of this batch that already ran before the
                    // exception leaves the method.
                    oleTran.Rollback();
                    iExeFlag = 2;
                    throw exp;
                }
                finally
                {
                    // The finally block closes the shared connection after both commit and
                    // rollback, so each batch starts with CnDb reopening it.
                    CloseDb();
                }
                GC.Collect();
                return iExeFlag;
            }
            if (SharedState.CnDbType == 1)
            {
                // The SqlClient branch applies the same all-or-nothing rule on sqlCn.
                SqlTransaction sqlTran = SharedState.sqlCn.BeginTransaction();
                SqlCommand sqlCmd = SharedState.sqlCn.CreateCommand();
                sqlCmd.Transaction = sqlTran;
                try
                {
                    for (int i = 0; i < sqlStrLst.Count; i++)
                    {
                        sqlCmd.CommandText = sqlStrLst[i].ToString();
                        sqlCmd.ExecuteNonQuery();
                    }
                    sqlTran.Commit();
                    iExeFlag = 1;
                }
                catch (Exception exp)
                {
                    sqlTran.Rollback();
                    iExeFlag = 2;
                    throw exp;
                }
                finally
                {
                    CloseDb();
                }
            }
            GC.Collect();
            return iExeFlag;
        }

        /// <summary>
        /// 执行带参数的单句非查询
        /// </summary>
        /// <param name="sql">以?代表参数的SQL语句</param>
        /// <param name="values">按顺序对应?的参数值</param>
        /// <returns>受影响的行数</returns>
        public static int ExeSqlNonQuery(string sql, params object[] values)
        {
            // Only the OleDb branch executes; with CnDbType 1 nothing runs and 0 is returned. The
            // connection opened inside GetOleDbCommand is closed in finally even when the
            // statement throws.
            int iRows = 0;
            if (SharedState.CnDbType == 0)
            {
                try
                {
                    // Values bind by position to the ? marks: ExeSqlNonQuery("update t set a=?
                    // where id=?", 5, 7) binds 5 to a and 7 to id.
                    iRows = GetOleDbCommand(sql, values).ExecuteNonQuery();
                }
                finally
                {
                    CloseDb();
                }
            }
            GC.Collect();
            return iRows;
        }

        /// <summary>
        /// 根据带参数的sql语句获取结果集
        /// </summary>
        /// <param name="sql">以?代表参数的SQL语句</param>
        /// <param name="values">按顺序对应?的参数值</param>
        /// <returns></returns>
        public static DataTable GetTable(string sql, params object[] values)
        {
            // Returns an empty table when CnDbType is not 0. Fill leaves an already open
            // connection open, so the shared OleDb link stays open after this call.
            DataTable dt = new DataTable();
            if (SharedState.CnDbType == 0)
            {
                OleDbDataAdapter oda = new OleDbDataAdapter(GetOleDbCommand(sql, values));
                oda.Fill(dt);
            }
            GC.Collect();
            return dt;
        }

        /// <summary>
        /// Opens the shared link, then adds one parameter per value in array order, all named "?"
        /// because OleDb binds by position rather than by name; an empty array yields a command
        /// without parameters.
        /// </summary>
        private static OleDbCommand GetOleDbCommand(string sql, object[] values)
        {
            CnDb();
            OleDbCommand oledbcmd = SharedState.OleDbLink.CreateCommand();
            oledbcmd.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                oledbcmd.Parameters.AddWithValue("?", values[i]);
            }
            return oledbcmd;
        }

        /// <summary>
        /// Unboxes the scalar to int, so the SQL must return one non-null integer such as a count;
        /// any nonzero value gives true. The shared connection is left open.
        /// </summary>
        public static bool Exist(string sqlStr)
        {
            CnDb();
            object obj = null;
            if (SharedState.CnDbType == 0)
            {
                OleDbCommand sqlCmd = SharedState.OleDbLink.CreateCommand();
                sqlCmd.CommandText = sqlStr;
                obj = sqlCmd.ExecuteScalar();
            }
            else if (SharedState.CnDbType == 1)
            {
                SqlCommand sqlCmd = SharedState.sqlCn.CreateCommand();
                sqlCmd.CommandText = sqlStr;
                obj = sqlCmd.ExecuteScalar();
            }
            if ((int)obj == 0)
            {
                GC.Collect();
                return false;
            }
            else
            {
                GC.Collect();
                return true;
            }
        }

        /// <summary>
        /// CommandBehavior.CloseConnection hands the connection to the reader: closing the reader
        /// closes the shared sqlCn, so the caller must close it.
        /// </summary>
        public static SqlDataReader GetSqlReader(string sql)
        {
            CnDb();
            SqlCommand sqlcmd = SharedState.sqlCn.CreateCommand();
            sqlcmd.CommandText = sql;
            SqlDataReader sdr = sqlcmd.ExecuteReader(CommandBehavior.CloseConnection);
            return sdr;
        }

        /// <summary>
        /// Same contract on the OleDb link; the stock helpers below close each reader before
        /// opening the next, which closes the link so the next call reopens it through CnDb.
        /// </summary>
        public static OleDbDataReader GetOleDbReader(string sql)
        {
            CnDb();
            OleDbCommand oledbcmd = SharedState.OleDbLink.CreateCommand();
            oledbcmd.CommandText = sql;
            OleDbDataReader odr = oledbcmd.ExecuteReader(CommandBehavior.CloseConnection);            
            return odr;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' SQL literal: O'Neil
            // becomes O''Neil. A null stays null, which string.Format renders as an empty literal.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 根据sql语句从数据库获取一个string数组，单条sql语句只能返回数据库中的一个字段
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static ArrayList GetStrLst(string sql)
        {
            
            // Reads column 0 of every row as text; DBNull becomes an empty string. Any CnDbType
            // other than 0 takes the SqlClient branch, not only 1.
            ArrayList slt = new ArrayList();
            if (SharedState.CnDbType == 0)
            {
                OleDbDataReader odr = GetOleDbReader(sql);
                while (odr.Read())
                {
                    slt.Add(odr[0].ToString());
                }
                odr.Close();
            }
            else
            {
                SqlDataReader dr = GetSqlReader(sql);

                while (dr.Read())
                {
                    slt.Add(dr[0].ToString());
                }
                dr.Close();
            }
            GC.Collect();
            return slt;
        }

        public static List<int> gethpidlst(string sql)
        {
            // Column 0 must be a non-null 32-bit integer, since GetInt32 neither converts nor
            // accepts DBNull.
            List<int> slt = new List<int>();          
            if (SharedState.CnDbType == 0)
            {                
                OleDbDataReader odr = GetOleDbReader(sql);                
                while (odr.Read())
                {                   
                    slt.Add(odr.GetInt32(0));
                }                
                odr.Close();
            }
            else
            {                
                SqlDataReader dr = GetSqlReader(sql);
                while (dr.Read())
                {                  
                    slt.Add(dr.GetInt32(0));                    
                }
                dr.Close();
            }          
            GC.Collect();
            return slt;
        }

        public static List<SharedState.ScInfo> GetScinfoLst(string sql)
        {
            // Each row must supply int, double, string and string in columns 0 to 3 with no nulls;
            // GetDouble and GetString throw otherwise.
            List<SharedState.ScInfo> l = new List<SharedState.ScInfo>();
            SharedState.ScInfo sc = new SharedState.ScInfo();
            if (SharedState.CnDbType == 0)
            {
                OleDbDataReader odr = GetOleDbReader(sql);
                while (odr.Read())
                {
                    sc.hpid = odr.GetInt32(0);
                    sc.ProductionQuantity = odr.GetDouble(1);
                    sc.ProductionOrderNo = odr.GetString(2);
                    sc.StatusText = odr.GetString(3);
                    l.Add(sc);
                }
                odr.Close();
            }
            else
            {
                SqlDataReader dr = GetSqlReader(sql);
                while (dr.Read())
                {
                    sc.hpid = dr.GetInt32(0);
                    sc.ProductionQuantity = dr.GetDouble(1);
                    sc.ProductionOrderNo = dr.GetString(2);
                    sc.StatusText = dr.GetString(3);
                    l.Add(sc);
                }
                dr.Close();
            }
            GC.Collect();
            return l;
        }

        public static List<SharedState.ProductItem> GetGxLst(string sql)
        {
            // Columns 0 and 1 must be a non-null string and double; column 2 may be null and then
            // becomes an empty Remark.
            List<SharedState.ProductItem> l = new List<SharedState.ProductItem>();
            SharedState.ProductItem gx = new SharedState.ProductItem();
            if (SharedState.CnDbType == 0)
            {
                OleDbDataReader odr = GetOleDbReader(sql);
                while (odr.Read())
                {
                    gx.Name2 = odr.GetString(0);
                    gx.UnitPrice = odr.GetDouble(1);
                    if (odr[2] == DBNull.Value)
                        gx.Remark = "";
                    else
                        gx.Remark = odr.GetString(2);                    
                    
                    l.Add(gx);
                }
                odr.Close();
            }
            else
            {
                SqlDataReader dr = GetSqlReader(sql);
                while (dr.Read())
                {
                    gx.Name2 = dr.GetString(0);
                    gx.UnitPrice = dr.GetDouble(1);
                    if (dr[2] == DBNull.Value)
                        gx.Remark = "";
                    else
                        gx.Remark = dr.GetString(2);
                    l.Add(gx);
                }
                dr.Close();
            }            
            GC.Collect();
            return l;
        }

        /// <summary>
        /// With ALL set, each row becomes six columns joined by '|', so the query must return at
        /// least six columns; otherwise only column 0 is kept, as in the one-argument overload.
        /// </summary>
        public static ArrayList GetStrLst(string sql, bool ALL)
        {
            ArrayList slt = new ArrayList();
            if (SharedState.CnDbType == 0)
            {
                OleDbDataReader odr = GetOleDbReader(sql);
                while (odr.Read())
                {
                    if (ALL)
                        slt.Add(string.Format("{0}|{1}|{2}|{3}|{4}|{5}", odr[0].ToString(), odr[1].ToString(), odr[2].ToString(), odr[3].ToString(), odr[4].ToString(), odr[5].ToString()));
                    else
                        slt.Add(odr[0].ToString());
                }
                odr.Close();
            }
            else
            {
                SqlDataReader dr = GetSqlReader(sql);

                while (dr.Read())
                {
                    if (ALL)
                        slt.Add(string.Format("{0}|{1}|{2}|{3}|{4}|{5}", dr[0].ToString(), dr[1].ToString(), dr[2].ToString(), dr[3].ToString(), dr[4].ToString(), dr[5].ToString()));
                    else
                        slt.Add(dr[0].ToString());
                }
                dr.Close();
            }
            GC.Collect();
            return slt;
        }

        /// <summary>
        /// Returns column 0 of the first row as text, or an empty string when there is no row or
        /// the value is null; it never returns null, since Convert.ToString also turns null and
        /// DBNull into empty strings.
        /// </summary>
        public static string GetOneStr(string sql)
        {
            string strOne = string.Empty;
            if (SharedState.CnDbType == 0)
            {                
                OleDbDataReader odr = GetOleDbReader(sql);

                if (odr.Read() && !string.IsNullOrEmpty(odr[0].ToString()))
                {
                    strOne = odr[0].ToString();                
                }               
                odr.Close();
            }
            else
            {

                // This path uses ExecuteScalar without a reader, so the shared connection stays
                // open afterwards, whereas the OleDb reader above closes it.
                CnDb();
                SqlCommand sqlcmd = SharedState.sqlCn.CreateCommand();
                sqlcmd.CommandText = sql;
                strOne = Convert.ToString(sqlcmd.ExecuteScalar());
            }
            GC.Collect();
            return strOne;
        }
        /// <summary>
        /// 获取新的数据库行记录存储数值
        /// </summary>
        /// <param name="hpid">hpid</param>
        /// <param name="jcsl">操作数量</param>
        /// <param name="jcje">操作金额</param>
        /// <param name="jclx">操作类型及方向：买入、卖出（1-买入）一般卖出需要把要操作的数值加上负号传入</param>
        /// <returns></returns>
        public static SharedState.ProductStock getnewkcByst(int hpId, string st, double jcsl, double jcje, int jclx)
        {
            // Predicts the balance that results from applying jcsl and jcje to the latest balance
            // row before st. Quantities round to SalesPriceDigits, amounts and prices to
            // SalesAmountDigits, and with CnDbType other than 0 all three stay 0.
            SharedState.ProductStock hpkc = new SharedState.ProductStock();
            hpkc.Quantity = 0;
            hpkc.UnitPrice = 0;
            hpkc.Amount = 0;
            double sl = 0;
            double dj = 0;
            double je = 0;            
            if (SharedState.CnDbType == 0)
            {
                OleDbDataReader odr;
                // Takes the newest row of the item with st strictly less than the given one,
                // skipping rows with i01 = -1; st is compared as text, so the order follows its
                // fixed-width layout.
                odr = GetOleDbReader(string.Format("select top 1 d04,d05,d06 from tb_05b where i02={0} and st<'{1}' and i99=0 and i01<>-1 order by st desc",hpId,SqlText(st)));
                if (odr.Read())
                {
                    // GetDouble requires d04 to d06 to be non-null doubles; any other stored type
                    // or a null throws.
                    sl = odr.GetDouble(0);
                    dj = odr.GetDouble(1);
                    je = odr.GetDouble(2);
                }
                else
                {
                    // The first reader is closed before the fallback query; that also closes the
                    // shared link, which GetOleDbReader reopens.
                    odr.Close();
                    // Fallback when no earlier row exists: the item's row with i01 = -1 at one
                    // fixed st value. If that is missing too, the starting balance is 0, 0, 0.
                    odr = GetOleDbReader(string.Format("select d04,d05,d06 from tb_05b where i99=0 and i01=-1 and st='B00000000000000001' and i02={0}",hpId));
                    if (odr.Read())
                    {
                        sl = odr.GetDouble(0);
                        dj = odr.GetDouble(1);
                        je = odr.GetDouble(2);
                    }

                }
                odr.Close();
                // For jclx 1 the new price is a weighted average: 10 units worth 50 plus jcsl 5
                // and jcje 30 give quantity 15, amount 80 and price 80/15 = 5.33 with two amount
                // digits. A total of 0 leaves every field 0.
                if (jclx == 1)
                {
                    if ((sl + jcsl) != 0)
                    {
                        hpkc.Amount = Math.Round((je + jcje), SharedState.SalesAmountDigits);
                        hpkc.Quantity = Math.Round((sl + jcsl) , SharedState.SalesPriceDigits);
                        hpkc.UnitPrice = Math.Round(hpkc.Amount / hpkc.Quantity, SharedState.SalesAmountDigits);
                    }
                }
                else
                {
                    // Other directions keep the previous price je/sl instead of averaging: 10
                    // units worth 50 with jcsl -4 and jcje -20 give quantity 6, amount 30 and
                    // price 50/10 = 5.
                    if ((sl + jcsl) != 0 && (sl + jcsl) != 1)
                    {

                        hpkc.Amount = Math.Round((je + jcje), SharedState.SalesAmountDigits);
                        hpkc.Quantity = Math.Round((sl + jcsl), SharedState.SalesPriceDigits);
                        // Without a previous quantity there is no price to keep, so price and
                        // amount are both set to 0 while the new quantity stays.
                        if (sl != 0)
                        {
                            hpkc.UnitPrice = Math.Round(je / sl, SharedState.SalesAmountDigits);
                        }
                        else
                        {
                            hpkc.UnitPrice = 0;
                            hpkc.Amount = 0;
                        }
                    }
                    else if ((sl + jcsl) == 1)
                    {
                        // A resulting quantity of exactly 1 uses the new amount as the price: 3
                        // units worth 15 with jcsl -2 and jcje -10 give quantity 1, amount 5 and
                        // price 5.
                        hpkc.Amount = Math.Round((je + jcje), SharedState.SalesAmountDigits);
                        hpkc.Quantity = Math.Round(sl + jcsl, SharedState.SalesPriceDigits);
                        hpkc.UnitPrice = Math.Round((je + jcje), SharedState.SalesAmountDigits);
                    }
                    else
                    {
                        // A resulting quantity of 0 keeps quantity and amount at 0 and carries
                        // over only the stored price dj of the starting row.
                        hpkc.UnitPrice = Math.Round(dj, SharedState.SalesAmountDigits);                        
                    }
                }
            }
            GC.Collect();
            return hpkc;
        }

        /// <summary>
        /// 获取库存情况
        /// </summary>
        /// <param name="st">当前分录st</param>
        /// <param name="lx">类型：1-盘点，0-单品</param>
        /// <returns></returns>
        public static SharedState.ProductStock getkcByst(int hpid, string st, int lx, int qh)
        {
            // Reads one row of the item: lx 1 loads its balance columns d04 to d06, any other lx
            // its own d01 to d03, with i09 as StockType. qh 0 takes the row with exactly this st,
            // 1 the next larger st and -1 the next smaller; another qh, no match or CnDbType other
            // than 0 leave the zeros. Id is i02, the item id, not the row id.
            SharedState.ProductStock hpkc = new SharedState.ProductStock();
            hpkc.UnitPrice = 0;
            hpkc.Quantity = 0;
            hpkc.Amount = 0;
            if (SharedState.CnDbType == 0)
            {
                if (lx == 1)
                {
                    if (qh == 0)
                    {
                        OleDbDataReader odr;
                        odr = GetOleDbReader(string.Format("select i02 as id, d04 as sl,d05 as dj,d06 as je,i09 as jclx from tb_05b where i99=0 and st='{0}' and i02={1}",SqlText(st),hpid));
                        if (odr.Read())
                        {
                            hpkc.Id = Convert.ToInt32(odr["id"].ToString());
                            hpkc.Quantity = Math.Round(Convert.ToDouble(odr["sl"].ToString()), SharedState.SalesAmountDigits);
                            hpkc.UnitPrice = Math.Round(Convert.ToDouble(odr["dj"].ToString()), SharedState.SalesAmountDigits);
                            hpkc.Amount = Math.Round(Convert.ToDouble(odr["je"].ToString()), SharedState.SalesAmountDigits);
                            hpkc.StockType = Convert.ToInt16(odr["jclx"].ToString());
                        }
                        odr.Close();
                    }
                    else if (qh == 1)
                    {
                        OleDbDataReader odr;
                        // Unlike getnewkcByst, neighbours here are not filtered on i01, so rows
                        // with i01 = -1 can be returned.
                        odr = GetOleDbReader(string.Format("select top 1 i02 as id, d04 as sl,d05 as dj,d06 as je,i09 as jclx from tb_05b where i99=0 and st>'{0}' and i02={1} order by st",SqlText(st),hpid));
                        if (odr.Read())
                        {
                            hpkc.Id = Convert.ToInt32(odr["id"].ToString());
                            hpkc.Quantity = Math.Round(Convert.ToDouble(odr["sl"].ToString()), SharedState.SalesAmountDigits);
                            hpkc.UnitPrice = Math.Round(Convert.ToDouble(odr["dj"].ToString()), SharedState.SalesAmountDigits);
                            hpkc.Amount = Math.Round(Convert.ToDouble(odr["je"].ToString()), SharedState.SalesAmountDigits);
                            hpkc.StockType = Convert.ToInt16(odr["jclx"].ToString());
                        }
                        odr.Close();
                    }
                    else if (qh == -1)
                    {
                        OleDbDataReader odr;
                        odr = GetOleDbReader(string.Format("select top 1 i02 as id, d04 as sl,d05 as dj,d06 as je,i09 as jclx from tb_05b where i99=0 and st<'{0}' and i02={1} order by st desc",SqlText(st),hpid));
                        if (odr.Read())
                        {
                            hpkc.Id = Convert.ToInt32(odr["id"].ToString());
                            hpkc.Quantity = Math.Round(Convert.ToDouble(odr["sl"].ToString()), SharedState.SalesAmountDigits);
                            hpkc.UnitPrice = Math.Round(Convert.ToDouble(odr["dj"].ToString()), SharedState.SalesAmountDigits);
                            hpkc.Amount = Math.Round(Convert.ToDouble(odr["je"].ToString()), SharedState.SalesAmountDigits);
                            hpkc.StockType = Convert.ToInt16(odr["jclx"].ToString());
                        }
                        odr.Close();
                    }
                }
                else
                {
                    if (qh == 0)
                    {
                        OleDbDataReader odr;
                        // The non-1 branch repeats the three lookups against the row's own columns
                        // d01 to d03.
                        odr = GetOleDbReader(string.Format("select i02 as id, d01 as sl,d02 as dj,d03 as je,i09 as jclx from tb_05b where i99=0 and st='{0}' and i02={1}", SqlText(st), hpid));
                        if (odr.Read())
                        {
                            hpkc.Id = Convert.ToInt32(odr["id"].ToString());
                            hpkc.Quantity = Math.Round(Convert.ToDouble(odr["sl"].ToString()), SharedState.SalesAmountDigits);
                            hpkc.UnitPrice = Math.Round(Convert.ToDouble(odr["dj"].ToString()), SharedState.SalesAmountDigits);
                            hpkc.Amount = Math.Round(Convert.ToDouble(odr["je"].ToString()), SharedState.SalesAmountDigits);
                            hpkc.StockType = Convert.ToInt16(odr["jclx"].ToString());
                        }
                        odr.Close();
                    }
                    else if (qh == 1)
                    {
                        OleDbDataReader odr;
                        odr = GetOleDbReader(string.Format("select top 1 i02 as id, d01 as sl,d02 as dj,d03 as je,i09 as jclx from tb_05b where i99=0 and st>'{0}' and i02={1} order by st", SqlText(st), hpid));
                        if (odr.Read())
                        {
                            hpkc.Id = Convert.ToInt32(odr["id"].ToString());
                            hpkc.Quantity = Math.Round(Convert.ToDouble(odr["sl"].ToString()), SharedState.SalesAmountDigits);
                            hpkc.UnitPrice = Math.Round(Convert.ToDouble(odr["dj"].ToString()), SharedState.SalesAmountDigits);
                            hpkc.Amount = Math.Round(Convert.ToDouble(odr["je"].ToString()), SharedState.SalesAmountDigits);
                            hpkc.StockType = Convert.ToInt16(odr["jclx"].ToString());
                        }
                        odr.Close();
                    }
                    else if (qh == -1)
                    {
                        OleDbDataReader odr;
                        odr = GetOleDbReader(string.Format("select top 1 i02 as id, d01 as sl,d02 as dj,d03 as je,i09 as jclx from tb_05b where i99=0 and st<'{0}' and i02={1} order by st desc", SqlText(st), hpid));
                        if (odr.Read())
                        {
                            hpkc.Id = Convert.ToInt32(odr["id"].ToString());
                            hpkc.Quantity = Math.Round(Convert.ToDouble(odr["sl"].ToString()), SharedState.SalesAmountDigits);
                            hpkc.UnitPrice = Math.Round(Convert.ToDouble(odr["dj"].ToString()), SharedState.SalesAmountDigits);
                            hpkc.Amount = Math.Round(Convert.ToDouble(odr["je"].ToString()), SharedState.SalesAmountDigits);
                            hpkc.StockType = Convert.ToInt16(odr["jclx"].ToString());
                        }
                        odr.Close();
                    }
                }
            }
            GC.Collect();
            return hpkc;
        }


        public static SharedState.hpkcAllInfo getAllkcByst(int hpid, string st, int qh)
        {
            // Like getkcByst, but loads all nine d columns plus the row's own id column. StockType
            // stays -8 when no row matches, qh is not 0, 1 or -1, or CnDbType is not 0.
            SharedState.hpkcAllInfo hpkc = new SharedState.hpkcAllInfo();
            hpkc.Field01 = 0;
            hpkc.Field02 = 0;
            hpkc.Field03 = 0;
            hpkc.Field04 = 0;
            hpkc.Field05 = 0;
            hpkc.Field06 = 0;
            hpkc.Field07 = 0;
            hpkc.Field08 = 0;
            hpkc.Field09 = 0;
            hpkc.StockType = -8;
            
            if (SharedState.CnDbType == 0)
            {
                if (qh == 0)
                {
                    OleDbDataReader odr;
                    odr = GetOleDbReader(string.Format("select id,d01,d02,d03,d04,d05,d06,d07,d08,d09,i09 from tb_05b where i99=0 and st='{0}' and i02={1}", SqlText(st), hpid));
                    if (odr.Read())
                    {
                        hpkc.Id = Convert.ToInt32(odr["id"].ToString());
                        // d01, d04 and d07 round to SalesPriceDigits and the other six to
                        // SalesAmountDigits.
                        hpkc.Field01 = Math.Round(Convert.ToDouble(odr["d01"].ToString()), SharedState.SalesPriceDigits);
                        hpkc.Field02 = Math.Round(Convert.ToDouble(odr["d02"].ToString()), SharedState.SalesAmountDigits);
                        hpkc.Field03 = Math.Round(Convert.ToDouble(odr["d03"].ToString()), SharedState.SalesAmountDigits);
                        hpkc.Field04 = Math.Round(Convert.ToDouble(odr["d04"].ToString()), SharedState.SalesPriceDigits);
                        hpkc.Field05 = Math.Round(Convert.ToDouble(odr["d05"].ToString()), SharedState.SalesAmountDigits);
                        hpkc.Field06 = Math.Round(Convert.ToDouble(odr["d06"].ToString()), SharedState.SalesAmountDigits);
                        hpkc.Field07 = Math.Round(Convert.ToDouble(odr["d07"].ToString()), SharedState.SalesPriceDigits);
                        hpkc.Field08 = Math.Round(Convert.ToDouble(odr["d08"].ToString()), SharedState.SalesAmountDigits);
                        hpkc.Field09 = Math.Round(Convert.ToDouble(odr["d09"].ToString()), SharedState.SalesAmountDigits);
                        hpkc.StockType = Convert.ToInt16(odr["i09"].ToString());
                    }
                    odr.Close();
                }
                else if (qh == 1)
                {
                    OleDbDataReader odr;
                    odr = GetOleDbReader(string.Format("select top 1 id,d01,d02,d03,d04,d05,d06,d07,d08,d09,i09 from tb_05b where i99=0 and st>'{0}' and i02={1} order by st", SqlText(st), hpid));
                    if (odr.Read())
                    {
                        hpkc.Id = Convert.ToInt32(odr["id"].ToString());
                        hpkc.Field01 = Math.Round(Convert.ToDouble(odr["d01"].ToString()), SharedState.SalesPriceDigits);
                        hpkc.Field02 = Math.Round(Convert.ToDouble(odr["d02"].ToString()), SharedState.SalesAmountDigits);
                        hpkc.Field03 = Math.Round(Convert.ToDouble(odr["d03"].ToString()), SharedState.SalesAmountDigits);
                        hpkc.Field04 = Math.Round(Convert.ToDouble(odr["d04"].ToString()), SharedState.SalesPriceDigits);
                        hpkc.Field05 = Math.Round(Convert.ToDouble(odr["d05"].ToString()), SharedState.SalesAmountDigits);
                        hpkc.Field06 = Math.Round(Convert.ToDouble(odr["d06"].ToString()), SharedState.SalesAmountDigits);
                        hpkc.Field07 = Math.Round(Convert.ToDouble(odr["d07"].ToString()), SharedState.SalesPriceDigits);
                        hpkc.Field08 = Math.Round(Convert.ToDouble(odr["d08"].ToString()), SharedState.SalesAmountDigits);
                        hpkc.Field09 = Math.Round(Convert.ToDouble(odr["d09"].ToString()), SharedState.SalesAmountDigits);
                        hpkc.StockType = Convert.ToInt16(odr["i09"].ToString());
                    }
                    odr.Close();
                }
                else if (qh == -1)
                {
                    OleDbDataReader odr;
                    odr = GetOleDbReader(string.Format("select top 1 id,d01,d02,d03,d04,d05,d06,d07,d08,d09,i09 from tb_05b where i99=0 and st<'{0}' and i02={1} order by st desc", SqlText(st), hpid));
                    if (odr.Read())
                    {
                        hpkc.Id = Convert.ToInt32(odr["id"].ToString());
                        hpkc.Field01 = Math.Round(Convert.ToDouble(odr["d01"].ToString()), SharedState.SalesPriceDigits);
                        hpkc.Field02 = Math.Round(Convert.ToDouble(odr["d02"].ToString()), SharedState.SalesAmountDigits);
                        hpkc.Field03 = Math.Round(Convert.ToDouble(odr["d03"].ToString()), SharedState.SalesAmountDigits);
                        hpkc.Field04 = Math.Round(Convert.ToDouble(odr["d04"].ToString()), SharedState.SalesPriceDigits);
                        hpkc.Field05 = Math.Round(Convert.ToDouble(odr["d05"].ToString()), SharedState.SalesAmountDigits);
                        hpkc.Field06 = Math.Round(Convert.ToDouble(odr["d06"].ToString()), SharedState.SalesAmountDigits);
                        hpkc.Field07 = Math.Round(Convert.ToDouble(odr["d07"].ToString()), SharedState.SalesPriceDigits);
                        hpkc.Field08 = Math.Round(Convert.ToDouble(odr["d08"].ToString()), SharedState.SalesAmountDigits);
                        hpkc.Field09 = Math.Round(Convert.ToDouble(odr["d09"].ToString()), SharedState.SalesAmountDigits);
                        hpkc.StockType = Convert.ToInt16(odr["i09"].ToString());
                    }
                    odr.Close();
                }
            }
            GC.Collect();

            return hpkc;
        }


        /// <summary>
        /// 计算现有库存
        /// </summary>
        /// <param name="hpId">hpId</param>
        /// <param name="dtRq">日期</param>
        /// <param name="all">是否全部</param>
        /// <returns></returns>
        public static SharedState.ProductStock GetKcBySum(int hpId, DateTime dtRq, bool all)
        {
            // Sums d01 and d03 over the item's rows with i99 = 0, or, unless all is set, only rows
            // whose first nine st characters, 'B' plus the yyyyMMdd date, do not come after dtRq;
            // the text comparison orders by date because the date part is fixed-width.
            SharedState.ProductStock hpkc = new SharedState.ProductStock();
            double sl = 0; double dj = 0; double je = 0;
            if (SharedState.CnDbType == 0)
            {
                OleDbDataReader odr;
                if(!all)                
                    odr = GetOleDbReader(string.Format("select sum(d01) as sl,sum(d03) as je from tb_05b where i99=0 and i02={0} and left(st,9)<='{1}'",hpId,"B"+dtRq.ToString("yyyyMMdd")));
                else
                    odr = GetOleDbReader(string.Format("select sum(d01) as sl,sum(d03) as je from tb_05b where i99=0 and i02={0}",hpId));
                if (odr.Read())
                {
                    //数量
                    if (!string.IsNullOrEmpty(odr["sl"].ToString()))
                    {
                        // SUM over no rows yields null, whose text is empty, so the value stays 0.
                        sl = Convert.ToDouble(odr["sl"].ToString());
                    }
                    //金额
                    if (!string.IsNullOrEmpty(odr["je"].ToString()))
                    {
                        je = Convert.ToDouble(odr["je"].ToString());                        
                    }
                    // A price is derived only when both sums are nonzero: 4 units worth 10 give
                    // price 2.5. If either is 0 the price is 0 and the sums are returned
                    // unrounded.
                    if (sl == 0 || je == 0)
                        dj = 0;
                    else
                    {
                        sl = Math.Round(sl, SharedState.SalesPriceDigits);
                        dj = Math.Round(je / sl, SharedState.SalesAmountDigits);
                        je = Math.Round(je, SharedState.SalesAmountDigits);
                    }
                }                            
                odr.Close();
            }
            hpkc.Id = hpId;
            hpkc.Quantity = sl;
            hpkc.UnitPrice = dj;
            hpkc.Amount = je;
            // StockType is set to 88 on every result of this method, whether rows were found or
            // not.
            hpkc.StockType = 88;
            GC.Collect();
            return hpkc;
        }

        /// <summary>
        /// 计算加上新库存能得到的结果
        /// </summary>
        /// <param name="hpId">hpid</param>
        /// <param name="dtRq">日期</param>
        /// <param name="newSl">新增的数量,一般是正数，操作盘点或退货单可以传入负数</param>
        /// <param name="newJe">新增的金额，一般是正数，操作盘点或退货单可以传入负数</param>
        /// <param name="jcLx">操作方向，买入卖出（1-买入）</param>
        /// <returns></returns>
        public static SharedState.ProductStock GetNewKcBySum(int hpId, DateTime dtRq, double newSl, double newJe,int jcLx)
        {
            // Sums the item's rows up to dtRq as GetKcBySum does and adds newSl and newJe. Unlike
            // getnewkcByst, a non-1 direction also averages: 10 units worth 50 with newSl -4 and
            // newJe -20 give quantity 6, amount 30 and price 30/6 = 5.
            SharedState.ProductStock hpkc = new SharedState.ProductStock();
            hpkc.Id = hpId;
            hpkc.Quantity = 0;
            hpkc.UnitPrice = 0;
            hpkc.Amount = 0;
            hpkc.StockType = 88;
            double sl = 0, dj = 0, je = 0;
            if (SharedState.CnDbType == 0)
            {
                OleDbDataReader odr;
                odr = GetOleDbReader(string.Format("select sum(d01) as sl,sum(d03) as je from tb_05b where i99=0 and i02={0} and left(st,9)<='{1}'", hpId, "B" + dtRq.ToString("yyyyMMdd")));
                if (odr.Read())
                {
                    //数量
                    if (!string.IsNullOrEmpty(odr["sl"].ToString()))
                    {
                        sl = Convert.ToDouble(odr["sl"].ToString());
                    }
                    //金额
                    if (!string.IsNullOrEmpty(odr["je"].ToString()))
                    {
                        je = Convert.ToDouble(odr["je"].ToString());
                    }
                    // Only sl and je feed the results below; sl is rounded first, so the new
                    // quantity is added to the rounded starting quantity.
                    if (sl != 0 && je != 0)
                    {
                        sl = Math.Round(sl, SharedState.SalesPriceDigits);
                        dj = Math.Round(je / sl, SharedState.SalesAmountDigits);
                        je = Math.Round(je, SharedState.SalesAmountDigits);
                    }
                }
                odr.Close();
                // Direction 1 divides the new amount by the new quantity; a new total of 0 leaves
                // all three fields at 0.
                if (jcLx == 1)
                {
                    //必须要sl+newSl!=0 因为不存在为0的库存
                    if ((sl + newSl) != 0)
                    {
                        hpkc.Amount = Math.Round((je + newJe), SharedState.SalesAmountDigits);
                        hpkc.Quantity = Math.Round((sl + newSl), SharedState.SalesPriceDigits);
                        hpkc.UnitPrice = Math.Round(hpkc.Amount / hpkc.Quantity, SharedState.SalesAmountDigits);
                    }
                }
                else
                {
                    //必须要sl+newSl!=0 因为不存在为0的库存
                    if ((sl + newSl) != 0 && (sl + newSl) != 1)
                    {
                        hpkc.Amount = Math.Round((je + newJe), SharedState.SalesAmountDigits);
                        hpkc.Quantity = Math.Round((sl + newSl), SharedState.SalesPriceDigits);
                        hpkc.UnitPrice = Math.Round(hpkc.Amount / hpkc.Quantity, SharedState.SalesAmountDigits);
                    }
                    // A total of exactly 1 makes the price equal to the amount; a total of 0
                    // passes neither test and leaves all three at 0.
                    if ((sl + newSl) == 1)
                    {
                        hpkc.Amount = Math.Round((je + newJe), SharedState.SalesAmountDigits);
                        hpkc.Quantity = Math.Round((sl + newSl), SharedState.SalesPriceDigits);
                        hpkc.UnitPrice = hpkc.Amount;
                    }
                }
            }
            GC.Collect();
            return hpkc;
        }

        /// <summary>
        /// Recomputes each listed item's running balance row by row in st order, writes every row
        /// back to tb_05b and stores the final balance on the item's tb_01 row. With all false each
        /// entry is "hpid|st" and the walk starts at the row just before that st; with all true
        /// each entry is a bare item id and the walk starts at the item's first row. Each update is
        /// its own transaction, so an exception midway leaves earlier rows written. Returns 1
        /// whenever it completes.
        /// </summary>
        public static int RecalcStockBalances(ArrayList hpidlst, bool all, int jxlx)
        {
            char[] spr = { '|' };
            string st_last = string.Empty, st = string.Empty, currentst = string.Empty;
            double kcsl_last = 0, kcdj_last = 0, kcje_last = 0, kcsl = 0, kcdj = 0, kcje = 0, sl=0, je=0;
            int hpid = -1;            
            SharedState.ProductStock hpkc;
            ArrayList sqlLst = new ArrayList();
            // The progress range has one step per list entry.
            SharedState.DbProgress.min = 0;
            SharedState.DbProgress.max = hpidlst.Count;

            for (int i = 0; i < hpidlst.Count; i++)
            {                
                if (!all)
                {             
                    // An entry without '|' has no t[1] and throws IndexOutOfRangeException.
                    string[] t=hpidlst[i].ToString().Split(spr);
                    hpid = Convert.ToInt32(t[0].ToString());
                    currentst = t[1].ToString();
                    // If the item has no row before currentst, st_last is empty and st >= ''
                    // selects every row, so the walk starts at the item's first row.
                    st_last = GetOneStr(string.Format("select top 1 st from tb_05b where st<'{0}' and i02={1} and i99=0 order by st desc",SqlText(currentst),hpid));
                    if (st_last != null)
                    {
                        ArrayList sTArray = new ArrayList();                        
                        sTArray = GetStrLst(string.Format("select st from tb_05b where i99=0 and i02={0} and st>='{1}' order by st",hpid, SqlText(st_last)));
                        // At least two rows are needed: the first is only an anchor whose stored
                        // balance seeds the walk. With a single row nothing is written, tb_01
                        // included.
                        if (sTArray.Count > 1)
                        {
                            // lx 1 reads the anchor's stored balance d04 to d06; the loop then
                            // reads each later row's own d01 to d03 with lx 0.
                            hpkc = getkcByst(hpid, sTArray[0].ToString(), 1,0);
                            kcsl_last = hpkc.Quantity; kcdj_last = hpkc.UnitPrice; kcje_last = hpkc.Amount;                            
                            for(int j=1;j<sTArray.Count;j++)
                            {
                                hpkc = getkcByst(hpid, sTArray[j].ToString(), 0,0);
                                // StockType 1 rows add to the carried totals: 10 units worth 50
                                // plus a row of 5 units worth 30 give 15, 80 and price 5.33 with
                                // two amount digits.
                                if (hpkc.StockType == 1)
                                {
                                    if ((kcsl_last + hpkc.Quantity) != 0)
                                    {
                                        kcsl = Math.Round(kcsl_last + hpkc.Quantity, SharedState.SalesPriceDigits);
                                        kcje = Math.Round(kcje_last + hpkc.Amount, SharedState.SalesAmountDigits);
                                        kcdj = Math.Round(kcje/kcsl, SharedState.SalesAmountDigits);
                                    }
                                    else
                                    {
                                        // A running quantity of exactly 0 also resets price and
                                        // amount to 0.
                                        kcsl = 0;
                                        kcdj = 0;
                                        kcje = 0;
                                    }
                                    sqlLst.Clear();
                                    // The update matches on st alone, not on the item id.
                                    sqlLst.Add(string.Format("update tb_05b set d04={0},d05={1},d06={2} where st='{3}'", kcsl, kcdj, kcje, SqlText(sTArray[j].ToString())));
                                    ExeSqlNonQuery(sqlLst);
                                }
                                else
                                {
                                    SharedState.hpkcAllInfo ihpkc = new SharedState.hpkcAllInfo();
                                    // Other rows read the previous row's balance back from the
                                    // database instead of from kcsl_last; this gives the updated
                                    // values because the previous row's update was committed just
                                    // before.
                                    ihpkc = getAllkcByst(hpid, sTArray[j].ToString(), -1);
                                    // Nothing remaining: d02 gets the previous price and d03 the
                                    // negated previous amount, clearing the balance while kcdj
                                    // keeps the old price. 4 units at 2.5 worth 10 and a row of -4
                                    // give d02 2.5, d03 -10, balance 0 and 0, price 2.5.
                                    if ((ihpkc.Field04 + hpkc.Quantity) == 0)
                                    {
                                        sl = Math.Round(ihpkc.Field05, SharedState.SalesAmountDigits);
                                        je = Math.Round(-ihpkc.Field06, SharedState.SalesAmountDigits);
                                        kcsl = 0;
                                        kcje = 0;
                                        kcdj = Math.Round(ihpkc.Field05, SharedState.SalesAmountDigits);
                                    }
                                   else if ((ihpkc.Field04 + hpkc.Quantity) == 1)
                                    {
                                        // Exactly 1 remaining: the row is valued at the previous
                                        // price and the new price equals the remaining amount. 3
                                        // units at 5 worth 15 and a row of -2 give d03 -10,
                                        // quantity 1, amount 5, price 5.
                                        sl = Math.Round(ihpkc.Field05, SharedState.SalesAmountDigits);
                                        // Math.Abs makes the sign of d03 follow the row's quantity
                                        // alone, even if the stored price is negative.
                                        je = Math.Round(hpkc.Quantity * Math.Abs(sl), SharedState.SalesAmountDigits);
                                        kcsl = Math.Round(ihpkc.Field04 + hpkc.Quantity, SharedState.SalesPriceDigits);
                                        kcje = Math.Round(ihpkc.Field06 + je, SharedState.SalesAmountDigits);
                                        kcdj = kcje;
                                    }
                                    else
                                    {
                                        // Otherwise the row is valued at the previous price and
                                        // the price is derived again: 10 units at 5 worth 50 and a
                                        // row of -4 give d03 -20, quantity 6, amount 30, price 5.
                                        sl = Math.Round(ihpkc.Field05, SharedState.SalesAmountDigits);
                                        je = Math.Round(hpkc.Quantity * Math.Abs(sl), SharedState.SalesAmountDigits);
                                        kcsl = Math.Round(ihpkc.Field04 + hpkc.Quantity, SharedState.SalesPriceDigits);
                                        kcje = Math.Round(ihpkc.Field06 + je, SharedState.SalesAmountDigits);
                                        kcdj = Math.Round(kcje / kcsl, SharedState.SalesAmountDigits);
                                    }
                                    sqlLst.Clear();
                                    // Writes the row's valuation d02 and d03 together with its new
                                    // balance d04 to d06 in one statement.
                                    sqlLst.Add(string.Format("update tb_05b set d02={0},d03={1},d04={2},d05={3},d06={4} where st='{5}'", sl, je, kcsl, kcdj, kcje, SqlText(sTArray[j].ToString())));
                                    ExeSqlNonQuery(sqlLst);
                                }
                                // The new balance becomes the carried one for the next StockType 1
                                // row, and its last value goes to tb_01.
                                kcsl_last = kcsl;
                                kcdj_last = kcdj;
                                kcje_last = kcje;
                            }
                            sqlLst.Clear();
                            // Stores the last row's balance on the tb_01 row whose id equals hpid.
                            sqlLst.Add(string.Format("update tb_01 set d04={0},d05={1},d06={2} where id={3}", kcsl_last, kcdj_last, kcje_last,hpid));
                            ExeSqlNonQuery(sqlLst);
                        }
                    }                    
                }
                else
                {
                    // In full mode the entry itself is the item id, converted with
                    // Convert.ToInt32.
                    hpid = Convert.ToInt32(hpidlst[i]);
                    ArrayList sTArray = new ArrayList();
                    sTArray = GetStrLst(string.Format("select st from tb_05b where i99=0 and i02={0} order by st", hpid));
                    if (sTArray.Count > 1)
                    {
                        hpkc = getkcByst(hpid, sTArray[0].ToString(), 1,0);
                        kcsl_last = hpkc.Quantity; kcdj_last = hpkc.UnitPrice; kcje_last = hpkc.Amount;

                        // The same walk as in partial mode, anchored at the item's very first row
                        // instead of the row before a given st.
                        for(int i1=1;i1<sTArray.Count;i1++)
                        {
                            hpkc = getkcByst(hpid, sTArray[i1].ToString(), 0,0);
                            
                            if (hpkc.StockType == 1)
                            {
                                if ((kcsl_last + hpkc.Quantity) != 0)
                                {
                                    kcsl = Math.Round(kcsl_last + hpkc.Quantity, SharedState.SalesPriceDigits);
                                    kcje = Math.Round(kcje_last + hpkc.Amount, SharedState.SalesAmountDigits);
                                    kcdj = Math.Round(kcje / kcsl, SharedState.SalesAmountDigits);
                                    
                                }
                                else
                                {
                                    kcsl = 0;
                                    kcdj = 0;
                                    kcje = 0;                                    
                                }
                                sqlLst.Clear();
                                sqlLst.Add(string.Format("update tb_05b set d04={0},d05={1},d06={2} where st='{3}'", kcsl, kcdj, kcje, SqlText(sTArray[i1].ToString())));
                                ExeSqlNonQuery(sqlLst);
                            }
                            else
                            {
                                SharedState.hpkcAllInfo ihpkc;
                                ihpkc = new SharedState.hpkcAllInfo();
                                ihpkc = getAllkcByst(hpid,sTArray[i1].ToString(),-1);
                                if ((ihpkc.Field04 + hpkc.Quantity) == 0)
                                {
                                    sl = Math.Round(ihpkc.Field05, SharedState.SalesAmountDigits);
                                    je = Math.Round(-ihpkc.Field06, SharedState.SalesAmountDigits);
                                    kcsl = 0;
                                    kcje = 0;
                                    kcdj = Math.Round(ihpkc.Field05, SharedState.SalesAmountDigits);
                                }
                                else if ((ihpkc.Field04 + hpkc.Quantity) == 1)
                                {
                                    sl = Math.Round(ihpkc.Field05, SharedState.SalesAmountDigits);
                                    je = Math.Round(hpkc.Quantity * Math.Abs(sl), SharedState.SalesAmountDigits);
                                    kcsl = Math.Round(ihpkc.Field04 + hpkc.Quantity, SharedState.SalesPriceDigits);
                                    kcje = Math.Round(ihpkc.Field06 + je, SharedState.SalesAmountDigits);
                                    kcdj = kcje;
                                }
                                else
                                {
                                    sl = Math.Round(ihpkc.Field05, SharedState.SalesAmountDigits);
                                    je = Math.Round(hpkc.Quantity * Math.Abs(sl), SharedState.SalesAmountDigits);
                                    kcsl = Math.Round(ihpkc.Field04 + hpkc.Quantity, SharedState.SalesPriceDigits);
                                    kcje = Math.Round(ihpkc.Field06 + je, SharedState.SalesAmountDigits);
                                    kcdj = Math.Round(kcje / kcsl, SharedState.SalesAmountDigits);
                                }
                                sqlLst.Clear();
                                sqlLst.Add(string.Format("update tb_05b set d02={0},d03={1},d04={2},d05={3},d06={4} where st='{5}'",sl,je, kcsl, kcdj, kcje, SqlText(sTArray[i1].ToString())));
                                ExeSqlNonQuery(sqlLst);
                            }
                            kcsl_last = kcsl; kcdj_last = kcdj; kcje_last = kcje;
                        }
                        // As in partial mode, tb_01 is written only when the item had at least two
                        // rows.
                        sqlLst.Clear();
                        sqlLst.Add(string.Format("update tb_01 set d04={0},d05={1},d06={2} where id={3}", kcsl_last, kcdj_last, kcje_last, hpid));
                        ExeSqlNonQuery(sqlLst);
                    }
                }
                // cur is not reset here; the cap keeps a value left over from earlier progress
                // from passing max.
                if (SharedState.DbProgress.cur != SharedState.DbProgress.max)
                    SharedState.DbProgress.cur++;
            }            
            return 1;
        }

        /// <summary>
        /// 获取库存数量、单价，金额
        /// </summary>
        /// <param name="hpId"></param>
        /// <param name="sT"></param>
        /// <returns></returns>
        public static double[] GetKcInfo(int hpId, string sT, int ix)
        {
            // Returns {quantity, price, amount} from d04 to d06: ix -1 of the item's latest row
            // before sT, ix 0 of the row with exactly sT. Another ix, no match, a stored quantity
            // of 0 or CnDbType other than 0 give all zeros, even when the stored amount is
            // nonzero.
            double[] hpkc = new double[3];
            double sl = 0;
            double dj = 0;
            double je = 0;
            hpkc[0] = 0;
            hpkc[1] = 0;
            hpkc[2] = 0;
            if (SharedState.CnDbType == 0)
            {
                OleDbDataReader odr;
                if (ix == -1)
                {
                    odr = GetOleDbReader(string.Format("select top 1 d04,d05,d06 from tb_05b where i02={0} and st<'{1}' and i99=0 order by st desc",hpId,SqlText(sT)));
                    if (odr.Read())
                    {
                        sl = Convert.ToDouble(odr[0].ToString());
                        dj = Convert.ToDouble(odr[1].ToString());
                        je = Convert.ToDouble(odr[2].ToString());
                    }
                    odr.Close();
                }
                else if (ix == 0)
                {
                    odr = GetOleDbReader(string.Format("select top 1 d04,d05,d06 from tb_05b where i02={0} and st='{1}' and i99=0",hpId,SqlText(sT)));
                    if (odr.Read())
                    {
                        sl = Convert.ToDouble(odr[0].ToString());
                        dj = Convert.ToDouble(odr[1].ToString());
                        je = Convert.ToDouble(odr[2].ToString());
                    }
                    odr.Close();
                }
                if (sl != 0)
                {
                    hpkc[0] = Math.Round(sl, SharedState.SalesPriceDigits);
                    hpkc[1] = Math.Round(dj, SharedState.SalesAmountDigits);
                    hpkc[2] = Math.Round(je, SharedState.SalesAmountDigits);
                }
            }
            GC.Collect();
            return hpkc;
        }

        /// <summary>
        /// 获取当日最新的订单号
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static int GetDanLstNewOrderID(DateTime dt)
        {
            int orderid = 0;
            string ltes = null;
            ltes = GetOneStr(string.Format("select max(ST) from tb_05 where dt01 = #{0}#", dt.ToString("yyyy-MM-dd")));
            if (ltes != String.Empty)
            {
                // ST is "B", eight date digits, four order digits and one type digit, so the four
                // characters ending one before the last are the order number: a largest ST ending
                // in 00071 gives 7 + 1 = 8. No ST for the day gives 0, and an ST shorter than five
                // characters makes Substring throw.
                orderid = Convert.ToInt32(ltes.Substring(ltes.Length - 5, 4)) + 1;
            }
            else
            {
                orderid = 0;
            }

            GC.Collect();
            return orderid;
        }

        /// <summary>
        /// 获取单据分录最新的数据库存储st排序索引
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="jclx"></param>
        /// <returns></returns>
        public static string GetNewDanLstSortStr(DateTime dt, int jclx)
        {
            int orderid = GetDanLstNewOrderID(dt);
            // jclx must be a single digit: GetDanLstNewOrderID reads the order number at a fixed
            // offset from the end, which a longer suffix would shift.
            String st_ = "B" + dt.ToString("yyyyMMdd") + orderid.ToString("0000") + jclx.ToString();
            return st_;
        }
        public static string GetNewDanDetailSortStr(DateTime dt, int jclx,int rowindex)
        {
            // Detail keys place a four-digit row index before the type digit: order 8, row 3 and
            // jclx 1 give "B", the date, 0008, 0003, then 1.
            int orderid = GetDanLstNewOrderID(dt);
            String st_ = "B" + dt.ToString("yyyyMMdd") + orderid.ToString("0000") + rowindex.ToString("0000")+jclx.ToString();
            return st_;
        }
        public static string GetNewDanDetailSortStr(string DanLstSortStr, int rowindex)
        {
            // Derives a detail key from an existing list key by inserting the row index before its
            // last character, so it reuses that key's order number without a query: a key ending
            // 00081 with row 3 ends in 000800031.
            string st_ = DanLstSortStr.Substring(0, DanLstSortStr.Length - 1) + rowindex.ToString("0000") + DanLstSortStr.Substring(DanLstSortStr.Length - 1);
            return st_;
        }

        /// <summary>
        /// 获取新产出单(盘点)ID
        /// </summary>
        /// <param name="Dt"></param>
        /// <param name="Qz"></param>
        /// <param name="MorD"></param>
        /// <returns></returns>
        public static string GetNewDanID_sjwx(DateTime Dt, string Qz, int MorD)
        {
            String curDh;
            string djh = Dt.ToString("yyMM");
            int iNum = 0;


            DateTime dtFrom = new DateTime(Dt.Year, Dt.Month, 1);
            // The range spans the whole month of Dt; adding a month and subtracting a day gives
            // the last day for any month length, December included.
            DateTime dtTo = new DateTime(Dt.Year, Dt.Month, 1).AddMonths(1).AddDays(-1);
            // Takes the largest last-four-characters value of s01 among this month's tb_100 rows
            // whose s01 contains yyMM; as text, this maximum matches the numeric one only while
            // every suffix has four digits.
            string s01 = GetOneStr(string.Format("select max(right(s01,4)) from tb_100 where (dt01 between #{0}# and #{1}#) and s01 like '%{2}%'", dtFrom.ToString("yyyy-MM-dd"), dtTo.ToString("yyyy-MM-dd"), djh));
            // No rows, or a maximum that is not four characters long, restarts the counter, so the
            // month's first number is 0001.
            if (s01 == string.Empty || s01.Length != 4)
            {
                s01 = "0";
            }

            iNum = Convert.ToInt32(s01) + 1;
            // The counter runs per month although the id carries the day: with a monthly maximum
            // of 0012 the new id is Qz, yyMMdd, then 0013. A non-numeric suffix makes
            // Convert.ToInt32 throw.
            curDh = Qz + Dt.ToString("yyMMdd") + iNum.ToString("0000");
            return curDh;
        }

        public static string GetNewDanID(DateTime Dt, string Qz, int Jclx, int MorD)
        {
            String curDh;
            String dStr = Dt.ToString("yyMM");
            int iNum = 0;
            //查找当月（的月尾）的最大流水号标记

            DateTime dtFrom = new DateTime(Dt.Year, Dt.Month, 1);
            DateTime dtTo = new DateTime(Dt.Year, Dt.Month, 1).AddMonths(1).AddDays(-1);
            // Same monthly counter over tb_05, further limited to rows whose st ends in the Jclx
            // digit, so each Jclx value is numbered independently.
            string s01 = GetOneStr(string.Format("select max(right(s01,4)) from tb_05 where right(st,1)='{0}' and (dt01 between #{1}# and #{2}#) and s01 like '%{3}%'", Jclx, dtFrom.ToString("yyyy-MM-dd"), dtTo.ToString("yyyy-MM-dd"), dStr));
            if (s01 == string.Empty || s01.Length != 4)
            {
                s01 = "0";
            }

            iNum = Convert.ToInt32(s01) + 1;
            curDh = Qz + Dt.ToString("yyMMdd") + iNum.ToString("0000");
            return curDh;
        }

        /// <summary>
        /// 获取新的盘点订单号
        /// </summary>
        /// <param name="Dt"></param>
        /// <param name="Qz"></param>
        /// <param name="MorD"></param>
        /// <returns></returns>
        public static string GetNewSctzDanID(DateTime Dt, string Qz, int MorD)
        {
            String curDh;
            string djh = Dt.ToString("yyMM");
            int iNum = 0;


            DateTime dtFrom = new DateTime(Dt.Year, Dt.Month, 1);
            DateTime dtTo = new DateTime(Dt.Year, Dt.Month, 1).AddMonths(1).AddDays(-1);
            // Same monthly counter, kept in tb_55.
            string s01=GetOneStr(string.Format("select max(right(s01,4)) from tb_55 where (dt01 between #{0}# and #{1}#) and s01 like '%{2}%'",dtFrom.ToString("yyyy-MM-dd"),dtTo.ToString("yyyy-MM-dd"),djh));
            if (s01 == string.Empty || s01.Length!=4)
            {
                s01 = "0";
            }

            iNum = Convert.ToInt32(s01)+1;
            curDh = Qz + Dt.ToString("yyMMdd") + iNum.ToString("0000");
            return curDh;
        }

        /// <summary>
        /// 判断st是否是当前hpid的最后一行
        /// </summary>
        /// <param name="st"></param>
        /// <returns></returns>
        public static bool isLastRow(string stRow)
        {
            // stRow is a row string as built by GetStRow, field 0 being st and field 7 the item
            // id, so it needs at least eight '|' fields. Returns false when another row of the
            // item has an st, minus its last character, greater than the given st; with CnDbType
            // other than 0 it returns true.
            char[] spr = { '|' };
            bool isLast = true;
            string[] t = stRow.Split(spr);
            if (SharedState.CnDbType == 0)
            {
                OleDbDataReader odr=GetOleDbReader(string.Format("select top 1 st from tb_05b where i02={0} and left(st,len(st)-1) >'{1}' and i99=0 order by st",Convert.ToInt32(t[7].ToString()),SqlText(t[0].ToString())));
                if (odr.Read())
                    isLast = false;
                odr.Close();
            }
            GC.Collect();
            return isLast;
        }
        /// <summary>
        /// 判断st是不是当前hpid的第一行
        /// </summary>
        /// <param name="st"></param>
        /// <returns></returns>
        public static bool isFirstRow(string stRow)
        {
            // Mirror of isLastRow: false when some row of the item has an st, minus its last
            // character, below the given st with its own last character removed; true otherwise
            // and whenever CnDbType is not 0.
            char[] spr = { '|' };
            bool isFirst = true;
            string[] t = stRow.Split(spr);
            if (SharedState.CnDbType == 0)
            {
                OleDbDataReader odr = GetOleDbReader(string.Format("select top 1 st from tb_05b where i02={0} and left(st,len(st)-1) <'{1}' and i99=0 order by st", Convert.ToInt32(t[7].ToString()), SqlText(t[0].Substring(0, t[0].Length - 1)))); 
                if (odr.Read())
                    isFirst = false;
                odr.Close();
            }
            GC.Collect();
            return isFirst;
        }

        
        /// <summary>
        /// 已经排序的数组处理
        /// </summary>
        /// <param name="sTrows"></param>
        /// <param name="Ix">storow标记</param>
        public static void RefreshKc(ArrayList sTrows,int Ix)
        {
            // For each listed row string that is not its item's last, seeds the running balance
            // from that row's own fields as given in the list, walks every later row of the item
            // rewriting d04 to d06, and then updates tb_01. An item listed more than once is
            // walked once per entry.
            int curHpId;
            double pfkcsl = 0, pfkcdj = 0, pckcje = 0;
            double sl=0,dj=0,je=0, pckcsl, pckcdj; 
            ArrayList sqlList = new ArrayList();
            char[] split1 = { '|' };
            string stFirst = string.Empty, stLast = string.Empty;
            for (int i = 0; i < sTrows.Count; i++)
            {
                string currentStRow = sTrows[i].ToString();
                if (!isLastRow(currentStRow))
                {
                    string[] t = sTrows[i].ToString().Split(split1);
                    stFirst = t[0].ToString();
                    sl = Convert.ToDouble(t[1].ToString());
                    dj = Convert.ToDouble(t[2].ToString());
                    je = Convert.ToDouble(t[3].ToString());
                    pfkcsl = Convert.ToDouble(t[4].ToString());
                    pfkcdj = Convert.ToDouble(t[5].ToString());
                    // Quantity from field 4 and amount from field 6 seed the walk; the price from
                    // field 5 is replaced by the first recomputed row.
                    pckcje=Convert.ToDouble(t[6].ToString());
                    curHpId = Convert.ToInt32(t[7].ToString());
                    // Fetches the next row of the same item; GetStRow returns an empty string
                    // after the last, which ends the loop.
                    currentStRow = GetStRow(curHpId, stFirst, 1);
                    while (currentStRow!=string.Empty)
                    {
                        string[] gt = currentStRow.Split(split1);
                        stFirst = gt[0].ToString();
                        curHpId = Convert.ToInt32(gt[7].ToString());
                        int jclx = Convert.ToInt16(stFirst.Substring(stFirst.Length-1));

                            sl = Convert.ToDouble(gt[1]);
                            dj = Convert.ToDouble(gt[2]);
                            je = Convert.ToDouble(gt[3]);
                            // Each step adds the row's d01 and d03 to the carried balance: 10
                            // units worth 50 and a row of -4 worth -20 give 6, 30 and price 5.
                            // Quantity rounds to SalesAmountDigits here.
                            pckcsl = Math.Round(sl + pfkcsl, SharedState.SalesAmountDigits);

                            pckcje = Math.Round(je + pckcje, SharedState.SalesAmountDigits);
                            // When the quantity reaches 0, the amount is set to 0 and the price
                            // taken from the row's own d02 rather than divided out.
                            if (pckcsl != 0)
                            {
                                pckcdj = Math.Round(pckcje / pckcsl, SharedState.SalesAmountDigits);
                            }
                            else
                            {
                                pckcje = 0;
                                pckcdj = dj;
                            }
                            sqlList.Clear();
                            sqlList.Add(string.Format("update tb_05b set d04={0},d05={1},d06={2} where st='{3}'", pckcsl,pckcdj,pckcje, SqlText(stFirst)));
                            ExeSqlNonQuery(sqlList);
                            pfkcsl = pckcsl;
                            pfkcdj = pckcdj;
                        currentStRow = GetStRow(curHpId, stFirst, 1);
                    }
                    // sqlList still holds the last tb_05b update, so that statement runs again in
                    // the same transaction as the tb_01 update.
                    sqlList.Add(string.Format("update tb_01 set d04={0},d05={1},d06={2} where id={3}", pfkcsl, pfkcdj, pckcje, curHpId));
                    ExeSqlNonQuery(sqlList);
                }
            }
            GC.Collect();
        }

        /// <summary>
        /// 已经排序的数组处理库存
        /// </summary>
        /// <param name="sTrows"></param>
        public static void RefreshKc(ArrayList sTrows)
        {
            // For each listed row, recomputes the balances of the item's following rows without
            // touching tb_01. With a predecessor, the walk seeds from the predecessor's stored
            // balance and moves forward from it; if the row is first but not last, the next row's
            // stored balance is re-read, rounded and written back, and the walk continues after
            // it. A row that is both first and last is skipped.
            int curHpId;
            double[] hpkc = new double[3];
            double pfkcsl = 0, pfkcdj = 0, pckcje = 0, pckcsl, pckcdj;
            ArrayList sqlList = new ArrayList();
            char[] split1 = { '|' };
            string stFirst = string.Empty, stLast = string.Empty;
            for (int i = 0; i < sTrows.Count; i++)
            {
                string currentStRow = sTrows[i].ToString();
                string[] t = currentStRow.Split(split1);
                stFirst = t[0].ToString();
                curHpId = Convert.ToInt32(t[7].ToString());
                if (!isFirstRow(currentStRow))
                {                    
                    currentStRow = GetStRow(curHpId,stFirst,-1);
                    t = currentStRow.Split(split1);
                    stFirst = t[0].ToString();
                    Convert.ToDouble(t[1].ToString());
                    Convert.ToDouble(t[2].ToString());
                    Convert.ToDouble(t[3].ToString());
                    // The predecessor's stored quantity (field 4) and amount (field 6) seed the
                    // carried balance.
                    pfkcsl = Convert.ToDouble(t[4].ToString());
                    Convert.ToDouble(t[5].ToString());
                    pckcje = Convert.ToDouble(t[6].ToString());                    
                    curHpId = Convert.ToInt32(t[7].ToString());
                }
                else if (!isLastRow(currentStRow))
                {                    
                    currentStRow = GetStRow(curHpId, stFirst, 1);
                    t = currentStRow.Split(split1);
                    stFirst = t[0].ToString();
                    Convert.ToDouble(t[1].ToString());
                    Convert.ToDouble(t[2].ToString());
                    Convert.ToDouble(t[3].ToString());
                    pfkcsl = Convert.ToDouble(t[4].ToString());
                    Convert.ToDouble(t[5].ToString());
                    pckcje = Convert.ToDouble(t[6].ToString());
                    curHpId = Convert.ToInt32(t[7].ToString());
                    // GetKcInfo with ix 0 returns all zeros when that row's stored quantity is 0,
                    // so such a row is written back as 0, 0, 0.
                    hpkc = GetKcInfo(curHpId, stFirst, 0);
                    sqlList.Clear();
                    sqlList.Add(string.Format("update tb_05b set d04={0},d05={1},d06={2} where st='{3}'",hpkc[0],hpkc[1],hpkc[2],SqlText(stFirst)));
                    pfkcsl = hpkc[0];
                    pfkcdj = hpkc[1];
                    pckcje = hpkc[2];
                    ExeSqlNonQuery(sqlList);
                }
                else
                {
                    currentStRow = string.Empty;
                }
                // Walks forward from the seed row until GetStRow finds no later row of the item;
                // an empty currentStRow skips the walk.
                if (currentStRow != string.Empty && !isLastRow(currentStRow))
                { 
                    currentStRow = GetStRow(curHpId, stFirst, 1);
                    while (currentStRow != string.Empty)
                    {
                        string[] gt = currentStRow.Split(split1);
                        stFirst = gt[0].ToString();
                        curHpId = Convert.ToInt32(gt[7].ToString());
                        int jclx = Convert.ToInt16(stFirst.Substring(stFirst.Length - 1));

                        double sl = Convert.ToDouble(gt[1]);
                        double dj = Convert.ToDouble(gt[2]);
                        double je = Convert.ToDouble(gt[3]);
                        pckcsl = Math.Round(sl + pfkcsl, SharedState.SalesAmountDigits);
                        pckcje = Math.Round(je + pckcje, SharedState.SalesAmountDigits);
                        // As in the other overload, a zero quantity sets the amount to 0 and takes
                        // the price from the row's d02.
                        if (pckcsl != 0)
                        {
                            pckcdj = Math.Round(pckcje / pckcsl, SharedState.SalesAmountDigits);
                        }
                        else
                        {
                            pckcje = 0;
                            pckcdj = dj;
                        }
                        sqlList.Clear();
                        sqlList.Add(string.Format("update tb_05b set d04={0},d05={1},d06={2} where st='{3}'", pckcsl, pckcdj, pckcje, SqlText(stFirst)));
                        ExeSqlNonQuery(sqlList);
                        pfkcsl = pckcsl;
                        pfkcdj = pckcdj;
                        currentStRow = GetStRow(curHpId, stFirst, 1);
                    }
                }
            }
            GC.Collect();
        }
        /// <summary>
        /// 根据HPid,ST查找下一行
        /// </summary>
        /// <param name="hpID"></param>
        /// <param name="currentSt"></param>
        /// <param name="QorH">1-下一行，-1-上一行</param>
        /// <returns></returns>
        public static string GetStRow(int hpID, string currentSt, int QorH)
        {
            // Returns "st|d01|d02|d03|d04|d05|d06|i02" for a neighbour or the exact row of the
            // item, or an empty string when there is none or CnDbType is not 0. QorH 1 takes the
            // smallest st whose text minus its last character exceeds currentSt; -1 takes the
            // largest such text below currentSt minus its last character; any other value matches
            // currentSt exactly.
            string stStr = string.Empty;
            if (SharedState.CnDbType == 0)
            {
                OleDbDataReader odr;
                if(QorH==1)
                    odr = GetOleDbReader(string.Format("select top 1 st,d01,d02,d03,d04,d05,d06,i02 from tb_05b where left(st,len(st)-1) >'{0}' and i02={1} and i99=0 order by st", SqlText(currentSt),hpID));
                else if(QorH==-1)
                    odr = GetOleDbReader(string.Format("select top 1 st,d01,d02,d03,d04,d05,d06,i02 from tb_05b where left(st,len(st)-1) <'{0}' and i02={1} and i99=0 order by st desc", SqlText(currentSt.Substring(0, currentSt.Length - 1)), hpID));
                else
                    odr = GetOleDbReader(string.Format("select st,d01,d02,d03,d04,d05,d06,i02 from tb_05b where st='{0}' and i02={1} and i99=0",SqlText(currentSt),hpID));
                if (odr.Read())
                    stStr = string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}", odr["st"].ToString(), odr["d01"].ToString(), odr["d02"].ToString(), odr["d03"].ToString(), odr["d04"].ToString(), odr["d05"].ToString(), odr["d06"].ToString(), odr["i02"].ToString());               
                else
                    stStr = string.Empty;
                odr.Close();
            }
            GC.Collect();
            return stStr;
        }

        
/// <summary>
/// 运算符变换
/// </summary>
/// <param name="strGxf"></param>
/// <returns></returns>
        public static string ToSqlOperator(string strGxf)
        {
            // Maps eight fixed operator labels to SQL comparison operators; any other text, null
            // included, yields an empty string rather than an error.
            string rstr = string.Empty;
            if (strGxf == "包含")
            {
                rstr = "like";
            }
            else if (strGxf == "不包含")
            {
                rstr = "not like";
            }
            else if (strGxf == "等于")
            {
                rstr = "=";
            }
            else if (strGxf == "不等于")
            {
                rstr = "<>";
            }
            else if (strGxf == "大于")
            {
                rstr = ">";
            }
            else if (strGxf == "小于")
            {
                rstr = "<";
            }
            else if (strGxf == "大于等于")
            {
                rstr = ">=";
            }
            else if (strGxf == "小于等于")
            {
                rstr = "<=";
            }
            return rstr;
        }


        /// <summary>
        /// Summarises one item for dtFrom to dtTo: opening sums of d01 and d03 from rows dated
        /// before dtFrom, sums of rows in the range whose st ends in 1, negated sums of those
        /// ending in 0, and the closing values. Returns nine '|'-joined values starting with hpid,
        /// or an empty string when CnDbType is not 0; hpid must parse as an int.
        /// </summary>
        public static string GetJccHz(DateTime dtFrom, DateTime dtTo, string hpid)
        {
            double kcsl = 0, kcje = 0,jccslz = 0,jccjez = 0,jccslf,jccjef,kcslh,kcjeh;
            string Str = string.Empty;
            if (SharedState.CnDbType == 0)
            {
                // The opening uses <, so dtFrom's own rows count in the period, not the opening;
                // the opening includes every st suffix, while the period sums count only suffixes
                // 1 and 0.
                OleDbDataReader odr = GetOleDbReader(string.Format("select sum(d01) as sl,sum(d03) as je from tb_05b where i99=0 and i02={0} and left(st,9)<'{1}'",Convert.ToInt32(hpid), "B" + dtFrom.ToString("yyyyMMdd")));
                if (odr.Read())
                {
                    if (!string.IsNullOrEmpty(odr["sl"].ToString()))
                    {
                        kcsl = Convert.ToDouble(odr["sl"].ToString());
                    }
                    else
                    {
                        kcsl = 0;
                    }
                    if (!string.IsNullOrEmpty(odr["je"].ToString()))
                    {
                        kcje = Convert.ToDouble(odr["je"].ToString());
                    }
                    else
                    {
                        kcje = 0;
                    }
                }
                else
                {
                    kcsl = 0; kcje = 0;
                }
                odr.Close();

                odr = GetOleDbReader(string.Format("select sum(d01) as sl,sum(d03) as je from tb_05b where i99=0 and i02={0} and (left(st,9)>='{1}' and left(st,9)<='{2}') and right(st,1)='1'", Convert.ToInt32(hpid), "B" + dtFrom.ToString("yyyyMMdd"), "B" + dtTo.ToString("yyyyMMdd")));
                if (odr.Read())
                {
                    if (!string.IsNullOrEmpty(odr["sl"].ToString()))
                    {
                        jccslz = Convert.ToDouble(odr["sl"].ToString());
                    }
                    else
                    {
                        jccslz = 0;
                    }
                    if (!string.IsNullOrEmpty(odr["je"].ToString()))
                    {
                        jccjez = Convert.ToDouble(odr["je"].ToString());
                    }
                    else
                    {
                        jccjez = 0;
                    }
                }
                else
                {
                    jccslz = 0; jccjez = 0;
                }
                odr.Close();

                odr = GetOleDbReader(string.Format("select sum(d01) as sl,sum(d03) as je from tb_05b where i99=0 and i02={0} and (left(st,9)>='{1}' and left(st,9)<='{2}') and right(st,1)='0'", Convert.ToInt32(hpid), "B" + dtFrom.ToString("yyyyMMdd"), "B" + dtTo.ToString("yyyyMMdd")));
                if (odr.Read())
                {
                    if (!string.IsNullOrEmpty(odr["sl"].ToString()))
                    {
                        jccslf = -Convert.ToDouble(odr["sl"].ToString());
                    }
                    else
                    {
                        jccslf = 0;
                    }
                    if (!string.IsNullOrEmpty(odr["je"].ToString()))
                    {
                        jccjef = -Convert.ToDouble(odr["je"].ToString());
                    }
                    else
                    {
                        jccjef = 0;
                    }
                }
                else
                {
                    jccslf = 0; jccjef = 0;
                }
                odr.Close();
                // Closing equals opening plus type-1 sums minus the negated type-0 sums, computed
                // before rounding: opening 10 worth 50, type-1 rows 5 worth 30 and type-0 rows
                // summing -4 worth -20 give 10 + 5 - 4 = 11 and 50 + 30 - 20 = 60.
                kcslh = kcsl + jccslz - jccslf;
                kcjeh = kcje + jccjez - jccjef;
                // Quantities round to SalesPriceDigits and amounts to SalesAmountDigits.
                if (kcsl != 0)
                {
                    kcsl = Math.Round(kcsl, SharedState.SalesPriceDigits);
                }
                if (kcje != 0)
                {
                    kcje = Math.Round(kcje, SharedState.SalesAmountDigits);
                }
                if (jccslz != 0)
                {
                    jccslz = Math.Round(jccslz, SharedState.SalesPriceDigits);
                }
                if (jccjez != 0)
                {
                    jccjez = Math.Round(jccjez, SharedState.SalesAmountDigits);
                }
                if (jccslf != 0)
                {
                    jccslf = Math.Round(jccslf, SharedState.SalesPriceDigits);
                }
                if (jccjef != 0)
                {
                    jccjef = Math.Round(jccjef, SharedState.SalesAmountDigits);
                }
                if (kcslh != 0)
                {
                    kcslh = Math.Round(kcslh, SharedState.SalesPriceDigits);
                }
                if (kcjeh != 0)
                {
                    kcjeh = Math.Round(kcjeh, SharedState.SalesAmountDigits);
                }

                Str = string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}", hpid, kcsl, kcje, jccslz, jccjez, jccslf, jccjef, kcslh, kcjeh);
            }
            return Str;
        }

        /// <summary>
        /// Produces one output character per input character: codes 33 to 126 are copied and
        /// everything else, space included, is replaced by GetPYChar's letter. "ab 1" becomes
        /// "abI1", because a space encodes to a single byte and GetPYChar ends in its catch. A null
        /// argument throws.
        /// </summary>
        public static string GetPYString(string str)
        {
            string tempstr = "";
            char mychar;
            string mstr = str;
            for (int i = 0; i < mstr.Length; i++)
            {
                mychar = mstr[i];
                if (mychar >= 33 && mychar <= 126)
                {
                    tempstr = tempstr + mychar.ToString();
                }
                else
                {
                    tempstr = tempstr + GetPYChar(mychar.ToString());
                }
            }
            return tempstr;
        }

        /// <summary>
        /// Encodes the character as GB2312, forms a code from its first two bytes with the high
        /// byte first, and returns the letter of the first threshold the code is below. Bytes 0xC0,
        /// 0x00 give 192 * 256 = 49152, not below 49062 but below 49324, so "K".
        /// </summary>
        public static string GetPYChar(string c)
        {
            try
            {
                byte[] array = System.Text.Encoding.GetEncoding("GB2312").GetBytes(c);

                // Only the first two bytes count; any further characters in c are ignored.
                int i = array[0] * 256 + array[1];

                // Codes below the first threshold give V, and codes at or above the last give U.
                if (i < 45217)
                { return "V"; }
                else if (i < 45253)
                { return "A"; }
                else if (i < 45761)
                { return "B"; }
                else if (i < 46318)
                { return "C"; }
                else if (i < 46826)
                { return "D"; }
                else if (i < 47010)
                { return "E"; }
                else if (i < 47297)
                { return "F"; }
                else if (i < 47614)
                { return "G"; }
                else if (i < 48119)
                { return "H"; }
                else if (i < 49062)
                { return "J"; }
                else if (i < 49324)
                { return "K"; }
                else if (i < 49896)
                { return "L"; }
                else if (i < 50371)
                { return "M"; }
                else if (i < 50614)
                { return "N"; }
                else if (i < 50622)
                { return "O"; }
                else if (i < 50906)
                { return "P"; }
                else if (i < 51387)
                { return "Q"; }
                else if (i < 51446)
                { return "R"; }
                else if (i < 52218)
                { return "S"; }
                else if (i < 52698)
                { return "T"; }
                else if (i < 52980)
                { return "W"; }
                else if (i < 53689)
                { return "X"; }
                else if (i < 54481)
                { return "Y"; }
                else if (i < 55290)
                { return "Z"; }
                else
                { return "U"; }
            }
            catch
            {
                // Any failure, such as an input that encodes to fewer than two bytes or a runtime
                // without the GB2312 encoding, returns I.
                return "I";
            }

        }

        /// <summary>
        /// Asks every process with the given name, passed without the .exe extension, to close its
        /// main window; when CloseMainWindow returns false, for example because the process has no
        /// main window, the process is killed at once. A true result is only a request, and the
        /// method does not wait for the process to exit.
        /// </summary>
        private void KillProcess(string processName)
        {
            try
            {
                foreach (System.Diagnostics.Process thisproc in System.Diagnostics.Process.GetProcessesByName(processName))

                {

                    if (thisproc.CloseMainWindow() == false)

                        thisproc.Kill();
                }
            }
            catch (Exception e)
            {
                // Failures from enumerating, closing or killing processes propagate to the caller
                // unchanged.
                throw;

            }

        }
    }
}
