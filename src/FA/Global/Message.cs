namespace FA.Global
{
    public static class Message
    {
        public static void InitMessage(string sysId) { throw new System.NotImplementedException("Message.InitMessage"); }
        public static string Str(string id) { throw new System.NotImplementedException("Message.Str"); }
    }
}
