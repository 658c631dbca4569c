/*
 * Sets up a voucher form's currency layout, fills defaults for a new voucher, and checks whether
 * an existing voucher may be edited. The shared state is the header row drvPh, the form
 * frmVoucher, the detail grids in ListGridDetails and the Defaults object. ApplyCurrencyVisibility
 * compares the header's ma_nt with option M_MA_NT0. It then sets styles, captions, formats and
 * visibility one way or the other for three grids and the total fields. AddNew and Edit both
 * rebuild Defaults from the header's ma_dvcs and Ma_Ct. Edit runs its status SQL only after every
 * check passes.
 */
using System;
using System.Windows.Forms;
using System.Data;
using FA.Global;
using FA.Form.Control;
using voucherlib;
using solib;
using Processlib;
using static voucherlib.voucherlib;
using Message = FA.Global.Message;

namespace voucher
{
    public partial class voucher : FAForm
    {
        public void ApplyCurrencyVisibility()
        {
            // Nothing is changed when drvPh is null or cmPh is empty, so the form keeps whatever
            // layout it had before.
            if (drvPh != null && cmPh.Count > 0)
            {
                // The base-currency branch disables txtTy_Gia, gives the _nt columns the GIA/TIEN
                // styles, and hides their paired columns and total boxes. Every setting made here
                // is set the opposite way in the else branch, so calling this again after ma_nt
                // changes switches the layout fully in either direction.
                if (Public.Get_String(drvPh["ma_nt"]) == Options.Str("M_MA_NT0"))
                {

                    (frmVoucher as voucher).txtTy_Gia.Enabled = false;
                    // Captions in this branch are the plain message text with no currency code,
                    // unlike the else branch, which adds Ma_Nt.
                    ListGridDetails[0].Cols["gia_mua_nt"].Style = ListGridDetails[0].Styles["GIA"];
                    ListGridDetails[0].Cols["gia_mua_nt"].Caption = Message.Str("024");
                    ListGridDetails[0].Cols["tien_mua_nt"].Style = ListGridDetails[0].Styles["TIEN"];
                    ListGridDetails[0].Cols["tien_mua_nt"].Caption = Message.Str("018");
                    ListGridDetails[0].Cols["gia_nt0"].Style = ListGridDetails[0].Styles["GIA"];
                    ListGridDetails[0].Cols["gia_nt0"].Caption = Message.Str("032");
                    ListGridDetails[0].Cols["tien_nt0"].Style = ListGridDetails[0].Styles["TIEN"];
                    ListGridDetails[0].Cols["tien_nt0"].Caption = Message.Str("018");
                    ListGridDetails[0].Cols["nk_nt"].Style = ListGridDetails[0].Styles["TIEN"];
                    ListGridDetails[0].Cols["nk_nt"].Caption = Message.Str("052");
                    ListGridDetails[0].Cols["cp_nt"].Style = ListGridDetails[0].Styles["TIEN"];
                    ListGridDetails[0].Cols["cp_nt"].Caption = Message.Str("037");
                    ListGridDetails[0].Cols["ck_nt"].Style = ListGridDetails[0].Styles["TIEN"];
                    ListGridDetails[0].Cols["ck_nt"].Caption = Message.Str("039");
                    // ck_nt2 only has its style switched, in both branches; its caption is never
                    // set here.
                    ListGridDetails[0].Cols["ck_nt2"].Style = ListGridDetails[0].Styles["TIEN"];
                    ListGridDetails[0].Cols["thue_nt"].Style = ListGridDetails[0].Styles["TIEN"];
                    ListGridDetails[0].Cols["thue_nt"].Caption = Message.Str("041");

                    // These columns hold the second amount beside each _nt column and only make
                    // sense when it differs from the foreign amount, so they are hidden here.
                    ListGridDetails[0].Cols["tien0"].Visible = false;
                    ListGridDetails[0].Cols["gia0"].Visible = false;
                    ListGridDetails[0].Cols["nk"].Visible = false;
                    ListGridDetails[0].Cols["cp"].Visible = false;
                    ListGridDetails[0].Cols["ck"].Visible = false;
                    ListGridDetails[0].Cols["thue"].Visible = false;

                    // Grids 1 and 2 take their styles from grid 0's Styles collection, so those
                    // named styles must exist on grid 0.
                    ListGridDetails[1].Cols["tien_cp_nt"].Style = ListGridDetails[0].Styles["TIEN"];
                    ListGridDetails[1].Cols["tien_cp_nt"].Caption = Message.Str("037");
                    ListGridDetails[1].Cols["tien_cp"].Visible = false;

                    ListGridDetails[2].Cols["tien_ck_nt"].Style = ListGridDetails[0].Styles["TIEN"];
                    ListGridDetails[2].Cols["tien_ck_nt"].Caption = Message.Str("039");
                    ListGridDetails[2].Cols["tien_ck"].Visible = false;

                    (frmVoucher as voucher).txtT_tien_mua_nt.CustomFormat = Options.Str("FORMAT_TIEN");
                    (frmVoucher as voucher).txtT_tien_mua.Visible = false;

                    (frmVoucher as voucher).txtT_Tien_Nt0.CustomFormat = Options.Str("FORMAT_TIEN");
                    (frmVoucher as voucher).txtT_Tien0.Visible = false;

                    (frmVoucher as voucher).txtT_Cp_Nt.CustomFormat = Options.Str("FORMAT_TIEN");
                    (frmVoucher as voucher).txtT_Cp.Visible = false;

                    (frmVoucher as voucher).txtT_thue_nt.CustomFormat = Options.Str("FORMAT_TIEN");
                    (frmVoucher as voucher).txtT_thue.Visible = false;
                    (frmVoucher as voucher).txtT_ck_nt.CustomFormat = Options.Str("FORMAT_TIEN");
                    (frmVoucher as voucher).txtT_ck.Visible = false;

                    (frmVoucher as voucher).txtT_Tien_Nt.CustomFormat = Options.Str("FORMAT_TIEN");
                    (frmVoucher as voucher).txtT_Tien.Visible = false;

                    (frmVoucher as voucher).txtT_Tt_Nt.CustomFormat = Options.Str("FORMAT_TIEN");
                    (frmVoucher as voucher).txtT_Tt.Visible = false;

                    (frmVoucher as voucher).txtT_Nk_Nt.CustomFormat = Options.Str("FORMAT_TIEN");
                    (frmVoucher as voucher).txtT_Nk.Visible = false;

                }
                else
                {

                    (frmVoucher as voucher).txtTy_Gia.Enabled = true;
                    // The foreign-currency branch builds captions in two ways. Some append Ma_Nt
                    // to the message, and others put Ma_Nt in place of a "{0}" placeholder. With
                    // Ma_Nt "USD", message "024" becomes its text followed directly by "USD", with
                    // no separator added.
                    ListGridDetails[0].Cols["gia_mua_nt"].Style = ListGridDetails[0].Styles["GIA_NT"];
                    ListGridDetails[0].Cols["gia_mua_nt"].Caption = Message.Str("024") + Ma_Nt;
                    ListGridDetails[0].Cols["tien_mua_nt"].Style = ListGridDetails[0].Styles["TIEN_NT"];
                    ListGridDetails[0].Cols["tien_mua_nt"].Caption = Message.Str("018") + Ma_Nt;
                    ListGridDetails[0].Cols["gia_nt0"].Style = ListGridDetails[0].Styles["GIA_NT"];
                    // Replace only has an effect if message "033" contains "{0}"; if it doesn't,
                    // the caption shows no currency code at all.
                    ListGridDetails[0].Cols["gia_nt0"].Caption = Message.Str("033").Replace("{0}", Ma_Nt);
                    ListGridDetails[0].Cols["tien_nt0"].Style = ListGridDetails[0].Styles["TIEN_NT"];
                    ListGridDetails[0].Cols["tien_nt0"].Caption = Message.Str("019").Replace("{0}", Ma_Nt);
                    ListGridDetails[0].Cols["nk_nt"].Style = ListGridDetails[0].Styles["TIEN_NT"];
                    ListGridDetails[0].Cols["nk_nt"].Caption = Message.Str("052") + Ma_Nt;
                    ListGridDetails[0].Cols["cp_nt"].Style = ListGridDetails[0].Styles["TIEN_NT"];
                    ListGridDetails[0].Cols["cp_nt"].Caption = Message.Str("036").Replace("{0}", Ma_Nt);
                    ListGridDetails[0].Cols["ck_nt"].Style = ListGridDetails[0].Styles["TIEN_NT"];
                    ListGridDetails[0].Cols["ck_nt"].Caption = Message.Str("038").Replace("{0}", Ma_Nt);
                    ListGridDetails[0].Cols["ck_nt2"].Style = ListGridDetails[0].Styles["TIEN_NT"];
                    ListGridDetails[0].Cols["thue_nt"].Style = ListGridDetails[0].Styles["TIEN_NT"];
                    ListGridDetails[0].Cols["thue_nt"].Caption = Message.Str("040").Replace("{0}", Ma_Nt);

                    // The paired columns are shown again here and their captions are reset. A
                    // caption set elsewhere would otherwise stay after the base-currency branch
                    // had hidden the column.
                    ListGridDetails[0].Cols["tien0"].Visible = true;
                    ListGridDetails[0].Cols["tien0"].Caption = Message.Str("018");
                    ListGridDetails[0].Cols["nk"].Visible = true;
                    ListGridDetails[0].Cols["nk"].Caption = Message.Str("052");
                    ListGridDetails[0].Cols["gia0"].Visible = true;
                    ListGridDetails[0].Cols["gia0"].Caption = Message.Str("032");
                    ListGridDetails[0].Cols["cp"].Visible = true;
                    ListGridDetails[0].Cols["cp"].Caption = Message.Str("037");
                    ListGridDetails[0].Cols["ck"].Visible = true;
                    ListGridDetails[0].Cols["ck"].Caption = Message.Str("039");
                    ListGridDetails[0].Cols["thue"].Visible = true;
                    ListGridDetails[0].Cols["thue"].Caption = Message.Str("041");

                    // The chart of grid 1 follows the same pattern: its _nt column is switched to
                    // the TIEN_NT style, and the paired column becomes visible.
                    ListGridDetails[1].Cols["tien_cp_nt"].Style = ListGridDetails[0].Styles["TIEN_NT"];
                    ListGridDetails[1].Cols["tien_cp_nt"].Caption = Message.Str("036").Replace("{0}", Ma_Nt);
                    ListGridDetails[1].Cols["tien_cp"].Visible = true;
                    ListGridDetails[1].Cols["tien_cp"].Caption = Message.Str("037");

                    // Grid 2 is handled like grid 1, using messages 038 and 039 in place of 036
                    // and 037.
                    ListGridDetails[2].Cols["tien_ck_nt"].Style = ListGridDetails[0].Styles["TIEN_NT"];
                    ListGridDetails[2].Cols["tien_ck_nt"].Caption = Message.Str("038").Replace("{0}", Ma_Nt);
                    ListGridDetails[2].Cols["tien_ck"].Visible = true;
                    ListGridDetails[2].Cols["tien_ck"].Caption = Message.Str("039");

                    (frmVoucher as voucher).txtT_tien_mua_nt.CustomFormat = Options.Str("FORMAT_TIEN_NT");
                    (frmVoucher as voucher).txtT_tien_mua.Visible = true;

                    (frmVoucher as voucher).txtT_Tien_Nt0.CustomFormat = Options.Str("FORMAT_TIEN_NT");
                    (frmVoucher as voucher).txtT_Tien0.Visible = true;

                    (frmVoucher as voucher).txtT_Cp_Nt.CustomFormat = Options.Str("FORMAT_TIEN_NT");
                    (frmVoucher as voucher).txtT_Cp.Visible = true;

                    (frmVoucher as voucher).txtT_Tien_Nt.CustomFormat = Options.Str("FORMAT_TIEN_NT");
                    (frmVoucher as voucher).txtT_Tien.Visible = true;

                    (frmVoucher as voucher).txtT_Tt_Nt.CustomFormat = Options.Str("FORMAT_TIEN_NT");
                    (frmVoucher as voucher).txtT_Tt.Visible = true;

                    (frmVoucher as voucher).txtT_ck_nt.CustomFormat = Options.Str("FORMAT_TIEN_NT");
                    (frmVoucher as voucher).txtT_ck.Visible = true;

                    (frmVoucher as voucher).txtT_thue_nt.CustomFormat = Options.Str("FORMAT_TIEN_NT");
                    (frmVoucher as voucher).txtT_thue.Visible = true;

                    (frmVoucher as voucher).txtT_Nk_Nt.CustomFormat = Options.Str("FORMAT_TIEN_NT");
                    (frmVoucher as voucher).txtT_Nk.Visible = true;

                }

            }
        }

