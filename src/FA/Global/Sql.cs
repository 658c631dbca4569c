using System;
using System.Data;
using Npgsql;

namespace FA.Global
{
    public static class Sql
    {
        public static DataRow GetRow(this NpgsqlConnection cn, string table, string where)
        {
            // The where text is appended as given; a blank one adds no WHERE at all. Returns the
            // first row, or null when there is none.
            DataTable dt = cn.Query("SELECT * FROM " + table + Clause(" WHERE ", where) + " LIMIT 1");
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        public static object GetValue(this NpgsqlConnection cn, string table, string field, string where)
        {
            object value = cn.SQLExecuteScalar("SELECT " + field + " FROM " + table + Clause(" WHERE ", where) + " LIMIT 1");
            // A database NULL comes back as null, and ExecuteScalar also gives null when no row is
            // found.
            return value == DBNull.Value ? null : value;
        }

        /// <summary>
        /// Any exception becomes false, so the caller never sees the error itself.
        /// </summary>
        public static bool SQLExecute(this NpgsqlConnection cn, string sql)
        {
            try
            {
                cn.SQLExecuteNonQuery(sql);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static int SQLExecuteNonQuery(this NpgsqlConnection cn, string sql)
        {
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, cn))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public static object SQLExecuteScalar(this NpgsqlConnection cn, string sql)
        {
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, cn))
            {
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// A null ds is created here and handed back through ref. Fill adds or merges the rows into
        /// the table named tableName.
        /// </summary>
        public static void SQLRetrieve(this NpgsqlConnection cn, string sql, string tableName, ref DataSet ds)
        {
            if (ds == null)
            {
                ds = new DataSet();
            }
            using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(sql, cn))
            {
                da.Fill(ds, tableName);
            }
        }

        // Runs sql with args bound as @p0, @p1, ... and returns the rows.
        internal static DataTable Query(this NpgsqlConnection cn, string sql, params object[] args)
        {
            DataTable dt = new DataTable();
            using (NpgsqlCommand cmd = Command(cn, sql, args))
            using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(cmd))
            {
                da.Fill(dt);
            }
            return dt;
        }

        internal static NpgsqlCommand Command(NpgsqlConnection cn, string sql, params object[] args)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(sql, cn);
            for (int i = 0; i < args.Length; i++)
            {
                cmd.Parameters.AddWithValue("p" + i, args[i] ?? DBNull.Value);
            }
            return cmd;
        }

        internal static string Clause(string keyword, string text)
        {
            // A null, empty or whitespace text gives an empty string and drops the keyword too.
            return string.IsNullOrWhiteSpace(text) ? "" : keyword + text;
        }
    }
}
