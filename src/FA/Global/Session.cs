namespace FA.Global
{
    /// <summary>
    /// Filled by Security.Login, then read by the rights checks and by new vouchers.
    /// </summary>
    public static class Session
    {
        public static int CurrUserId;
        public static string DfUnit;
        public static bool Is_Admin;
    }
}
