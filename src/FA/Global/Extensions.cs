namespace FA.Global
{
    public static class Extensions
    {
        public static bool Get_Bool(this object value) { throw new System.NotImplementedException("Extensions.Get_Bool"); }
        public static char Get_Char(this object value) { throw new System.NotImplementedException("Extensions.Get_Char"); }
        public static System.DateTime Get_DateTime(this object value) { throw new System.NotImplementedException("Extensions.Get_DateTime"); }
        public static decimal Get_Decimal(this object value) { throw new System.NotImplementedException("Extensions.Get_Decimal"); }
        public static int Get_Int(this object value) { throw new System.NotImplementedException("Extensions.Get_Int"); }
        public static string Get_String(this object value) { throw new System.NotImplementedException("Extensions.Get_String"); }
        public static decimal Round(this decimal value, int digits) { throw new System.NotImplementedException("Extensions.Round"); }
    }
}
