namespace FA.Global
{
    public static class Extensions
    {
        public static bool Get_Bool(this object value)
        {
            return Public.Get_Bool(value);
        }

        public static char Get_Char(this object value)
        {
            string text = Public.Get_String(value);
            return text.Length > 0 ? text[0] : '\0';
        }

        public static System.DateTime Get_DateTime(this object value)
        {
            return Public.Get_DateTime(value);
        }

        public static decimal Get_Decimal(this object value)
        {
            return Public.Get_Decimal(value);
        }

        public static int Get_Int(this object value)
        {
            return Public.Get_Int(value);
        }

        public static string Get_String(this object value)
        {
            return Public.Get_String(value);
        }

        public static decimal Round(this decimal value, int digits)
        {
            return Math.Round(value, digits);
        }
    }
}
