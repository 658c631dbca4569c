namespace FA.Form
{
    public static class DBindings
    {
        public static void Set(string prefix, System.Windows.Forms.Form form, System.Data.DataView view) { throw new System.NotImplementedException("DBindings.Set"); }
    }
}
