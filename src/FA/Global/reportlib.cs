using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using FA.Report;

namespace FA.Global
{
    // The report of a print: its template, its tables and the header row, and the variables set
    // for it. The last one created is the one ShowReport and PrintReport draw.
    public class reportlib
    {
        public static DataTable dtReports;
        public static DataRow drReportData;

        private static reportlib current;
        private static List<KeyValuePair<string, object>> vars = new List<KeyValuePair<string, object>>();

        private System.Windows.Forms.Form owner;
        private string reportFile;
        private DataSet data;

        public reportlib(System.Windows.Forms.Form owner, string reportFile, DataSet data)
        {
            this.owner = owner;
            this.reportFile = reportFile;
            this.data = data;
            current = this;
            drReportData = null;
            vars.Clear();
        }

        // Lists the report templates of the sysid (table reports, by stt) by name. The items are
        // in the order of the dtReports rows, because the callers read dtReports.Rows at the
        // combo's SelectedIndex.
        public static void InitComboReport(ComboBox combo, string sysId)
        {
            dtReports = Public.syscn.Query("SELECT rep_file, rep_name_v, rep_name_e FROM reports WHERE sysid = @p0 ORDER BY stt", sysId);
            combo.Items.Clear();
            foreach (DataRow dr in dtReports.Rows)
            {
                combo.Items.Add(Public.Get_String(dr[Public.M_LAN == "V" ? "rep_name_v" : "rep_name_e"]));
            }
            if (combo.Items.Count > 0) combo.SelectedIndex = 0;
        }

        // Lists the installed printers, the default one selected. With none installed (as under
        // Mono without a print system) the only entry is printing to a file.
        public static void InitComboPrinterList(ComboBox combo)
        {
            combo.Items.Clear();
            try
            {
                foreach (string name in PrinterSettings.InstalledPrinters)
                {
                    combo.Items.Add(name);
                }
                combo.SelectedItem = new PrinterSettings().PrinterName;
            }
            catch (Exception)
            {
                combo.Items.Clear();
            }
            if (combo.Items.Count == 0) combo.Items.Add(ToFile());
            if (combo.SelectedIndex < 0) combo.SelectedIndex = 0;
        }

        public static void SetReportVar(string name, object value)
        {
            vars.RemoveAll(x => x.Key == name);
            vars.Add(new KeyValuePair<string, object>(name, value));
        }

        // Variables every report of the suite shows: the company's name and address.
        public static void SetReportVars(string sysId)
        {
            SetReportVar("c_ten_cty", Options.Str("M_TEN_CTY"));
            SetReportVar("c_dia_chi", Options.Str("M_DIA_CHI"));
        }

        public static void ShowReport()
        {
            TextReport.Preview(Path.GetFileName(current.reportFile), current.Render(""));
        }

        // Prints the given number of copies, each to its own text file
        // <template>_<time>_<copy>.txt in the folder "print" beside the program.
        public static void PrintReport(int copies)
        {
            bool v = Public.M_LAN == "V";
            FA.Form.print dlg = current.owner as FA.Form.print;
            string printer = dlg != null && dlg.cboPrinterList.Text != "" ? dlg.cboPrinterList.Text : ToFile();
            string name = Path.GetFileNameWithoutExtension(current.reportFile) + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff");
            for (int i = 1; i <= copies; i++)
            {
                string head = string.Format("{0}: {1}  {2} {3}/{4}", v ? "Máy in" : "Printer", printer, v ? "Liên" : "Copy", i, copies);
                TextReport.PrintToFile(name + "_" + i + ".txt", current.Render(head));
            }
        }

        private static string ToFile()
        {
            return Public.M_LAN == "V" ? "In ra tệp" : "Print to file";
        }

        private string Render(string head)
        {
            return TextReport.Render(Path.GetFileName(reportFile), head, vars, drReportData, data);
        }

