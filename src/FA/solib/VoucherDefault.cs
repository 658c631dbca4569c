using System.Data;
using FA.Global;

namespace solib
{
    /// <summary>
    /// The defaults of a voucher type in a unit (dmctdf): offset account, discount and tax codes,
    /// and whether serial numbers must be complete before a save.
    /// </summary>
    public class VoucherDefault
    {
        public int check_seri;
        public string ma_ck = "";
        public string ma_nx = "";
        public string ma_thue = "";

        public VoucherDefault(string ma_dvcs, string ma_ct)
        {
            DataTable dt = Public.cn.Query("SELECT ma_nx, ma_ck, ma_thue, check_seri FROM dmctdf WHERE ma_ct = @p0 AND ma_dvcs = @p1", ma_ct, ma_dvcs);
            if (dt.Rows.Count == 0)
            {
                return;
            }
            DataRow dr = dt.Rows[0];
            ma_nx = Public.Get_String(dr["ma_nx"]);
            ma_ck = Public.Get_String(dr["ma_ck"]);
            ma_thue = Public.Get_String(dr["ma_thue"]);
            check_seri = Public.Get_Int(dr["check_seri"]);
        }
    }
}
