namespace SoreportLib
{
    public static class Control
    {
        public static void Init_Combobox(FA.Form.Control.FACombo combo, Npgsql.NpgsqlConnection cn, string table, string sql, string allValue) { throw new System.NotImplementedException("Control.Init_Combobox"); }
    }
}