        // The amount in words, followed by the currency word: Vietnamese when M_LAN is "V"
        // (1250000 -> "Một triệu hai trăm năm mươi nghìn đồng"), English otherwise.
        public static string Num2Words(object amount)
        {
            bool v = Public.M_LAN == "V";
            decimal value = System.Math.Round(Public.Get_Decimal(amount), 2);
            decimal whole = System.Math.Truncate(System.Math.Abs(value));
            int cents = (int)((System.Math.Abs(value) - whole) * 100);
            string s = v ? VnWords(whole) : EnWords(whole);
            if (cents != 0)
            {
                // Two decimals read as a two-digit number: 1,05 -> "một phẩy không năm".
                s += v ? " phẩy " + (cents < 10 ? "không " : "") + VnWords(cents) : " point " + (cents < 10 ? "zero " : "") + EnWords(cents);
            }
            if (value < 0) s = (v ? "âm " : "minus ") + s;
            s += v ? " đồng" : " dong";
            return char.ToUpper(s[0]) + s.Substring(1);
        }

        private static readonly string[] VnDigits = { "không", "một", "hai", "ba", "bốn", "năm", "sáu", "bảy", "tám", "chín" };
        private static readonly string[] VnScales = { "", "nghìn", "triệu" };

        private static string VnWords(decimal n)
        {
            if (n == 0) return VnDigits[0];
            List<int> groups = new List<int>();
            while (n > 0)
            {
                groups.Add((int)(n % 1000));
                n = System.Math.Truncate(n / 1000);
            }
            List<string> words = new List<string>();
            for (int i = groups.Count - 1; i >= 0; i--)
            {
                if (groups[i] == 0) continue;
                words.Add(VnGroup(groups[i], i < groups.Count - 1));
                // Above the billions the scales repeat: nghìn tỷ, triệu tỷ, tỷ tỷ...
                string scale = VnScales[i % 3];
                for (int k = 0; k < i / 3; k++) scale += " tỷ";
                if (scale.Trim() != "") words.Add(scale.Trim());
            }
            return string.Join(" ", words);
        }

        // One group of three digits; a group after the leading one is read in full
        // ("không trăm", "linh").
        private static string VnGroup(int g, bool full)
        {
            int h = g / 100, t = g / 10 % 10, u = g % 10;
            List<string> w = new List<string>();
            if (full || h > 0)
            {
                w.Add(VnDigits[h] + " trăm");
            }
            if (t == 0)
            {
                if (u > 0 && w.Count > 0) w.Add("linh");
                if (u > 0) w.Add(VnDigits[u]);
            }
            else
            {
                w.Add(t == 1 ? "mười" : VnDigits[t] + " mươi");
                if (u == 5) w.Add("lăm");
                else if (u == 1 && t > 1) w.Add("mốt");
                else if (u > 0) w.Add(VnDigits[u]);
            }
            return string.Join(" ", w);
        }

        private static readonly string[] EnSmall = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine", "ten",
            "eleven", "twelve", "thirteen", "fourteen", "fifteen", "sixteen", "seventeen", "eighteen", "nineteen" };
        private static readonly string[] EnTens = { "", "", "twenty", "thirty", "forty", "fifty", "sixty", "seventy", "eighty", "ninety" };
        private static readonly string[] EnScales = { "", "thousand", "million", "billion", "trillion", "quadrillion", "quintillion", "sextillion", "septillion", "octillion" };

        private static string EnWords(decimal n)
        {
            if (n == 0) return EnSmall[0];
            List<string> words = new List<string>();
            for (int i = 0; n > 0; i++)
            {
                int g = (int)(n % 1000);
                n = System.Math.Truncate(n / 1000);
                if (g == 0) continue;
                string s = "";
                if (g >= 100) s = EnSmall[g / 100] + " hundred" + (g % 100 > 0 ? " " : "");
                g %= 100;
                if (g >= 20) s += EnTens[g / 10] + (g % 10 > 0 ? "-" + EnSmall[g % 10] : "");
                else if (g > 0) s += EnSmall[g];
                words.Insert(0, (s + " " + EnScales[i]).Trim());
            }
            return string.Join(" ", words);
        }
    }
}
