namespace FA.Global
{
    public static class Msg
    {
        public static void Alert(string text) { throw new System.NotImplementedException("Msg.Alert"); }
        public static void Alert(string text, string caption) { throw new System.NotImplementedException("Msg.Alert"); }
        public static int Question(string text, int defaultButton) { throw new System.NotImplementedException("Msg.Question"); }
    }
}
