using System.Data;
using FA.Global;

namespace MgBatch
{
    /// <summary>
    /// Lots of the voucher lines: the lines grid (gridid) and the lot rows of the current line (grididCt).
    /// A new lot row takes the line's item, unit, price and the quantity not yet in a lot; OK works out
    /// the amounts of each row from its price.
    /// </summary>
    public class frmDetail : MgSerial.DetailForm
    {
        public static char M_MODE;
        public static DataView dv;
        public static DataView dvCt;
        public static string gridid;
        public static string grididCt;

        public frmDetail()
            : base(dv, dvCt, gridid, grididCt, M_MODE, Public.M_LAN == "E" ? "Lots" : "Số lô")
        {
        }

        protected override void NewRow(DataRow dr)
        {
            base.NewRow(dr);
            foreach (string field in new string[] { "he_so", "gia_nt", "gia", "po_khsx", "dau_tuan" })
            {
                dr[field] = line[field];
            }
            dr["so_luong"] = line["t_opened"];
        }

        protected override void Count()
        {
            MgBatch.Count(dvLines.Table, dvRows.Table);
        }

        protected override void Accept()
        {
            foreach (DataRow dr in dvRows.Table.Select())
            {
                decimal so_luong = Public.Get_Decimal(dr["so_luong"]);
                dr["tien_nt"] = FA.Global.Math.Round(so_luong * Public.Get_Decimal(dr["gia_nt"]), Options.Int("M_ROUND_TIEN_NT"));
                dr["tien"] = FA.Global.Math.Round(so_luong * Public.Get_Decimal(dr["gia"]), Options.Int("M_ROUND_TIEN"));
            }
            base.Accept();
        }
    }
}
