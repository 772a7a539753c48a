// Stand-in for JRO's JetEngine (Microsoft Jet and Replication Objects, COM, Windows only), which Frmsjwh(1) calls.
// The ledger is an SQLite file: the compacted copy is written with SQLite's VACUUM INTO.
using System;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace JRO
{
    public class JetEngine
    {
        public void CompactDatabase(string SourceConnection, string Destconnection)
        {
            using (SqliteConnection source = new SqliteConnection("Data Source=" + FileOf(SourceConnection) + ";Version=3"))
            {
                source.Open();
                using (SqliteCommand cmd = source.CreateCommand())
                {
                    cmd.CommandText = "VACUUM INTO ?";
                    cmd.Parameters.Add(new SqliteParameter { Value = FileOf(Destconnection) });
                    cmd.ExecuteNonQuery();
                }
            }
        }

        private static string FileOf(string connection)
        {
            Match file = Regex.Match(connection ?? string.Empty, @"Data Source=([^;]+)", RegexOptions.IgnoreCase);
            if (!file.Success)
            {
                throw new ArgumentException("The connection string names no Data Source.");
            }
            return file.Groups[1].Value.Trim();
        }
    }
}
