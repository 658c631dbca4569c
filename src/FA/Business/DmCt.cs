/*
 * Loads the dmct settings of one voucher code through Public.cn, and separately keeps dmct.so_ct
 * from falling behind the number of the voucher being saved. The constructor copies the first
 * matching row; an unknown code leaves every property at its default (null strings, zero numbers).
 * CheckSaveVoucher is static and works on the shared voucherlib header row and Ma_Ct.
 */
using System.Data;
using FA.Global;

namespace FA.Business
{
    // The dmct row of a voucher code.
    public class DmCt
    {
        public DmCt(string ma_ct)
        {
            DataTable dt = Public.cn.Query("SELECT * FROM dmct WHERE ma_ct = @p0", ma_ct ?? "");
            if (dt.Rows.Count == 0)
            {
                return;
            }
            DataRow dr = dt.Rows[0];
            M_Ct = Public.Get_String(dr["m_ct"]);
            M_Ngay_Ct = Public.Get_Int(dr["m_ngay_ct"]);
            M_Ph = Public.Get_String(dr["m_ph"]);
            M_Sl_Ct0 = Public.Get_Int(dr["m_sl_ct0"]);
            So_Lien = Public.Get_Int(dr["so_lien"]);
            Tieu_De_Ct = Public.Get_String(dr["tieu_de_ct"]);
            Tieu_De_Ct2 = Public.Get_String(dr["tieu_de_ct2"]);
        }

        // Raises dmct.so_ct of the current voucher code to the number of the voucher being saved.
        public static void CheckSaveVoucher()
        {
            int so_ct;
            // Runs only when a header row exists and its trimmed so_ct parses as an integer;
            // "so_ct < @p0" only ever raises the stored number, e.g. stored 12 and saved 9 keeps
            // 12, saved 15 sets 15.
            if (voucherlib.voucherlib.drvPh != null
                && int.TryParse(Public.Get_String(voucherlib.voucherlib.drvPh["so_ct"]).Trim(), out so_ct))
            {
                using (Npgsql.NpgsqlCommand cmd = Sql.Command(Public.cn, "UPDATE dmct SET so_ct = @p0 WHERE ma_ct = @p1 AND so_ct < @p0",
                                                              so_ct, voucherlib.voucherlib.Ma_Ct ?? ""))
                {
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public string M_Ct { get; set; }
        public int M_Ngay_Ct { get; set; }
        public string M_Ph { get; set; }
        public int M_Sl_Ct0 { get; set; }
        public int So_Lien { get; set; }
        public string Tieu_De_Ct { get; set; }
        public string Tieu_De_Ct2 { get; set; }
    }
}
