namespace C1.Win.C1FlexGrid
{
    public class MultiColumnDictionary : System.Collections.Specialized.ListDictionary
    {
        public MultiColumnDictionary(System.Data.DataTable table, string keyColumn, string[] columns, int autoKey) { }
    }
}
