/*
 * Gathers the open lines of earlier vouchers and lets the user tick which ones to bring over.
 * ReadData loads two tables, "ph" for headers and "ct" for lines, joined by stt_rec through the
 * relation ph_ct. It keeps only lines whose quantity is still open after the later vouchers that
 * point back at them, within DfDFrom–DfDTo and for supplier DfMa_kh, so these fields must be set
 * before the call. The modal frmGetData shows those tables. While it is open, PhTagChanged copies
 * a header's tick to its lines. After OK, TakeTicked carries the line ticks back to the headers
 * and filters the views.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FA.Form.Control;
using FA.Global;

namespace Processlib
{
    // Fetches the open lines of earlier vouchers (source ph/ct) less what later vouchers (ph2/ct2)
    // already took, lets the user tick them and hands the ticked ones back in dsImp/dvImp/dvImp1.
    public static class ProcessData
    {
        /// <summary>
        /// The range applies to the header's ngay_ct, both ends included; the query takes only the
        /// date part of each bound.
        /// </summary>
        public static DateTime DfDFrom;
        public static DateTime DfDTo;
        /// <summary>
        /// Only headers whose ma_kh equals this value are read; a null value is sent as "".
        /// </summary>
        public static string DfMa_kh;
        // The griddef layout of the line grid for the next call only; Gridid first, then SysID.
        public static string Gridid;
        public static string SysID;
        /// <summary>
        /// Left null when the dialog is cancelled or nothing is ticked, so callers must check for
        /// null first.
        /// </summary>
        public static DataSet dsImp;
        public static DataView dvImp;
        public static DataView dvImp1;

        // type, s1 and s2 are passed by the callers but select nothing here.
        // Table, column and filter texts come from the callers; the dates and supplier are parameters.
        public static void GetDataFromPrevious(int type, string ph, string ct, string phWhere, string ctWhere, string qtyField, string ph2, string ct2, string phWhere2, string ctWhere2, string qtyField2, string sttRecField, string lnField, string soCtField, string s1, string s2, string extraSelect, string extraJoin)
        {
            dsImp = ReadData(ph, ct, phWhere, ctWhere, qtyField, ph2, ct2, phWhere2, ctWhere2, qtyField2, sttRecField, lnField, extraSelect, extraJoin);
            dvImp = new DataView(dsImp.Tables["ph"]);
            dvImp1 = new DataView(dsImp.Tables["ct"]);
            // This handler is hooked only while the dialog is open. It must be unhooked before
            // TakeTicked sets the header tags, or a header set to 1 because one of its lines is
            // ticked would tick all its other lines too.
            dsImp.Tables["ph"].ColumnChanged += PhTagChanged;
            // For example, Gridid null and SysID "X" gives "X"; both null gives "GetDataCT". Both
            // are cleared so the next call starts from the default again.
            string gridId = Gridid ?? SysID ?? "GetDataCT";
            Gridid = SysID = null;
            bool ok;
            using (frmGetData f = new frmGetData(gridId))
            {
                ok = f.ShowDialog() == DialogResult.OK;
            }
            dsImp.Tables["ph"].ColumnChanged -= PhTagChanged;
            // TakeTicked runs only after OK, because the || stops evaluating once !ok is true.
            if (!ok || !TakeTicked())
            {
                dsImp = null;
            }
        }

        private static DataSet ReadData(string ph, string ct, string phWhere, string ctWhere, string qtyField, string ph2, string ct2, string phWhere2, string ctWhere2, string qtyField2, string sttRecField, string lnField, string extraSelect, string extraJoin)
        {
            // Columns of the source line table; so_luong becomes the quantity still open, and
            // so_ct, ngay_ct, ten_vt come from the header and the item list when the lines lack them.
            DataTable cols = Public.cn.Query("SELECT column_name::text FROM information_schema.columns WHERE table_schema = current_schema() AND table_name = @p0 ORDER BY ordinal_position", ct.ToLower());
            // Names are looked up in lower case, since information_schema stores unquoted
            // identifiers that way.
            HashSet<string> own = new HashSet<string>(cols.Rows.Cast<DataRow>().Select(r => (string)r[0]));
            HashSet<string> skip = new HashSet<string> { "so_luong" };
            foreach (string s in (extraSelect ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // The last word is taken as the output name, and any table prefix is dropped. For
                // example, "b.ma_lo AS lo" gives "lo" and "b.ma_lo" gives "ma_lo". The matching
                // column of a is then skipped, so the result has no duplicate names.
                string n = s.Trim().Split(' ').Last();
                skip.Add(n.Substring(n.LastIndexOf('.') + 1).ToLower());
            }
            // If a line's own quantity is 10 and later lines took 4, then so_luong is 6, sl_goc is
            // 10 and sl_da_nhap is 4. With no later lines, coalesce keeps the full 10 open.
            string open = "a." + qtyField + " - coalesce(r_.sl_da_nhap, 0)";
            string select = "0 AS tag, " + open + " AS so_luong, a." + qtyField + " AS sl_goc, coalesce(r_.sl_da_nhap, 0) AS sl_da_nhap";
            select += own.Contains("so_ct") ? "" : ", h_.so_ct";
            select += own.Contains("ngay_ct") ? "" : ", h_.ngay_ct";
            select += own.Contains("ten_vt") ? "" : ", v_.ten_vt";
            foreach (string c in own.Where(c => !skip.Contains(c)))
            {
                select += ", a." + c;
            }
            if (!string.IsNullOrEmpty(extraSelect))
            {
                select += ", " + extraSelect;
            }
            // The lateral subquery sums qtyField2 over the later lines whose sttRecField and
            // lnField point at this line. LEFT JOIN … ON true keeps lines that have no match. The
            // final condition drops lines that have been taken fully or more than fully.
            string sql = "SELECT " + select
                + " FROM (SELECT * FROM " + ct + " WHERE " + ctWhere + ") a"
                + " JOIN (SELECT * FROM " + ph + " WHERE " + phWhere + ") h_ ON h_.stt_rec = a.stt_rec"
                + " LEFT JOIN dmvt v_ ON v_.ma_vt = a.ma_vt "
                + extraJoin
                + " LEFT JOIN LATERAL (SELECT sum(d_." + qtyField2 + ") AS sl_da_nhap"
                + " FROM (SELECT * FROM " + ct2 + " WHERE " + ctWhere2 + ") d_"
                + " JOIN (SELECT * FROM " + ph2 + " WHERE " + phWhere2 + ") p_ ON p_.stt_rec = d_.stt_rec"
                + " WHERE d_." + sttRecField + " = a.stt_rec AND d_." + lnField + " = a.ln) r_ ON true"
                + " WHERE h_.ngay_ct BETWEEN @p0 AND @p1 AND h_.ma_kh = @p2 AND " + open + " > 0"
                + " ORDER BY h_.so_ct, a.stt_rec, a.ln";
            DataTable lines = Public.cn.Query(sql, DfDFrom.Date, DfDTo.Date, DfMa_kh ?? "");
            // Headers are read only for vouchers that still have an open line. With no open lines
            // the array is empty and "ph" comes back empty.
            string[] ids = lines.Rows.Cast<DataRow>().Select(r => (string)r["stt_rec"]).Distinct().ToArray();
            DataTable heads = Public.cn.Query("SELECT 0 AS tag, h_.*, k_.ten_kh FROM " + ph + " h_ LEFT JOIN dmkh k_ ON k_.ma_kh = h_.ma_kh"
                + " WHERE h_.stt_rec = ANY(@p0) ORDER BY h_.so_ct, h_.stt_rec", (object)ids);
            lines.TableName = "ct";
            heads.TableName = "ph";
            DataSet ds = new DataSet();
            ds.Tables.Add(lines);
            ds.Tables.Add(heads);
            // The false argument adds the relation without building unique or foreign-key
            // constraints on the two tables.
            ds.Relations.Add("ph_ct", ds.Tables["ph"].Columns["stt_rec"], ds.Tables["ct"].Columns["stt_rec"], false);
            return ds;
        }

        // Rows still in edit in the grids are committed; headers take the tag of their lines;
        // dvImp and dvImp1 then show only what is ticked. False when nothing is.
        private static bool TakeTicked()
        {
            dsImp.AcceptChanges();
            foreach (DataRow h in dsImp.Tables["ph"].Rows)
            {
                // A header that was ticked whole but then had every line cleared one by one ends
                // up at 0.
                h["tag"] = h.GetChildRows("ph_ct").Any(r => Public.Get_Int(r["tag"]) != 0) ? 1 : 0;
            }
            dvImp.RowFilter = "tag <> 0";
            // This filter replaces the per-header stt_rec filter that ShowLines set, so dvImp1 now
            // holds the ticked lines of every header.
            dvImp1.RowFilter = "tag <> 0";
            return dvImp.Count > 0;
        }

        // Ticking or clearing a header does the same to all its lines.
        private static void PhTagChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Column.ColumnName == "tag")
            {
                foreach (DataRow r in e.Row.GetChildRows("ph_ct"))
                {
                    // These assignments raise ColumnChanged on the "ct" table, not on "ph", so
                    // this handler does not fire again for them.
                    r["tag"] = e.ProposedValue;
                }
            }
        }

        // The picker: headers above, the lines of the current header below; Space toggles the tag
        // of the current row.
        private class frmGetData : System.Windows.Forms.Form
        {
            private FAGrid grdPh = new FAGrid();
            private FAGrid grdCt = new FAGrid();
            private CurrencyManager cmPh;
            private CurrencyManager cmCt;
            private string gridId;

            public frmGetData(string gridId)
            {
                this.gridId = gridId;
                bool v = Public.M_LAN == "V";
                Text = v ? "Chọn dữ liệu" : "Select data";
                Size = new Size(900, 600);
                StartPosition = FormStartPosition.CenterParent;
                Button btnOk = new Button { Text = v ? "Nhận" : "OK", DialogResult = DialogResult.OK };
                Button btnCancel = new Button { Text = v ? "Hủy" : "Cancel", DialogResult = DialogResult.Cancel };
                FlowLayoutPanel pnl = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
                // Right-to-left flow puts Cancel, which is added first, at the right edge, with OK
                // to its left.
                pnl.Controls.AddRange(new System.Windows.Forms.Control[] { btnCancel, btnOk });
                grdPh.Dock = DockStyle.Top;
                grdPh.Height = 220;
                grdCt.Dock = DockStyle.Fill;
                // Docking is laid out from the last control added: the panel takes the bottom,
                // grdPh the top, and grdCt fills what is left.
                Controls.AddRange(new System.Windows.Forms.Control[] { grdCt, grdPh, pnl });
                AcceptButton = btnOk;
                CancelButton = btnCancel;
            }

            protected override void OnLoad(EventArgs e)
            {
                grdPh.SetDataBinding(dvImp, null);
                grdPh.SetGridDefine("GetDataPH");
                grdPh.AllowEditing = true;
                grdCt.SetDataBinding(dvImp1, null);
                grdCt.SetGridDefine(gridId);
                grdCt.AllowEditing = true;
                // These are the form's own managers for the views bound above. Their positions
                // follow the current row of each grid.
                cmPh = (CurrencyManager)BindingContext[dvImp];
                cmCt = (CurrencyManager)BindingContext[dvImp1];
                cmPh.PositionChanged += delegate { ShowLines(); };
                grdPh.KeyUp += delegate (object s, KeyEventArgs k) { if (k.KeyCode == Keys.Space) Toggle(cmPh); };
                grdCt.KeyUp += delegate (object s, KeyEventArgs k) { if (k.KeyCode == Keys.Space) Toggle(cmCt); };
                ShowLines();
                base.OnLoad(e);
            }

            private void ShowLines()
            {
                // Quotes inside stt_rec are doubled to fit the RowFilter string literal. With no
                // current header, no lines are shown.
                dvImp1.RowFilter = cmPh.Position < 0 ? "1 = 0"
                    : "stt_rec = '" + Public.Get_String(((DataRowView)cmPh.Current)["stt_rec"]).Replace("'", "''") + "'";
            }

            private static void Toggle(CurrencyManager cm)
            {
                if (cm.Position >= 0)
                {
                    DataRowView r = (DataRowView)cm.Current;
                    // Any nonzero tag becomes 0 and 0 becomes 1. On a header row the change
                    // reaches PhTagChanged, which gives all its lines the same value.
                    r["tag"] = Public.Get_Int(r["tag"]) == 0 ? 1 : 0;
                    r.EndEdit();
                }
            }
        }
    }
}
