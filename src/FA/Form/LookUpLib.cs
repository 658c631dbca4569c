namespace FA.Form
{
    public class LookUpLib
    {
        public LookUpLib(System.Windows.Forms.Control code, System.Windows.Forms.Control name, bool a, bool b, string table) { }
        public LookUpLib(string value, bool showForm, bool checkValue, string table) { }
        public LookUpLib(string value, bool showForm, bool checkValue, string where, string table) { }
        public LookUpLib(System.Windows.Forms.Control code, System.Windows.Forms.Control name, bool a, bool b, string where, string table) { }
        public System.Data.DataRowView drvReturn { get; set; }
    }
}
