/*
 * Adds static fields shared by every voucher form: an integer starting at 0, a false flag, and two
 * empty strings.
 */
using FA.Global;
using FA.Form.Control;

namespace voucher
{
    public partial class voucher : FAForm
    {
     #region "Variables declaration"



        public static int get_data_from = 0;

        public static bool importing = false;

        public static string ma_dvcs_loc = "";

        public static string ImportWarehouseCode = "";

        #endregion
    }
}
