/*
 * After the date field validates, it looks up the latest ph94 date for the same ma_kh and warns,
 * refocusing the field, when the entered date is earlier; disposal also releases designer
 * components.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using C1.Win.C1FlexGrid;
using FA.Global;
using FA.Form.Control;
using C1.Win.C1Input;

namespace voucher
{
    /// <summary>
    /// Form nhập phiếu
    /// </summary>
    public partial class voucher : FA.Form.Control.FAForm
    {
        private void txtNgay_Ct_Validated(object sender, EventArgs e)
        {
            string ma_kh = Public.Get_String(txtMa_Kh.Value);
            DateTime ngay_ct = Public.Get_DateTime(txtNgay_Ct.Value);

            // Kiểm tra ngày ct
            DateTime ngay_ct_last = Public.Get_DateTime(Sql.SQLExecuteScalar(Public.cn, "select max(ngay_ct) from ph94 where ma_kh = '" + ma_kh.Replace("'", "''") + "'"));
            // Equal dates pass, so only a strictly earlier date triggers the warning, e.g. 01/03
            // against 05/03.
            int so_sanh = DateTime.Compare(ngay_ct, ngay_ct_last);
            if (so_sanh < 0)
            {
                Msg.Alert("Ngày hạch toán không nhỏ hơn " + Public.Convert_to_vi_VN(ngay_ct_last));
                // Validated cannot cancel, so the entered value stays; focus only returns.
                txtNgay_Ct.Focus();
            }
        }

         protected override void Dispose(bool disposing)
        {
            // components is null when the designer added none.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
