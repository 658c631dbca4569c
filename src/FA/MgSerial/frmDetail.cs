using System.Data;
using FA.Global;

namespace MgSerial
{
    /// <summary>
    /// Serial numbers of the voucher lines: the lines grid (gridid) and the serial numbers of the current
    /// line (grididCt), one per unit.
    /// </summary>
    public class frmDetail : DetailForm
    {
        public static char M_MODE;
        public static DataView dv;
        public static DataView dvCt;
        public static string gridid;
        public static string grididCt;
        public static int ma_gd;

        public frmDetail()
            : base(dv, dvCt, gridid, grididCt, M_MODE, Public.M_LAN == "E" ? "Serial numbers" : "Số serial")
        {
        }

        protected override void Count()
        {
            MgSerial.Count(dvLines.Table, dvRows.Table);
        }
    }
}
