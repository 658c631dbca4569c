using System.Data;
using FA.Global;

namespace polib
{
    public static class PoPrice
    {
        /// <summary>
        /// The prices of the latest other receipt line of the item in the unit: gia_mua2 the
        /// purchase price, gia_net2 the net price after discount; null when there is none.
        /// </summary>
        public static DataRowView GetLastPurchasePrice(string ma_dvcs, string ma_vt)
        {
            DataTable dt = Public.cn.Query(
                "SELECT d.gia_mua_nt AS gia_mua2, d.gia_nt0 AS gia_net2, h.ma_nt, h.ngay_ct, h.so_ct" +
                " FROM ct77 d JOIN ph77 h ON h.stt_rec = d.stt_rec" +
                " WHERE h.ma_dvcs = @p0 AND d.ma_vt = @p1 AND h.stt_rec <> @p2 AND h.status NOT IN ('0', '*')" +
                " ORDER BY h.ngay_ct DESC, h.so_ct DESC, d.ln DESC LIMIT 1",
                ma_dvcs, ma_vt, voucherlib.voucherlib.curVoucherID ?? "");
            return dt.Rows.Count == 0 ? null : dt.DefaultView[0];
        }
    }
}
