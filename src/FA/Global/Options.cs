namespace FA.Global
{
    public static class Options
    {
        public static int Int(string key) { throw new System.NotImplementedException("Options.Int"); }
        public static string Str(string key) { throw new System.NotImplementedException("Options.Str"); }
    }
}
