/*
 * Entry point that opens the connection, reads a voucher code and an optional record key from the
 * arguments, and checks login. It then builds a header filter, loads the voucher data through a
 * Poctpr1 business object and stores the objects in static fields of voucherlib. Those fields are
 * assigned before VoucherInit and frmVoucher_Init run, and the data views are set up after them.
 * The form then runs until closed.
 */
using System;
using FA.Business;
using FA.Global;
using voucherlib;

namespace voucher
{
    public class MainApp
    {
        [STAThread]
        static void Main(string[] args)
        {
            Public.CreateConnetion();
            Public.CreatePublic();
            voucherlib.voucherlib vlib = new voucherlib.voucherlib();
            string _ma_ct = "";
            string _stt_rec = "";
            // Two arguments give the voucher code then the record key, one gives only the code,
            // and any other count leaves both empty.
            if (args.Length == 2)
            {
                _stt_rec  = args[1];
                _ma_ct = args[0];
            }
            else if (args.Length == 1)
            {
                _stt_rec = "";
                _ma_ct = args[0];
            }

            System.Windows.Forms.Application.CurrentCulture = Public.ci;
            try
            {
                if (Security.isLogin())
                {
                    Public.SysID = "PRTran";
                    Message.InitMessage(Public.SysID); 
                    BusinessTier boVoucher = new FA.Business.Poctpr1();
                    boVoucher.PhOrder = voucherlib.voucherlib.PhOrderDefault;
                    boVoucher.CtOrder = voucherlib.voucherlib.CtOrderDefault;
                    string phwhere1 = "";
                    string lstBranch = SmRightsLib.VoucherRights.GetBranchRights();
                    if (_stt_rec != string.Empty)
                    {
                        // Single quotes are doubled before embedding, so a key like A'1 becomes
                        // A''1 inside the literal.
                        phwhere1 = string.Format("status <> '*' AND ma_ct = '{0}' AND stt_rec = '{1}'", _ma_ct.Replace("'", "''"), _stt_rec.Replace("'", "''"));
                        // A specific record is limited to the branches in the user's rights, not
                        // the session default unit.
                        phwhere1 += string.Format(" AND inlist(ma_dvcs,'{0}')", lstBranch);
                    }
                    else
                    {
                        phwhere1 = string.Format("status <> '*'  AND ma_ct = '{0}'", _ma_ct.Replace("'", "''"));
                        phwhere1 += string.Format(" AND ma_dvcs = '{0}'", Session.DfUnit);
                        // Users lacking the read right only load records whose user_id0 is their
                        // own id.
                        if (!Security.CheckRights("read"))
                        {
                            phwhere1 += string.Format(" AND user_id0 = {0}", Session.CurrUserId);
                        }
                    }

                    voucher frmVoucher = new voucher();
                    
                    DmCt boDmct = new DmCt(_ma_ct);
                    voucherlib.voucherlib.Ma_Ct = _ma_ct;
                    voucherlib.voucherlib.boDmct = boDmct;
                    voucherlib.voucherlib.boVoucher = boVoucher;

                    // The raw filter goes through GetPhWhere before it becomes the header filter.
                    boVoucher.PhWhere = voucherlib.voucherlib.GetPhWhere(phwhere1);
                    // First comes from the voucher type's M_Sl_Ct0 and is set before ReadData is
                    // called.
                    voucherlib.voucherlib.boVoucher.First = boDmct.M_Sl_Ct0;
                    voucherlib.voucherlib.dsVoucher = boVoucher.ReadData();

                    voucherlib.voucherlib.ListTableNames = new string[] { "ph77", "ct77", "ctcp30", "ctck30", "ctlo" };
                    voucherlib.voucherlib.frmVoucher = frmVoucher;
                    voucherlib.voucherlib.frmVoucherFirstControl = frmVoucher.txtMa_Kh;
                    voucherlib.voucherlib.vlib = vlib;
                    voucherlib.voucherlib.VoucherInit(true);
                    vlib.frmVoucher_Init(frmVoucher);
                    frmVoucher.Text = Message.Str("000");
                    // These views exist only after VoucherInit, so they are configured here rather
                    // than earlier.
                    voucherlib.voucherlib.ListDataViews[0].RowFilter = "status <> '*'";
                    voucherlib.voucherlib.ListDataViews[1].Sort = "stt_rec, ln";
                    voucherlib.voucherlib.ListDataViews[2].Sort = "stt_rec, ln";
                    IsInitComponent = true;
                    System.Windows.Forms.Application.Run(frmVoucher);
                    // Application.Run blocks until the form closes, so the connection is closed
                    // only afterwards; the catch block closes it on failure too.
                    Public.CloseConnection();
                }
            }
            catch (Exception ex)
            {
                Public.PrintError(ex);
                Public.CloseConnection();
            }
        }
        public static bool IsInitComponent = false;
    }
}
