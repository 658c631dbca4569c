namespace FA.Global
{
    public static class Public
    {
        public static void CloseConnection() { throw new System.NotImplementedException("Public.CloseConnection"); }
        public static string Convert_to_en_US(object value) { throw new System.NotImplementedException("Public.Convert_to_en_US"); }
        public static string Convert_to_vi_VN(System.DateTime value) { throw new System.NotImplementedException("Public.Convert_to_vi_VN"); }
        public static void CreateConnetion() { throw new System.NotImplementedException("Public.CreateConnetion"); }
        public static void CreatePublic() { throw new System.NotImplementedException("Public.CreatePublic"); }
        public static bool FileExists(string path) { throw new System.NotImplementedException("Public.FileExists"); }
        public static System.DateTime GetEmptyDate() { throw new System.NotImplementedException("Public.GetEmptyDate"); }
        public static bool Get_Bool(object value) { throw new System.NotImplementedException("Public.Get_Bool"); }
        public static System.DateTime Get_DateTime(object value) { throw new System.NotImplementedException("Public.Get_DateTime"); }
        public static decimal Get_Decimal(object value) { throw new System.NotImplementedException("Public.Get_Decimal"); }
        public static int Get_Int(object value) { throw new System.NotImplementedException("Public.Get_Int"); }
        public static float Get_Single(object value) { throw new System.NotImplementedException("Public.Get_Single"); }
        public static string Get_String(object value) { throw new System.NotImplementedException("Public.Get_String"); }
        public static void PrintError(System.Exception ex) { throw new System.NotImplementedException("Public.PrintError"); }
        public static string AppPath;
        public static string M_LAN;
        public static int M_ROUND_TIEN;
        public static int M_ROUND_TIEN_NT;
        public static string Rpts_Path;
        public static string SysID;
        public static System.Globalization.CultureInfo ci;
        public static Npgsql.NpgsqlConnection cn;
        public static Npgsql.NpgsqlConnection syscn;
    }
}
