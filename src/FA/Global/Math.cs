namespace FA.Global
{
    public static class Math
    {
        // Halves go away from zero, as money is rounded.
        public static decimal Round(decimal value, int digits)
        {
            return System.Math.Round(value, digits, System.MidpointRounding.AwayFromZero);
        }
    }
}