        public void AddNew()
        {
            // Defaults is rebuilt from the current header's ma_dvcs, so drvPh must already hold
            // that unit before AddNew runs.
            Defaults = new VoucherDefault(Public.Get_String(drvPh["ma_dvcs"]), Ma_Ct);
            // The assignment is chained: the value goes into txtMa_Nx first, and the result of
            // that assignment is then stored in drvPh.
            drvPh["ma_nx"] = (frmVoucher as voucher).txtMa_Nx.Value = Defaults.ma_nx;

            // ma_gd is taken from the row as it already stands. It is used to look up its name and
            // is written back unchanged.
            int maGD = Public.Get_Int(drvPh["ma_gd"]);
            // ten_gd is read from dmmagd on the system connection, filtered by Ma_Ct (passed
            // through SqlText inside quotes) and maGD (an integer, unquoted).
            string tenGD = Public.Get_String(Sql.GetValue(Public.syscn, "dmmagd", "ten_gd", ("ma_ct = '" + SqlText(Ma_Ct) + "' AND ma_gd = " + maGD)));
            drvPh["ma_gd"] = (frmVoucher as voucher).txtMa_Gd.Value = maGD;
            drvPh["ten_gd"] = (frmVoucher as voucher).txtTen_gd.Value = tenGD;

            try
            {
                // A flag is set only when its static value equals 1. For any other value the
                // checkbox and the drvPh field are left as they were.
                if (static_cach_tinh_gv == 1)
                {
                    (frmVoucher as voucher).txtCach_tinh_gv.Checked = true;
                    drvPh["cach_tinh_gv"] = 1;
                }
                if (static_cach_tinh_ck == 1)
                {
                    (frmVoucher as voucher).txtCach_tinh_ck.Checked = true;
                    drvPh["cach_tinh_ck"] = 1;
                }

            }
            catch
            {
                // If anything inside the try throws, both flags are set to 0. This includes a flag
                // the try had already set to 1.
                drvPh["cach_tinh_gv"] = 0;
                drvPh["cach_tinh_ck"] = 0;
            }
        }

