namespace FA.Global
{
    public class reportlib
    {
        public reportlib(System.Windows.Forms.Form owner, string reportFile, System.Data.DataSet data) { }
        public static void InitComboPrinterList(System.Windows.Forms.ComboBox combo) { throw new System.NotImplementedException("reportlib.InitComboPrinterList"); }
        public static void InitComboReport(System.Windows.Forms.ComboBox combo, string sysId) { throw new System.NotImplementedException("reportlib.InitComboReport"); }
        public static string Num2Words(object amount) { throw new System.NotImplementedException("reportlib.Num2Words"); }
        public static void PrintReport(int copies) { throw new System.NotImplementedException("reportlib.PrintReport"); }
        public static void SetReportVar(string name, object value) { throw new System.NotImplementedException("reportlib.SetReportVar"); }
        public static void SetReportVars(string sysId) { throw new System.NotImplementedException("reportlib.SetReportVars"); }
        public static void ShowReport() { throw new System.NotImplementedException("reportlib.ShowReport"); }
        public static System.Data.DataRow drReportData;
        public static System.Data.DataTable dtReports;
    }
}
