/*
 * Save and delete handling for a stock receipt voucher: each method checks the edited voucher
 * against the database and aborts with an alert, returning false, on the first rule that fails.
 * Both read and write shared state on voucherlib: the current voucher id, the header row, the mode
 * flag (set to 'U' after a save or a confirmed delete), the detail tables and views, and the
 * form's action combo and date box. Save compares the quantities saved in ct77 and ctlo with the
 * in-memory ones, and checks each reduction against stock at the voucher date and at today. It
 * then validates every detail line, serials and batches before SaveData persists the data set.
 * Delete runs similar stock checks on the quantities it would remove, then blocks on dependent
 * documents, asks for confirmation and updates the linked documents' status before removing the
 * header row.
 */
using System;
using System.IO.Ports;
using System.Data;
using FA.Form.Control;
using FA.Global;
using C1.Win.C1FlexGrid;
using C1.Win.C1List;
using C1.Win.C1Input;
using Npgsql;
using solib;
using voucherlib;
using System.Data.OleDb;

namespace voucher
{
    public partial class voucher : FAForm
    {
        /// <summary>
        /// Returns true only when every check passes and SaveData reports at least one affected
        /// record; an alert or notification is shown before each false return.
        /// </summary>
        public bool Save()
        {
            #region input

            // Only a new voucher takes its header status from the action combo; an edited voucher
            // keeps its stored status.
            if (voucherlib.voucherlib.M_MODE == 'A')
            {
                voucherlib.voucherlib.drvPh["status"] = (voucherlib.voucherlib.frmVoucher as voucher).cboAction.SelectedValue.Get_Char();
            }

            // The same combo value as an int drives the stock checks below: when it is 0, the new
            // quantities are treated as 0, so the whole saved quantity is checked as a reduction.
            int wait_cs = (voucherlib.voucherlib.frmVoucher as voucher).cboAction.SelectedValue.Get_Int();

            // Moves each detail grid's selection to cell (1,1); any exception, for example on a
            // grid without that cell, is swallowed so the loop reaches every grid.
            for (int j = 0; j < voucherlib.voucherlib.ListGridDetails.Length; j++)
            {
                try
                {
                    voucherlib.voucherlib.ListGridDetails[j].Select(1, 1);
                }
                catch { }
            }

            // CheckRowColEmpty reports its own failures, so false here just stops the save.
            if (!voucherlib.voucherlib.CheckRowColEmpty()) return false;

            // The cost lines in ListDataTables[2] for this voucher must sum to the header t_cp
            // once rounded to M_ROUND_TIEN digits; e.g. 1000.004 against 1000 with 2 digits rounds
            // to 0 and passes, while 1000.01 fails with message 207.
            decimal tien_cp = voucherlib.voucherlib.ListDataTables[2].Compute("SUM(tien_cp)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'").Get_Decimal();
            decimal t_cp = voucherlib.voucherlib.drvPh["t_cp"].Get_Decimal();
            if (FA.Global.Math.Round(t_cp - tien_cp, Options.Int("M_ROUND_TIEN")) != 0)
            {
                Msg.Alert(Message.Str("207"));
                return false;
            }

            // Loads the ct77 rows as stored in the database, before this save, so that the stored
            // quantities can be compared with the edited ones.
            DataSet ds = new DataSet("ct77_old");
            string sql = "select * from ct77 where stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'";
            Sql.SQLRetrieve(Public.cn, sql, "ct77_old", ref ds);
            DataTable dtct77_old = ds.Tables["ct77_old"];

            // Each stored row is checked once, so a line that is new in memory takes no part in
            // this stock check.
            foreach (DataRow dr_old in dtct77_old.Rows)
            {
                string ma_vt = dr_old["ma_vt"].Get_String();
                string ma_kho = dr_old["ma_kho"].Get_String();
                DateTime ngay_ct = (voucherlib.voucherlib.frmVoucher as voucher).txtNgay_Lct.Value.Get_DateTime();
                // Sums so_luong1 over all in-memory lines of this voucher with the same item and
                // warehouse, so several lines for one pair are checked as one total.
                decimal sl77 = voucherlib.voucherlib.ListDataTables[1].Compute("sum(so_luong1)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "' AND ma_vt = '" + ma_vt + "' AND ma_kho = '" + ma_kho + "'").Get_Decimal();

                // A stored ctlo row for this voucher and item switches on the per-lot check; with
                // no lot rows only the item-level check below runs.
                bool is_ctlo = Public.cn.SQLExecuteScalar("select 1 from ctlo where stt_rec = '" + voucherlib.voucherlib.curVoucherID + "' and ma_vt = '" + ma_vt + "'").Get_Bool();
                String _SQLStringlo1 = String.Empty;
                String _SQLStringlo2 = String.Empty;
                if (is_ctlo)
                {
                    DataSet dsctlo = new DataSet("ctlo");
                    string sqlCtlo = "select * from ctlo where stt_rec = '" + voucherlib.voucherlib.curVoucherID + "' and ma_vt = '" + ma_vt + "'";
                    Sql.SQLRetrieve(Public.cn, sqlCtlo, "ctlo", ref dsctlo);
                    DataTable dtctlo = dsctlo.Tables["ctlo"];
                    foreach (DataRow dr_Ct in dtctlo.Rows)
                    {
                        var ma_lo = dr_Ct["ma_lo"].Get_String();
                        DataView dve = new DataView(voucherlib.voucherlib.dsVoucher.Tables["Ctlo"]);
                        dve.RowFilter = "ma_vt = '" + dr_Ct["ma_vt"] + "' and ma_lo = '" + ma_lo + "' and stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'";
                        DataTable dt = dve.ToTable();
                        // New lot quantity comes from the in-memory Ctlo table and old from the
                        // database; both sum every row matching item, lot and voucher.
                        var sl_nhap_new = dt.Compute("sum(so_luong)", "1=1").Get_Decimal();
                        var sl_nhap_old = Public.cn.SQLExecuteScalar("select sum(so_luong) from ctlo where ma_vt = '" + dr_Ct["ma_vt"] + "'" + "and ma_lo = '" + ma_lo + "' and stt_rec = '" + voucherlib.voucherlib.curVoucherID + "' ").Get_Decimal();

                        // Both incdlo queries ask for closing stock over a one-day range for the
                        // item in the warehouse of the outer row, filtered to this lot; CHR(39)
                        // puts quotes inside the filter text handed to the function. The first
                        // uses the voucher date, the second today.
                        _SQLStringlo1 = "SELECT sum(ton_cuoi) FROM incdlo ('" + Public.Convert_to_en_US(ngay_ct) + "', '" + Public.Convert_to_en_US(ngay_ct) + "', 'ma_vt in (select ma_vt from dmvt where ma_vt = ' || CHR(39) || '" + dr_Ct["ma_vt"] + "' || CHR(39) || ' )', '1=1', 'ma_kho in (select ma_kho from dmkho where ma_kho = ' || CHR(39) || '" + ma_kho + "' || CHR(39) ||')', '1=1', '3', '0')  where ma_lo = '" + ma_lo + "'";
                        _SQLStringlo2 = "SELECT sum(ton_cuoi) FROM incdlo ('" + Public.Convert_to_en_US(DateTime.Now) + "', '" + Public.Convert_to_en_US(DateTime.Now) + "', 'ma_vt in (select ma_vt from dmvt where ma_vt = ' || CHR(39) || '" + dr_Ct["ma_vt"] + "' || CHR(39) || ' )', '1=1', 'ma_kho in (select ma_kho from dmkho where ma_kho = ' || CHR(39) || '" + ma_kho + "' || CHR(39) ||')', '1=1', '3', '0')  where ma_lo = '" + ma_lo + "'";

                        var sl_ton_new = Public.cn.SQLExecuteScalar(_SQLStringlo2).Get_Decimal();
                        var sl_ton_old = Public.cn.SQLExecuteScalar(_SQLStringlo1).Get_Decimal();
                        // Action 0 checks the full stored quantity as a removal.
                        if (wait_cs == 0) sl_nhap_new = 0;
                        // A reduction (old minus new) may not exceed stock on either date; e.g.
                        // old 10, new 4, stock 5 on the voucher date: 6 > 5 blocks. The last
                        // clause lets an increase through even when stock is already negative.
                        if (((sl_nhap_old - sl_nhap_new > sl_ton_old) || ((sl_nhap_old - sl_nhap_new > sl_ton_new))) && (sl_nhap_new <= sl_nhap_old))
                        {
                            Msg.Alert(string.Format("Không cho phép nhập âm kho! \n\n - Kiểm tra lại mã hàng:{0} \n - Số lượng tồn kho nhập theo ngày làm phiếu:{1} \n - Số lượng tồn kho nhập theo ngày hiện tại:{2} ", ma_vt, sl_ton_old.ToString(Options.Str("FORMAT_SL")), sl_ton_new.ToString(Options.Str("FORMAT_SL"))));
                            return false;
                        }
                    }
                }
                // Same stock lookup at item level through INCD1, with no lot filter, at the
                // voucher date and at today.
                String _SQLString1 = "SELECT sum(ton_cuoi) FROM INCD1 ('" + Public.Convert_to_en_US(ngay_ct) + "', '" + Public.Convert_to_en_US(ngay_ct) + "', 'ma_vt in (select ma_vt from dmvt where ma_vt = ' || CHR(39) || '" + ma_vt + "' || CHR(39) || ' )', '1=1', 'ma_kho in (select ma_kho from dmkho where ma_kho = ' || CHR(39) || '" + ma_kho + "' || CHR(39) ||')', '1=1', '')";
                String _SQLString2 = "SELECT sum(ton_cuoi) FROM INCD1 ('" + Public.Convert_to_en_US(DateTime.Now) + "', '" + Public.Convert_to_en_US(DateTime.Now) + "', 'ma_vt in (select ma_vt from dmvt where ma_vt = ' || CHR(39) || '" + ma_vt + "' || CHR(39) || ' )', '1=1', 'ma_kho in (select ma_kho from dmkho where ma_kho = ' || CHR(39) || '" + ma_kho + "' || CHR(39) ||')', '1=1', '')";
                var _sl_ton_new = Public.cn.SQLExecuteScalar(_SQLString2).Get_Decimal();
                var _sl_ton_old = Public.cn.SQLExecuteScalar(_SQLString1).Get_Decimal();
                // The item-level comparison only applies when editing; in other modes the two
                // stock values are fetched but not compared.
                if (voucherlib.voucherlib.M_MODE == 'E')
                {
                    // Old quantity is so_luong times he_so, rounded to M_ROUND_SL digits, and is
                    // compared with the in-memory so_luong1 total under the same reduction rule as
                    // the lot check.
                    var sl_nhap_old = Public.cn.SQLExecuteScalar("SELECT sum(so_luong*he_so) FROM ct77 WHERE stt_rec = '" + voucherlib.voucherlib.curVoucherID + "' AND ma_vt = '" + ma_vt + "' AND ma_kho = '" + ma_kho + "'").Get_Decimal();
                    sl_nhap_old = FA.Global.Math.Round(sl_nhap_old, Options.Int("M_ROUND_SL"));
                    if (wait_cs == 0) sl77 = 0;
                    if (((sl_nhap_old - sl77 > _sl_ton_old) || ((sl_nhap_old - sl77 > _sl_ton_new))) && (sl77 <= sl_nhap_old))
                    {
                        Msg.Alert(string.Format("Không cho phép nhập âm kho! \n\n - Kiểm tra lại mã hàng:{0} \n - Số lượng tồn kho nhập theo ngày làm phiếu:{1} \n - Số lượng tồn kho nhập theo ngày hiện tại:{2} ", ma_vt, _sl_ton_old.ToString(Options.Str("FORMAT_SL")), _sl_ton_new.ToString(Options.Str("FORMAT_SL"))));
                        return false;
                    }
                }

            }

            // Per-line checks over the detail view; the first failing line ends the save.
            foreach (DataRowView drv in voucherlib.voucherlib.ListDataViews[1])
            {
                decimal so_luong = drv["so_luong"].Get_Decimal();
                // Kiểm tra số lượng phiếu nhập hàng có lớn hơn số lượng hóa đơn mua hàng hay không
                if (drv["stt_rec_po1"].Get_String() != "")
                {
                    string stt_rec_po1 = drv["stt_rec_po1"].Get_String();
                    decimal ln_po1 = drv["ln_po1"].Get_Decimal(); 
                    decimal ln_po12 = drv["ln_po12"].Get_Decimal();
              
                    // check_po1 gets the source document id, its two line numbers, this voucher's
                    // id and 2, and returns the quantity this line may not exceed; e.g. 8 allowed
                    // against so_luong 10 blocks.
                    string _strSQL = "SELECT * from  check_po1('" + stt_rec_po1 + "':: character varying, " + ln_po1 + ":: integer, " + ln_po12 + ":: integer, '" + voucherlib.voucherlib.curVoucherID + "':: character varying,  2::integer  );";
                    Decimal _sum = Public.cn.SQLExecuteScalar(_strSQL).Get_Decimal();

                    if (so_luong > _sum)
                    {
                        Msg.Alert("Mã vật tư : " + drv["ma_vt"].Get_String() + " có số lượng trên phiếu nhập hàng lớn hơn hóa đơn mua hàng !");
                        return false;
                    }
                }

                // Zero is rejected; only exactly 0 is caught here.
                if (so_luong == 0)
                {
                    Msg.Alert("Vật tư '" + drv["ten_vt"].Get_String() + "' có số lượng = 0. Không hợp lệ !");
                    return false;
                }
                int vt_ton_kho = Public.cn.GetValue("dmvt", "vt_ton_kho", "ma_vt = '" + drv["ma_vt"].Get_String() + "'").Get_Int();
                // A result of -2 for a stock-tracked item (vt_ton_kho = 1) shows message M12 as a
                // warning only; the save continues.
                int _details_check = FA.Business.Poctpr1.PostPRDetailsCheck(drv);
                if (_details_check == -2 && vt_ton_kho == 1)
                {
                  Msg.Alert(String.Format(Message.Str("M12"), drv["ma_vt"], drv["so_ct_po1"]));
                }
                // The item's QC flag and the warehouse's QC-wait flag must agree: 1/0 and 0/1 are
                // rejected, while equal values, or values other than 0 and 1, pass.
                int qc_yn = Public.cn.GetValue("dmvt", "qc_yn", "ma_vt = '" + drv["ma_vt"].Get_String() + "'").Get_Int();
                int cho_qc = Public.cn.GetValue("dmkho", "cho_qc", "ma_kho = '" + drv["ma_kho"].Get_String() + "'").Get_Int();
                if (qc_yn == 1 && cho_qc == 0)
                {
                    Msg.Alert("Mã vật tư: " + drv["ma_vt"].Get_String() + " phải thuộc kho chờ QC");
                    return false;
                }
                if (qc_yn == 0 && cho_qc == 1)
                {
                    Msg.Alert("Mã vật tư: " + drv["ma_vt"].Get_String() + " không thuộc kho chờ QC");
                    return false;
                }
            }

            // A failed serial check blocks the save when check_seri is 0 or the voucher is new;
            // only an edited voucher with check_seri non-zero goes on.
            bool CheckSeri = AddSeriNumber(false);
            if(!CheckSeri ) 
            {
               if(Defaults.check_seri.Get_Int() == 0) {
                    voucherlib.voucherlib.SetNotify(SysMessage.Str("M21"));
                    return false;
               }
               if(voucherlib.voucherlib.M_MODE == 'A')
                {
                    voucherlib.voucherlib.SetNotify(SysMessage.Str("M21"));
                    return false;
               }

            }

            // Stray batch rows are removed before AddBatchNo validates the remaining ones; a
            // failure shows M22.
            DeleteBatchNotInList();
            bool CheckBatchNo = AddBatchNo(false); 
            if(!CheckBatchNo) 
            {
               voucherlib.voucherlib.SetNotify(SysMessage.Str("M22"));
               return false;
            }
            #endregion

            // Final voucher-level check, run after all the local checks and before any data is
            // written.
            FA.Business.DmCt.CheckSaveVoucher();

            voucherlib.voucherlib.SetNotify(Options.Str("m_process"));
            // The processing notice stays on screen if nothing was saved, because the false return
            // below skips the clearing call.
            voucherlib.voucherlib.boVoucher.SaveData(voucherlib.voucherlib.dsVoucher);

            // A save that touches no record counts as a failure and leaves the mode unchanged.
            if (voucherlib.voucherlib.boVoucher.AffectedRecords > 0)
                voucherlib.voucherlib.M_MODE = 'U';
            else
                return false;

            voucherlib.voucherlib.SetNotify("");
            return true;
        }

        /// <summary>
        /// Returns false when a check fails or a dependent document blocks the delete. A reply
        /// other than 1 to the confirmation skips the deletion yet still returns true.
        /// </summary>
        public bool Delete()
        {
            int wait_cs = (voucherlib.voucherlib.frmVoucher as voucher).cboAction.SelectedValue.Get_Int();
            // The stock checks only run for a non-zero action; QC, return, edit-lock and
            // confirmation steps below always run.
            if (wait_cs != 0)
            {
                foreach (DataRowView drv in voucherlib.voucherlib.ListDataViews[1])
                {
                    string ma_vt = drv["ma_vt"].Get_String();
                    string ma_kho = drv["ma_kho"].Get_String();
                    DateTime ngay_ct = (voucherlib.voucherlib.frmVoucher as voucher).txtNgay_Lct.Value.Get_DateTime();
                    // sl77 is the in-memory total for the line's item and warehouse, so repeated
                    // lines for one pair each check the same total.
                    decimal sl77 = voucherlib.voucherlib.ListDataTables[1].Compute("sum(so_luong1)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "' AND ma_vt = '" + ma_vt + "' AND ma_kho = '" + ma_kho + "'").Get_Decimal();

                    // The lot check uses stored ctlo rows: removing a lot's stored quantity may
                    // not push its stock below zero at the voucher date or today; e.g. stored 7
                    // against stock 5 blocks.
                    bool is_ctlo = Public.cn.SQLExecuteScalar("select 1 from ctlo where stt_rec = '" + voucherlib.voucherlib.curVoucherID + "' and ma_vt = '" + ma_vt + "'").Get_Bool();
                    String _SQLStringlo1 = String.Empty;
                    String _SQLStringlo2 = String.Empty;
                    if (is_ctlo)
                    {
                        DataSet dsctlo = new DataSet("ctlo");
                        string sqlCtlo = "select * from ctlo where stt_rec = '" + voucherlib.voucherlib.curVoucherID + "' and ma_vt = '" + ma_vt + "'";
                        Sql.SQLRetrieve(Public.cn, sqlCtlo, "ctlo", ref dsctlo);
                        DataTable dtctlo = dsctlo.Tables["ctlo"];
                        foreach (DataRow dr_Ct in dtctlo.Rows)
                        {
                            var ma_lo = dr_Ct["ma_lo"].Get_String();
                            var sl_nhap_old = Public.cn.SQLExecuteScalar("select sum(so_luong) from ctlo where ma_vt = '" + dr_Ct["ma_vt"] + "'" + "and ma_lo = '" + ma_lo + "' and stt_rec = '" + voucherlib.voucherlib.curVoucherID + "' ").Get_Decimal();

                            _SQLStringlo1 = "SELECT sum(ton_cuoi) FROM incdlo ('" + Public.Convert_to_en_US(ngay_ct) + "', '" + Public.Convert_to_en_US(ngay_ct) + "', 'ma_vt in (select ma_vt from dmvt where ma_vt = ' || CHR(39) || '" + dr_Ct["ma_vt"] + "' || CHR(39) || ' )', '1=1', 'ma_kho in (select ma_kho from dmkho where ma_kho = ' || CHR(39) || '" + ma_kho + "' || CHR(39) ||')', '1=1', '3', '0')  where ma_lo = '" + ma_lo + "'";
                            _SQLStringlo2 = "SELECT sum(ton_cuoi) FROM incdlo ('" + Public.Convert_to_en_US(DateTime.Now) + "', '" + Public.Convert_to_en_US(DateTime.Now) + "', 'ma_vt in (select ma_vt from dmvt where ma_vt = ' || CHR(39) || '" + dr_Ct["ma_vt"] + "' || CHR(39) || ' )', '1=1', 'ma_kho in (select ma_kho from dmkho where ma_kho = ' || CHR(39) || '" + ma_kho + "' || CHR(39) ||')', '1=1', '3', '0')  where ma_lo = '" + ma_lo + "'";

                            var sl_ton_new = Public.cn.SQLExecuteScalar(_SQLStringlo2).Get_Decimal();
                            var sl_ton_old = Public.cn.SQLExecuteScalar(_SQLStringlo1).Get_Decimal();
                            // Unlike Save there is no new quantity, so the whole stored lot
                            // quantity is the amount removed.
                            if (((sl_nhap_old > sl_ton_old) || ((sl_nhap_old > sl_ton_new))))
                            {
                                Msg.Alert(string.Format("Không được phép xóa! \n\n - Kiểm tra lại mã hàng:{0} \n - Số lượng tồn kho nhập theo ngày làm phiếu:{1} \n - Số lượng tồn kho nhập theo ngày hiện tại:{2} ", ma_vt, sl_ton_old.ToString(Options.Str("FORMAT_SL")), sl_ton_new.ToString(Options.Str("FORMAT_SL"))));
                                return false;
                            }
                        }
                    }
                    String _SQLString1 = "SELECT sum(ton_cuoi) FROM INCD1 ('" + Public.Convert_to_en_US(ngay_ct) + "', '" + Public.Convert_to_en_US(ngay_ct) + "', 'ma_vt in (select ma_vt from dmvt where ma_vt = ' || CHR(39) || '" + ma_vt + "' || CHR(39) || ' )', '1=1', 'ma_kho in (select ma_kho from dmkho where ma_kho = ' || CHR(39) || '" + ma_kho + "' || CHR(39) ||')', '1=1', '')";
                    String _SQLString2 = "SELECT sum(ton_cuoi) FROM INCD1 ('" + Public.Convert_to_en_US(DateTime.Now) + "', '" + Public.Convert_to_en_US(DateTime.Now) + "', 'ma_vt in (select ma_vt from dmvt where ma_vt = ' || CHR(39) || '" + ma_vt + "' || CHR(39) || ' )', '1=1', 'ma_kho in (select ma_kho from dmkho where ma_kho = ' || CHR(39) || '" + ma_kho + "' || CHR(39) ||')', '1=1', '')";
                    var _sl_ton_new = Public.cn.SQLExecuteScalar(_SQLString2).Get_Decimal();
                    var _sl_ton_old = Public.cn.SQLExecuteScalar(_SQLString1).Get_Decimal();
                    // A line with no warehouse has no stock that the query above can find, so it is
                    // not checked.
                    if (voucherlib.voucherlib.M_MODE != 'A' && ma_kho != string.Empty)
                    {
                        if (((sl77 > _sl_ton_old) || ((sl77 > _sl_ton_new))))
                        {
                            Msg.Alert(string.Format("Không được phép xóa! \n\n - Kiểm tra lại mã hàng:{0} \n - Số lượng tồn kho nhập theo ngày làm phiếu:{1} \n - Số lượng tồn kho nhập theo ngày hiện tại:{2} ", ma_vt, _sl_ton_old.ToString(Options.Str("FORMAT_SL")), _sl_ton_new.ToString(Options.Str("FORMAT_SL"))));
                            return false;
                        }
                    }

                }
                // Kiểm tra xem tồn lô của vật tư khi bị xóa có bị nhỏ hơn số lượng sẽ xóa của các phiếu trong các ngày trước đó hay không
                voucherlib.voucherlib.ListDataViews[4].RowFilter = "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'";
                // The filter set just above stays on ListDataViews[4] after this method, so other
                // code reading that view sees only this voucher's lot rows.
                foreach (DataRowView drv in voucherlib.voucherlib.ListDataViews[4])
                {
                    // Without sum, the scalar call takes ton_cuoi from the first returned row,
                    // using today's stock only.
                    string _SQLString = "SELECT ton_cuoi FROM incdlo ('" + Public.Convert_to_en_US(DateTime.Now) + "', '" + Public.Convert_to_en_US(DateTime.Now) + "', 'ma_vt in (select ma_vt from dmvt where ma_vt = ' || CHR(39) || '" + drv["ma_vt"] + "' || CHR(39) || ' )', '1=1', 'ma_kho in (select ma_kho from dmkho where ma_kho = ' || CHR(39) || '" + drv["ma_kho"] + "' || CHR(39) ||')', '1=1', '3', '0') where ma_lo = '" + drv["ma_lo"] + "'";
                    var result = Public.cn.SQLExecuteScalar(_SQLString).Get_Decimal();
                    // A lot line larger than the lot's current stock blocks the delete, e.g.
                    // so_luong 12 against 10 in stock.
                    if (drv["so_luong"].Get_Decimal() > result)
                    {
                        string str1 = "Tồn lô " + drv["ma_lo"] + " của vật tư " + drv["ma_vt"] + " nhỏ hơn số lượng muốn xóa. Xin kiểm tra lại!";
                        string str2 = "This command: Have aready assembler.\n Please check again!";
                        // M_LAN "V" shows the Vietnamese text; any other value shows the English
                        // one.
                        string str = Public.M_LAN == "V" ? str1 : str2;
                        Msg.Alert(str);
                        return false;
                    }
                }

            }
            // A voucher with QC already recorded against it, or one with a supplier return (next
            // check), cannot be deleted.
            if (KiemTraQC1())
            {
                string str1 = "Phiếu đã có QC!";
                string str2 = "This command: Have aready assembler.\n Please check again!";
                string str = Public.M_LAN == "V" ? str1 : str2;
                Msg.Alert(str);
                return false;
            }
            if (KiemTraRQ2())
            {
                string str1 = "Phiếu đã có xuất đổi trả lại nhà cung cấp!";
                string str2 = "This command: Have aready assembler.\n Please check again!";
                string str = Public.M_LAN == "V" ? str1 : str2;
                Msg.Alert(str);
                return false;
            }
            int is_edit = 0;
            // PoProcess failing stops the delete; message M02 is only shown when it sets is_edit
            // to 1, otherwise the method stops silently.
            if (!Processlib.CheckEdit.PoProcess(voucherlib.voucherlib.curVoucherID, voucherlib.voucherlib.Ma_Ct, ref is_edit))
            {
                if (is_edit == 1)
                    Msg.Alert(Message.Str("M02"));
                return false;
            }

            // Nothing is changed in the database until the user answers 1 to the confirmation.
            if (Msg.Question(Options.Str("M_SURE_DELE"), 2) == 1)
            {
                voucherlib.voucherlib.SetNotify(Options.Str("m_process"));

                // Three updatestatus calls with 'DEL' send one batch that adjusts the linked order
                // (ph94/ct94 via stt_rec_po1, ln_po1), transfer (ph96/ct96 via stt_rec_vc, ln_vc)
                // and QC (phqc/ctqc via stt_rec_qc1, ln_qc1) documents, using this voucher's id;
                // they run while the voucher's rows still exist, before SaveData removes them.
                string _SQLString = "select updatestatus('ph94','ct94','sl_duyet','ph77','ct77','so_luong','stt_rec_po1','ln_po1','" + voucherlib.voucherlib.curVoucherID  +"','DEL','3','4','2');" +
                                    "select updatestatus('ph96','ct96','so_luong','ph77','ct77','so_luong','stt_rec_vc','ln_vc','" + voucherlib.voucherlib.curVoucherID + "','DEL','2','3','1');" +
                                    "select updatestatus('phqc','ctqc','so_luong','ph77','ct77','so_luong','stt_rec_qc1','ln_qc1','" + voucherlib.voucherlib.curVoucherID + "','DEL','2','3','1');";
                Sql.SQLExecuteNonQuery(Public.cn, _SQLString);

                // Removing the header row at posPh and then saving the data set is what deletes
                // the voucher.
                voucherlib.voucherlib.cmPh.RemoveAt(voucherlib.voucherlib.posPh);
                voucherlib.voucherlib.boVoucher.SaveData(voucherlib.voucherlib.dsVoucher);

                if (voucherlib.voucherlib.cmPh.Count > 0)
                {
                    // Moves off the removed row: position 0 goes to 1, any other position steps
                    // back one, e.g. 3 becomes 2.
                    voucherlib.voucherlib.cmPh.Position = voucherlib.voucherlib.cmPh.Position == 0 ? voucherlib.voucherlib.cmPh.Position + 1 : voucherlib.voucherlib.cmPh.Position - 1;

                }
                voucherlib.voucherlib.SetNotify("");
                voucherlib.voucherlib.M_MODE = 'U';
            }
            // Also reached when the user declines the confirmation, in which case nothing was
            // deleted.
            return true;
        }
    }
}