        /// <summary>
        /// Edit returns false on any refusal, and then the status SQL is never run. It returns true
        /// only after that SQL has executed.
        /// </summary>
        public bool Edit()
        {

            int is_edit = 0;
            // PoProcess fills is_edit as well as returning a result; the alert is shown only when
            // is_edit is 1. For any other value of is_edit the edit is refused without a message.
            if (!CheckEdit.PoProcess(curVoucherID, Ma_Ct, ref is_edit))
            {
                if (is_edit == 1)
                    Msg.Alert(Message.Str("M02"));
                // A failed PoProcess ends Edit before Defaults is rebuilt or the later checks run.
                return false;
            }
            // Defaults is rebuilt only for a voucher that passed PoProcess.
            Defaults = new VoucherDefault(Public.Get_String(drvPh["ma_dvcs"]), Ma_Ct);
            // KiemTraQC1 is checked before KiemTraRQ2, and only the first one that returns true
            // produces an alert. The text is Vietnamese when Public.M_LAN is exactly "V" and
            // English for any other value.
            if (KiemTraQC1())
            {
                string VNMess = "Phiếu đã có QC!";
                string ENMess = "This command: Have aready assembler.\n Please check again!";
                string Mess = Public.M_LAN == "V" ? VNMess : ENMess;
                Msg.Alert(Mess);
                return false;
            }
            // The second check shows a different Vietnamese text but the same English text as the
            // first check.
            if (KiemTraRQ2())
            {
                string VNMess = "Phiếu đã có xuất đổi trả lại nhà cung cấp!";
                string ENMess = "This command: Have aready assembler.\n Please check again!";
                string Mess = Public.M_LAN == "V" ? VNMess : ENMess;
                Msg.Alert(Mess);
                return false;
            }

            // A single batch makes three updatestatus calls. Each call passes a different pair of
            // tables and link columns, together with ph77/ct77, curVoucherID and the action 'DEL'.
            string sql = "" +
                "select updatestatus('ph94','ct94','sl_duyet','ph77','ct77','so_luong','stt_rec_po1','ln_po1','" + SqlText(curVoucherID) + "','DEL','3','4','2');" +
                "select updatestatus('ph96','ct96','so_luong','ph77','ct77','so_luong','stt_rec_vc','ln_vc','" + SqlText(curVoucherID) + "','DEL','2','3','1');" +
                "select updatestatus('phqc','ctqc','so_luong','ph77','ct77','so_luong','stt_rec_qc1','ln_qc1','" + SqlText(curVoucherID) + "','DEL','2','3','1');"
                ;
            // The batch runs on Public.cn, not on the system connection used in AddNew. It is
            // executed as a non-query, so any rows the selects return are discarded.
            Sql.SQLExecuteNonQuery(Public.cn, sql);
            return true;
        }
    }
}
