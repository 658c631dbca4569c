namespace FA.Global
{
    public static class Sql
    {
        public static System.Data.DataRow GetRow(this Npgsql.NpgsqlConnection cn, string table, string where) { throw new System.NotImplementedException("Sql.GetRow"); }
        public static object GetValue(this Npgsql.NpgsqlConnection cn, string table, string field, string where) { throw new System.NotImplementedException("Sql.GetValue"); }
        public static bool SQLExecute(this Npgsql.NpgsqlConnection cn, string sql) { throw new System.NotImplementedException("Sql.SQLExecute"); }
        public static int SQLExecuteNonQuery(this Npgsql.NpgsqlConnection cn, string sql) { throw new System.NotImplementedException("Sql.SQLExecuteNonQuery"); }
        public static object SQLExecuteScalar(this Npgsql.NpgsqlConnection cn, string sql) { throw new System.NotImplementedException("Sql.SQLExecuteScalar"); }
        public static void SQLRetrieve(this Npgsql.NpgsqlConnection cn, string sql, string tableName, ref System.Data.DataSet ds) { throw new System.NotImplementedException("Sql.SQLRetrieve"); }
    }
}
