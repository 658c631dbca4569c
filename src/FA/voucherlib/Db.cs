using System.Data;
using Npgsql;
using FA.Global;

namespace voucherlib
{
    /// <summary>
    /// Parameterised reads on the company connection: the values go in as @p0, @p1, ...
    /// </summary>
    internal static class Db
    {
        private static NpgsqlCommand Command(string sql, object[] args)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(sql, Public.cn);
            for (int i = 0; i < args.Length; i++)
            {
                cmd.Parameters.AddWithValue("p" + i, args[i] ?? "");
            }
            return cmd;
        }

        public static DataTable Table(string sql, params object[] args)
        {
            DataTable dt = new DataTable();
            using (NpgsqlCommand cmd = Command(sql, args))
            using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(cmd))
            {
                da.Fill(dt);
            }
            return dt;
        }

        public static object Scalar(string sql, params object[] args)
        {
            using (NpgsqlCommand cmd = Command(sql, args))
            {
                return cmd.ExecuteScalar();
            }
        }
    }
}
