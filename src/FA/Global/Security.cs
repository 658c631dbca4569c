namespace FA.Global
{
    public static class Security
    {
        public static bool CheckRights(string right) { throw new System.NotImplementedException("Security.CheckRights"); }
        public static bool isLogin() { throw new System.NotImplementedException("Security.isLogin"); }
    }
}
