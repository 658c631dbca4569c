// Stand-in for the report renderer the suite prints with: its .rpt templates are not to be had,
// so this draws a report as plain text instead: the template's name, the report's variables, the
// rows of each table, and the header row (the columns that hold a value), in a preview window or
// in a text file.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace FA.Report
{
    internal static class TextReport
    {
        public static string Render(string template, string head, IEnumerable<KeyValuePair<string, object>> vars, DataRow header, DataSet data)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("=== " + template + " ===");
            if (head != "") sb.AppendLine(head);
            foreach (KeyValuePair<string, object> v in vars)
            {
                sb.AppendLine(v.Key + ": " + Fmt(v.Value));
            }
            string sttRec = null;
            if (header != null && header.Table.Columns.Contains("stt_rec")) sttRec = Convert.ToString(header["stt_rec"]);
            foreach (DataTable t in data.Tables)
            {
                // The header table is drawn from the header row below; the other tables show the
                // rows of the header's voucher (stt_rec), as a report links them.
                if (header != null && t.TableName == header.Table.TableName) continue;
                List<DataRow> rows = t.Rows.Cast<DataRow>()
                    .Where(r => sttRec == null || !t.Columns.Contains("stt_rec") || Convert.ToString(r["stt_rec"]) == sttRec).ToList();
                if (rows.Count == 0) continue;
                List<DataColumn> cols = t.Columns.Cast<DataColumn>().Where(c => rows.Any(r => Fmt(r[c]) != "")).ToList();
                List<string[]> cells = new List<string[]>();
                cells.Add(cols.Select(c => c.ColumnName).ToArray());
                foreach (DataRow r in rows)
                {
                    cells.Add(cols.Select(c => Fmt(r[c])).ToArray());
                }
                int[] width = cols.Select((c, i) => cells.Max(x => x[i].Length)).ToArray();
                sb.AppendLine();
                sb.AppendLine("--- " + t.TableName + " ---");
                foreach (string[] line in cells)
                {
                    sb.AppendLine(string.Join(" | ", line.Select((x, i) => x.PadRight(width[i]))).TrimEnd());
                }
            }
            if (header != null)
            {
                sb.AppendLine();
                sb.AppendLine("--- " + header.Table.TableName + " ---");
                foreach (DataColumn c in header.Table.Columns)
                {
                    if (Fmt(header[c]) != "") sb.AppendLine(c.ColumnName + ": " + Fmt(header[c]));
                }
            }
            return sb.ToString();
        }

        // Blank for null, empty and zero, so that only the values a report would show are drawn.
        private static string Fmt(object value)
        {
            if (value == null || value == DBNull.Value) return "";
            if (value is DateTime) return ((DateTime)value).ToString("dd/MM/yyyy");
            if (value is int || value is long || value is short)
            {
                return Convert.ToInt64(value) == 0 ? "" : Convert.ToString(value);
            }
            if (value is decimal || value is double || value is float)
            {
                decimal d = Convert.ToDecimal(value);
                return d == 0 ? "" : d.ToString("#,##0.####", CultureInfo.InvariantCulture);
            }
            return Convert.ToString(value).Trim();
        }

        public static void Preview(string template, string text)
        {
            System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
            frm.Name = "TextReportPreview";
            frm.Text = template;
            frm.Size = new Size(900, 600);
            TextBox txt = new TextBox();
            txt.Multiline = true;
            txt.ReadOnly = true;
            txt.WordWrap = false;
            txt.ScrollBars = ScrollBars.Both;
            txt.Font = new Font(FontFamily.GenericMonospace, 9);
            txt.Dock = DockStyle.Fill;
            txt.Text = text.Replace("\r\n", "\n").Replace("\n", "\r\n");
            frm.Controls.Add(txt);
            frm.Shown += delegate { txt.Select(0, 0); };
            frm.Show();
        }

        // Writes one printed copy to a text file in the folder "print" beside the program.
        public static string PrintToFile(string fileName, string text)
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "print");
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, fileName);
            File.WriteAllText(path, text, new UTF8Encoding(false));
            return path;
        }
    }
}
