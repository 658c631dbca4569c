using System.Data;
using FA.Global;

namespace SmRightsLib
{
    public static class VoucherRights
    {
        // The units the logged-in user may open, as the comma list inlist(ma_dvcs, list) takes;
        // administrators get every unit.
        public static string GetBranchRights()
        {
            DataTable dt = Session.Is_Admin
                ? Public.cn.Query("SELECT ma_dvcs FROM dmdvcs ORDER BY ma_dvcs")
                : Public.syscn.Query("SELECT ma_dvcs FROM userunits WHERE user_id = @p0 ORDER BY ma_dvcs", Session.CurrUserId);
            string[] units = new string[dt.Rows.Count];
            for (int i = 0; i < units.Length; i++)
            {
                units[i] = Public.Get_String(dt.Rows[i]["ma_dvcs"]);
            }
            return string.Join(",", units);
        }
    }
}
