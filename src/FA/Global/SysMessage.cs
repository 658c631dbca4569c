namespace FA.Global
{
    public static class SysMessage
    {
        public static string Str(string id) { throw new System.NotImplementedException("SysMessage.Str"); }
    }
}
