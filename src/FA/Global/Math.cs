namespace FA.Global
{
    public static class Math
    {
        public static decimal Round(decimal value, int digits) { throw new System.NotImplementedException("Math.Round"); }
    }
}
