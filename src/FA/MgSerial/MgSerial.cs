using System;
using System.Collections.Generic;
using System.Data;
using FA.Global;

namespace MgSerial
{
    /// <summary>
    /// Serial numbers of the voucher lines whose item is kept by serial number (dmvt.seri_yn = 1), one
    /// serial number per unit of the line's quantity.
    /// </summary>
    public class MgSerial
    {
        /// <summary>
        /// Builds the dialog's data from the voucher lines (detail) and their serial rows (ct): "item", one
        /// row per serial-tracked line with t_opened = serial numbers still missing, and "seri", the line's
        /// serial numbers. Returns null when no line is serial tracked, or, in the check on Save (mode
        /// false), when none is missing.
        /// </summary>
        public static DataSet GetItemSeris(string ma_ct, DataView detail, DataView ct, bool mode)
        {
            List<string> tracked = Tracked("seri_yn", detail);
            DataSet ds = new DataSet();
            DataTable item = ds.Tables.Add("item");
            AddColumns(item, typeof(string), "stt_rec", "ma_vt", "ten_vt", "dvt", "ma_kho");
            AddColumns(item, typeof(int), "ln_item");
            AddColumns(item, typeof(decimal), "so_luong", "t_opened");
            DataTable seri = ds.Tables.Add("seri");
            AddColumns(seri, typeof(string), "stt_rec", "ma_vt", "dvt", "ma_kho", "so_seri_vt");
            AddColumns(seri, typeof(int), "ln_item");

            foreach (DataRowView dr in detail)
            {
                if (!tracked.Contains(Public.Get_String(dr["ma_vt"]))) continue;
                int ln = Public.Get_Int(dr["ln"]);
                item.Rows.Add(dr["stt_rec"], dr["ma_vt"], dr["ten_vt"], dr["dvt"], dr["ma_kho"], ln, Public.Get_Decimal(dr["so_luong"]), 0);
                foreach (DataRowView s in ct)
                {
                    if (Public.Get_Int(s["ln_item"]) == ln && Public.Get_String(s["so_seri_vt"]) != "")
                    {
                        seri.Rows.Add(dr["stt_rec"], dr["ma_vt"], dr["dvt"], dr["ma_kho"], s["so_seri_vt"], ln);
                    }
                }
            }
            Count(item, seri);
            if (item.Rows.Count == 0 || (!mode && item.Select("t_opened <> 0").Length == 0)) return null;
            return ds;
        }

        /// <summary>
        /// t_opened of each line: its quantity, rounded up, less the serial numbers typed for it.
        /// </summary>
        internal static void Count(DataTable item, DataTable seri)
        {
            foreach (DataRow dr in item.Rows)
            {
                int n = Public.Get_Int(seri.Compute("COUNT(ln_item)", "ln_item = " + dr["ln_item"] + " AND so_seri_vt <> ''"));
                dr["t_opened"] = Decimal.Ceiling(Public.Get_Decimal(dr["so_luong"])) - n;
            }
        }

        /// <summary>
        /// The item codes of the lines whose dmvt flag (seri_yn, lo_yn) is 1.
        /// </summary>
        internal static List<string> Tracked(string flag, DataView detail)
        {
            List<string> codes = new List<string>();
            foreach (DataRowView dr in detail) codes.Add(Public.Get_String(dr["ma_vt"]));
            DataTable dt = Public.cn.Query("SELECT ma_vt FROM dmvt WHERE " + flag + " = 1 AND ma_vt = ANY(@p0)", (object)codes.ToArray());
            List<string> list = new List<string>();
            foreach (DataRow dr in dt.Rows) list.Add((string)dr["ma_vt"]);
            return list;
        }

        /// <summary>
        /// Adds columns of one type; text columns default to "" and numbers to 0, as in the database.
        /// </summary>
        internal static void AddColumns(DataTable dt, Type type, params string[] names)
        {
            foreach (string name in names)
            {
                dt.Columns.Add(name, type).DefaultValue = type == typeof(string) ? (object)"" : type == typeof(DateTime) ? DBNull.Value : Convert.ChangeType(0, type);
            }
        }
    }
}
