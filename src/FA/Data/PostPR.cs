/*
 * Posts the current voucher by running the database function postpr. If that fails, the user is
 * asked with the M_SURE_POST message: OK makes Post return false, while Cancel, the default
 * button, returns true just as a successful post does.
 */
using System.Windows.Forms;
using Microsoft.VisualBasic;
using C1.Win.C1FlexGrid;
using FA.Data;
using Npgsql;
using NpgsqlTypes;
using FA.Global;

namespace FA.Data
{
    public class PostPR : DataTier
    {
        public PostPR(string tablename)
            : base(tablename)
        {
        }

        /// <summary>
        /// Left empty, because posting runs through Sql.SQLExecute and not through a data adapter.
        /// </summary>
        protected override void ConstructDataAdapter()
        {
        }

        public static bool Post()
        {
            if (!Sql.SQLExecute(FA.Global.Public.cn, string.Format("SELECT postpr('{0}')", voucherlib.voucherlib.curVoucherID)))
            {
                DialogResult result = MessageBox.Show(FA.Global.Options.Str("M_SURE_POST"), "Save Error", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2);
                if (result == DialogResult.OK)
                    return false;
            }
            
            return true;
        }
    }
}
