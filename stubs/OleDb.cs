// Stand-in for the Access (Jet) OLE DB provider, which Mono does not have.
// The ledger file named by "Data Source=" in the Jet connection string is an SQLite file:
// the work is handed to Mono.Data.Sqlite, and Jet's SQL is read as the code writes it
// (select top N, #yyyy-MM-dd#, left(), right(), len(), ? parameters, Int32 integers).
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal SqliteConnection Link;

        static OleDbConnection()
        {
            SqliteFunction.RegisterFunction(typeof(JetLeft));
            SqliteFunction.RegisterFunction(typeof(JetRight));
        }

        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return Link == null ? ConnectionState.Closed : Link.State; }
        }

        public void Open()
        {
            Match file = Regex.Match(ConnectionString ?? string.Empty, @"Data Source=([^;]+)", RegexOptions.IgnoreCase);
            if (!file.Success)
            {
                throw new InvalidOperationException("The connection string names no Data Source.");
            }
            Link = new SqliteConnection("Data Source=" + file.Groups[1].Value.Trim() + ";Version=3");
            Link.Open();
        }

        public void Close()
        {
            if (Link != null)
            {
                Link.Close();
                Link.Dispose();
                Link = null;
            }
        }

        public OleDbTransaction BeginTransaction()
        {
            return new OleDbTransaction(Link.BeginTransaction());
        }

        public OleDbCommand CreateCommand()
        {
            return new OleDbCommand(this);
        }
    }

    public class OleDbTransaction
    {
        internal readonly SqliteTransaction Tran;

        internal OleDbTransaction(SqliteTransaction tran)
        {
            Tran = tran;
        }

        public void Commit()
        {
            Tran.Commit();
        }

        public void Rollback()
        {
            Tran.Rollback();
        }
    }

    public class OleDbParameterCollection
    {
        internal readonly List<object> Values = new List<object>();

        public void AddWithValue(string name, object value)
        {
            Values.Add(value);
        }
    }

    public class OleDbCommand
    {
        private readonly OleDbConnection connection;
        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        internal OleDbCommand(OleDbConnection connection)
        {
            this.connection = connection;
        }

        public string CommandText { get; set; }

        public OleDbTransaction Transaction { get; set; }

        public OleDbParameterCollection Parameters
        {
            get { return parameters; }
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = Prepare())
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand cmd = Prepare())
            {
                return JetValue(cmd.ExecuteScalar());
            }
        }

        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            // All rows are read into a DataTable before the reader is returned, whereas the OleDb
            // reader streams them from the database. Only CommandBehavior.CloseConnection makes
            // Close also close the connection.
            return new OleDbDataReader(Query(), behavior == CommandBehavior.CloseConnection ? connection : null);
        }

        internal DataTable Query()
        {
            DataTable rows = new DataTable();
            using (SqliteCommand cmd = Prepare())
            using (SqliteDataReader reader = cmd.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    rows.Columns.Add(reader.GetName(i), typeof(object));
                }
                while (reader.Read())
                {
                    object[] values = new object[reader.FieldCount];
                    for (int i = 0; i < values.Length; i++)
                    {
                        // SQLite integers arrive as long and are narrowed to Int32 here. A value
                        // outside the Int32 range throws OverflowException.
                        values[i] = JetValue(reader.GetValue(i));
                    }
                    rows.Rows.Add(values);
                }
            }
            return rows;
        }

        private SqliteCommand Prepare()
        {
            SqliteCommand cmd = connection.Link.CreateCommand();
            cmd.CommandText = JetSql(CommandText);
            if (Transaction != null)
            {
                cmd.Transaction = Transaction.Tran;
            }
            foreach (object value in parameters.Values)
            {
                object v = value;
                // Dates are sent as text, date-only when the time is midnight, rather than as a
                // date parameter as OleDb sends them.
                if (v is DateTime)
                {
                    DateTime d = (DateTime)v;
                    v = d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss");
                }
                cmd.Parameters.Add(new SqliteParameter { Value = v ?? DBNull.Value });
            }
            return cmd;
        }

        private static object JetValue(object value)
        {
            return value is long ? (object)Convert.ToInt32(value) : value;
        }

        internal static string JetSql(string sql)
        {
            // Jet accepts top N as written, but SQLite needs limit. So select top 1 id from t
            // order by id becomes select id from t order by id limit 1.
            Match top = Regex.Match(sql, @"^\s*select\s+top\s+(\d+)\s+", RegexOptions.IgnoreCase);
            if (top.Success)
            {
                sql = "select " + sql.Substring(top.Length) + " limit " + top.Groups[1].Value;
            }
            sql = Regex.Replace(sql, @"#(\d{4}-\d{1,2}-\d{1,2}(\s+\d{1,2}:\d{2}(:\d{2})?)?)#", "'$1'");
            sql = Regex.Replace(sql, @"\b(left|right)\s*\(", "jet_$1(", RegexOptions.IgnoreCase);
            return Regex.Replace(sql, @"\blen\s*\(", "length(", RegexOptions.IgnoreCase);
        }
    }

    public class OleDbDataAdapter
    {
        private readonly OleDbCommand command;

        public OleDbDataAdapter(OleDbCommand command)
        {
            this.command = command;
        }

        public int Fill(DataTable table)
        {
            DataTable rows = command.Query();
            // The merged columns are all typed object, unlike OleDb's Fill, which gives columns
            // typed by the provider.
            table.Merge(rows);
            return rows.Rows.Count;
        }
    }

    public class OleDbDataReader
    {
        private readonly DataTable rows;
        private OleDbConnection closeWith;
        private int at = -1;

        internal OleDbDataReader(DataTable rows, OleDbConnection closeWith)
        {
            this.rows = rows;
            this.closeWith = closeWith;
        }

        public void Close()
        {
            if (closeWith != null)
            {
                closeWith.Close();
                closeWith = null;
            }
        }

        public bool Read()
        {
            at++;
            return at < rows.Rows.Count;
        }

        public object this[int i]
        {
            get { return rows.Rows[at][i]; }
        }

        public object this[string name]
        {
            get { return rows.Rows[at][name]; }
        }

        public int GetInt32(int i)
        {
            return Convert.ToInt32(this[i]);
        }

        public double GetDouble(int i)
        {
            return Convert.ToDouble(this[i]);
        }

        public string GetString(int i)
        {
            return Convert.ToString(this[i]);
        }
    }

    [SqliteFunction(Name = "jet_left", Arguments = 2, FuncType = FunctionType.Scalar)]
    class JetLeft : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] == null || args[0] is DBNull)
            {
                return null;
            }
            string s = Convert.ToString(args[0]);
            return s.Substring(0, Math.Max(0, Math.Min(Convert.ToInt32(args[1]), s.Length)));
        }
    }

    [SqliteFunction(Name = "jet_right", Arguments = 2, FuncType = FunctionType.Scalar)]
    class JetRight : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] == null || args[0] is DBNull)
            {
                return null;
            }
            string s = Convert.ToString(args[0]);
            return s.Substring(s.Length - Math.Max(0, Math.Min(Convert.ToInt32(args[1]), s.Length)));
        }
    }
}
