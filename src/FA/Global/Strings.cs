namespace FA.Global
{
    public static class Strings
    {
        public static string GetWordNum(string value, int index, char separator) { throw new System.NotImplementedException("Strings.GetWordNum"); }
        public static bool InList(string value, string list) { throw new System.NotImplementedException("Strings.InList"); }
        public static string Trim(string value) { throw new System.NotImplementedException("Strings.Trim"); }
    }
}
