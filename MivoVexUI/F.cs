/*
 * Static helpers that check whether a query returns rows and whether a department holds a
 * permission in tb_06, where rows are keyed by department (s01) and module number (i00).
 */
using System;
using System.Data;
using SharedLib;

namespace MivoVex.UI
{
  public static class F
  {
    /// <summary>
    /// 查询是否返回记录
    /// </summary>
    public static bool Exist(string sql) {
      return Sub.GetStrLst(sql).Count > 0;
    }

    /// <summary>
    /// 部门在模块中是否拥有权限
    /// </summary>
    public static bool qxpass(string bm, int mk, string qx) {
      DataTable dt = Sub.GetTable(string.Format("select {0} from tb_06 where s01=? and i00=?", qx), bm, mk);
      // Access needs a matching row, and the first row's column must read exactly "1"; no row
      // means denied.
      return dt.Rows.Count > 0 && Convert.ToString(dt.Rows[0][0]) == "1";
    }

    /// <summary>
    /// 部门在维修模块中是否拥有权限
    /// </summary>
    public static bool qxpass_sjwx(string bm, string qx) {
      return qxpass(bm, 0, qx);
    }
  }
}
