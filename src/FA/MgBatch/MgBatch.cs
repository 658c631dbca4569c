using System;
using System.Collections.Generic;
using System.Data;
using FA.Global;

namespace MgBatch
{
    /// <summary>
    /// Lots (and bin locations) of the voucher lines whose item is kept by lot (dmvt.lo_yn = 1); the lot
    /// quantities of a line add up to the line's quantity.
    /// </summary>
    public class MgBatch
    {
        /// <summary>
        /// Builds the dialog's data from the voucher lines (detail) and their lot rows (ct): "item", one row
        /// per lot-tracked line with t_opened = quantity not yet in a lot, and "batch", the line's lot rows.
        /// Returns null when no line is lot tracked, or, in the check on Save (mode false), when every
        /// line's quantity is in lots.
        /// </summary>
        public static DataSet GetItemBatch(string ma_ct, DataView detail, DataView ct, bool mode)
        {
            List<string> tracked = MgSerial.MgSerial.Tracked("lo_yn", detail);
            DataSet ds = new DataSet();
            DataTable item = ds.Tables.Add("item");
            MgSerial.MgSerial.AddColumns(item, typeof(string), "stt_rec", "ma_vt", "ten_vt", "dvt", "ma_kho", "po_khsx", "dau_tuan");
            MgSerial.MgSerial.AddColumns(item, typeof(int), "ln_item");
            MgSerial.MgSerial.AddColumns(item, typeof(decimal), "he_so", "so_luong", "gia_nt", "gia", "t_opened");
            DataTable batch = ds.Tables.Add("batch");
            MgSerial.MgSerial.AddColumns(batch, typeof(string), "stt_rec", "ma_kho", "ma_vt", "ma_lo", "po_khsx", "dau_tuan", "dvt", "ma_vi_tri");
            MgSerial.MgSerial.AddColumns(batch, typeof(int), "ln_item");
            MgSerial.MgSerial.AddColumns(batch, typeof(decimal), "he_so", "so_luong", "gia_nt", "gia", "tien_nt", "tien");
            MgSerial.MgSerial.AddColumns(batch, typeof(DateTime), "ngay_bdsd", "ngay_hhsd", "ngay_sx");

            foreach (DataRowView dr in detail)
            {
                if (!tracked.Contains(Public.Get_String(dr["ma_vt"]))) continue;
                int ln = Public.Get_Int(dr["ln"]);
                DataRow r = item.NewRow();
                foreach (DataColumn c in item.Columns)
                {
                    if (c.ColumnName != "t_opened") r[c] = c.ColumnName == "ln_item" ? ln : dr[c.ColumnName];
                }
                item.Rows.Add(r);
                foreach (DataRowView s in ct)
                {
                    if (Public.Get_Int(s["ln_item"]) != ln) continue;
                    DataRow b = batch.NewRow();
                    foreach (DataColumn c in batch.Columns)
                    {
                        // The item, warehouse, unit and price are the line's.
                        b[c] = s[c.ColumnName];
                        if (Array.IndexOf(new string[] { "stt_rec", "ma_vt", "ma_kho", "dvt", "he_so", "gia_nt", "gia" }, c.ColumnName) >= 0) b[c] = dr[c.ColumnName];
                    }
                    batch.Rows.Add(b);
                }
            }
            Count(item, batch);
            if (item.Rows.Count == 0 || (!mode && item.Select("t_opened <> 0").Length == 0)) return null;
            return ds;
        }

        /// <summary>
        /// t_opened of each line: its quantity less the quantity of its rows that name a lot or a location.
        /// </summary>
        internal static void Count(DataTable item, DataTable batch)
        {
            foreach (DataRow dr in item.Rows)
            {
                decimal n = Public.Get_Decimal(batch.Compute("SUM(so_luong)", "ln_item = " + dr["ln_item"] + " AND (ma_lo <> '' OR ma_vi_tri <> '')"));
                dr["t_opened"] = Public.Get_Decimal(dr["so_luong"]) - n;
            }
        }
    }
}
