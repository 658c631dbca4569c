/*
 * Prints the current voucher and reacts to edits of its header fields. Print shows a print dialog,
 * copies the voucher's data views into a DataSet, loads the chosen report file and fills report
 * variables from the current header row before previewing or printing. Each Validated handler runs
 * a catalog lookup. It writes the chosen values both into the shared header row voucherlib.drvPh
 * and into the matching control on voucherlib.frmVoucher, so the row and the screen hold the same
 * values. The four MouseClick checkbox handlers store 1 or 0 in the header row and then
 * recalculate the detail rows, and Hide_Col_Yn shows or hides a fixed set of grid columns and
 * total controls.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using System.Timers;
using Npgsql;

using FA.Global;
using FA.Form;
using FA.Form.Control;

using C1.Win.C1Input;
using C1.Win.C1FlexGrid;
using C1.Win.C1List;

using Message = FA.Global.Message;

namespace voucher
{
    using voucherlib;

    public partial class voucher : FAForm
    {
        #region [ Print ]
        /// <summary>
        /// Builds the report only when the dialog is not cancelled and its copy count is above 0. A
        /// Yes result previews; any other result prints So_Lien copies. The reportlib constructor's
        /// result is not kept, and all later report calls go through reportlib's static members.
        /// </summary>
        public void Print()
        {

            print prt = new print();
            // Public.M_LAN equal to "V" picks Tieu_De_Ct for the title; any other language picks
            // Tieu_De_Ct2.
            prt.txtTitle.Value = Public.M_LAN == "V" ? voucherlib.boDmct.Tieu_De_Ct : voucherlib.boDmct.Tieu_De_Ct2;
            prt.txtSo_Lien.Value = voucherlib.boDmct.So_Lien;
            reportlib.InitComboReport(prt.cboMau_Bao_Cao, Public.SysID);
            reportlib.InitComboPrinterList(prt.cboPrinterList);

            DialogResult Rs = prt.ShowDialog();
            // A Cancel result, or a copy count of 0 or below, ends the method without building
            // anything.
            if (Rs != DialogResult.Cancel && Public.Get_Int(prt.txtSo_Lien.Value) > 0)
            {
                DataSet dsReportData = new DataSet();
                // Tables are added in ListTableNames order, so report tables line up with the
                // voucher's data views by position. ListDataViews needs at least as many entries
                // as ListTableNames. DataView.ToTable builds a new DataTable from the rows
                // currently visible in each view.
                for (int i = 0; i < voucherlib.ListTableNames.Length; i++)
                {
                    dsReportData.Tables.Add(voucherlib.ListDataViews[i].ToTable());
                }

                // The combo's selected index is used directly as a row index into
                // reportlib.dtReports, so both must list the reports in the same order. rep_file
                // holds a bare name: a value of "abc" becomes Rpts_Path + "abc.rpt".
                string Rpt_File = Public.Get_String(reportlib.dtReports.Rows[prt.cboMau_Bao_Cao.SelectedIndex]["rep_file"]);
                Rpt_File = Public.Rpts_Path + Rpt_File + ".rpt";

                new reportlib(prt, Rpt_File, dsReportData);
                reportlib.drReportData = voucherlib.drvPh.Row;

                // The message text with key 401 is used as a format string and receives day, month
                // and year as arguments 0, 1 and 2, each as a plain integer.
                DateTime Ngay_Ct = Public.Get_DateTime(voucherlib.drvPh["ngay_ct"]);
                string T_Date = Message.Str("401");
                T_Date = string.Format(T_Date, Ngay_Ct.Day, Ngay_Ct.Month, Ngay_Ct.Year);

                string T_Number = Message.Str("402");
                T_Number = string.Format(T_Number, Public.Get_String(voucherlib.drvPh["so_ct"]));
                string s_by_word = Message.Str("403");
                // The amount in words is built from the raw t_tien value of the header row.
                s_by_word = string.Format(s_by_word, reportlib.Num2Words(voucherlib.drvPh["t_tien"]));
                reportlib.SetReportVar("title", prt.txtTitle.Value);
                reportlib.SetReportVar("t_Date", T_Date);
                reportlib.SetReportVar("t_Number", T_Number);
                // A source-document count that converts to 0 is passed as the integer 0. Any other
                // count is passed as the control's raw Value, so the variable's type can differ
                // between the two cases.
                reportlib.SetReportVar("so_ct_goc", (Public.Get_Int(prt.txtSo_Ct_Goc.Value) == 0) ? 0 : prt.txtSo_Ct_Goc.Value);
                reportlib.SetReportVar("s_byword", s_by_word);
                // nTotal and the amount in words are the same local total t_tien.
                reportlib.SetReportVar("nTotal", Public.Get_Decimal(voucherlib.drvPh["t_tien"]));
                // Code and name are joined with " - " even when one is empty: an empty ma_kh with
                // name "X" gives " - X".
                reportlib.SetReportVar("f_ncc", Public.Get_String(voucherlib.drvPh["ma_kh"]) + " - " + Public.Get_String(voucherlib.drvPh["ten_kh"]));
                reportlib.SetReportVar("f_nvbh", Public.Get_String(voucherlib.drvPh["ma_nvbh"]) + " - " + Public.Get_String(voucherlib.drvPh["ten_nvbh"]));
                reportlib.SetReportVar("c_ma_nt", Options.Str("M_MA_NT0"));
                reportlib.SetReportVars(Public.SysID);

                // So_Lien is read from the same control that passed the check above, so it is at
                // least 1 here.
                int So_Lien = Public.Get_Int(prt.txtSo_Lien.Value);
                if (Rs == DialogResult.Yes) reportlib.ShowReport();
                else reportlib.PrintReport(So_Lien);
            }
        }
        #endregion

        #region [ Event ]
        /// <summary>
        /// Does nothing in mode 'U'. When detail view 1 already has rows, the code silently reverts
        /// to its old value. Otherwise a lookup runs if the code changed or was left empty.
        /// Ma_Gd_Refresh runs in every non-reverting case, even when the lookup returns nothing.
        /// </summary>
        private void txtMa_Gd_Validated(object sender, EventArgs e)
        {
            if (voucherlib.M_MODE == 'U') return;
            string Value = Public.Get_String(txtMa_Gd.Text);
            string OldValue = Public.Get_String(txtMa_Gd.OldValue);

            if (voucherlib.ListDataViews[1].Count > 0)
            {
                txtMa_Gd.Value = txtMa_Gd.OldValue;     // Giao dich co chi tiet => thoat
            }
            else
            {
                if (string.Compare(Value, OldValue) != 0 || Value == string.Empty)
                {
                    // The lookup on dmgd is limited to rows whose ma_ct equals the current voucher
                    // type code. A null drvReturn leaves the header row unchanged.
                    LookUpLib izLookUp = new LookUpLib(Value, true, true, "ma_ct = '" + voucherlib.Ma_Ct + "'", "dmgd");

                    if (izLookUp.drvReturn != null)
                    {
                        Value = Public.Get_String(izLookUp.drvReturn["ma_gd"]);
                        string Ten = Public.Get_String(izLookUp.drvReturn["ten_gd"]);

                        // Each chained assignment writes the same value to the form control and to
                        // the header row. frmVoucher is cast to voucher, so it must be an instance
                        // of this form class.
                        voucherlib.drvPh["ma_gd"] = ((voucher)voucherlib.frmVoucher).txtMa_Gd.Value = Value;
                        voucherlib.drvPh["ten_gd"] = ((voucher)voucherlib.frmVoucher).txtTen_gd.Value = Ten;
                    }
                }

                Ma_Gd_Refresh();
            }
        }
        /// <summary>
        /// Reads the header's ma_gd as an integer. A value of 3 turns off adding new rows in the
        /// first detail grid; any other value turns it back on. Returns early when there is no
        /// header row or cmPh is empty.
        /// </summary>
        private void Ma_Gd_Refresh()
        {
            if (voucherlib.drvPh == null || voucherlib.cmPh.Count <= 0) return;
            int Value = Public.Get_Int(voucherlib.drvPh["ma_gd"]);
            if (Value == 3) voucherlib.ListGridDetails[0].AllowAddNew = false;
            else voucherlib.ListGridDetails[0].AllowAddNew = true;

        }
        /// <summary>
        /// The chosen dmnx row's tk and ten_tk replace what was typed, stored as ma_nx and ten_nx.
        /// Unlike the transaction code, this field is not locked by existing detail rows.
        /// </summary>
        private void txtMa_Nx_Validated(object sender, EventArgs e)
        {
            if (voucherlib.M_MODE == 'U') return;
            string Value = Public.Get_String(txtMa_Nx.Value);
            string OldValue = Public.Get_String(txtMa_Nx.OldValue);
            if (string.Compare(Value, OldValue) != 0 || Value == string.Empty)
            {
                LookUpLib izLookUp = new LookUpLib(Value, true, true, "dmnx");
                if (izLookUp.drvReturn != null)
                {
                    Value = Public.Get_String(izLookUp.drvReturn["tk"]);
                    string Ten = Public.Get_String(izLookUp.drvReturn["ten_tk"]);
                    voucherlib.drvPh["ma_nx"] = ((voucher)voucherlib.frmVoucher).txtMa_Nx.Value = Value;
                    voucherlib.drvPh["ten_nx"] = ((voucher)voucherlib.frmVoucher).txtTen_Nx.Value = Ten;
                }
            }
        }
        /// <summary>
        /// Skipped in mode 'U'. A supplier change is refused with a message box once detail view 1
        /// has rows. Otherwise the lookup is limited to dmkh rows with cc_yn=1.
        /// </summary>
        private void txtMa_Kh_Validated(object sender, EventArgs e)
        {
            if (voucherlib.M_MODE == 'U') return;
            string Value = Public.Get_String(txtMa_Kh.Value);
            string OldValue = Public.Get_String(txtMa_Kh.OldValue);
            if (string.Compare(Value, OldValue) != 0 || Value == string.Empty)
            {
                if (voucherlib.ListDataViews[1].Count > 0)
                {
                    txtMa_Kh.Value = txtMa_Kh.OldValue; // Co phat sinh chi tiet khong thay doi duoc nha cung cap 
                    MessageBox.Show("Đã có phát sinh chi tiết không thể thay đổi nhà cung cấp !");
                }
                else
                {
                    LookUpLib izLookUp = new LookUpLib(Value, true, true, "cc_yn=1", "dmkh");
                    if (izLookUp.drvReturn != null)
                    {
                        string Ma_Kh = Public.Get_String(izLookUp.drvReturn["ma_kh"]);
                        string Ma_So_Thue = Public.Get_String(izLookUp.drvReturn["ma_so_thue"]);
                        string Dia_Chi = Public.Get_String(izLookUp.drvReturn["dia_chi"]);
                        string Ten_Kh = Public.Get_String(izLookUp.drvReturn["ten_kh"]);
                        string Ong_Ba = Public.Get_String(izLookUp.drvReturn["ong_ba"]);

                        // The chosen customer fills the first set of fields and also overwrites
                        // the second set (ma_kh2, ong_ba2, ten_kh2, dia_chi2, ma_so_thue2). The
                        // tax code goes only into ma_so_thue2.
                        voucherlib.drvPh["ong_ba"] = txtOng_Ba.Value = Ong_Ba;
                        voucherlib.drvPh["ma_kh"] = ((voucher)voucherlib.frmVoucher).txtMa_Kh.Value = Ma_Kh;
                        voucherlib.drvPh["ten_kh"] = ((voucher)voucherlib.frmVoucher).txtTen_Kh.Value = Ten_Kh;
                        voucherlib.drvPh["dia_chi"] = ((voucher)voucherlib.frmVoucher).txtDia_chi.Value = Dia_Chi;
                        voucherlib.drvPh["ma_kh2"] = ((voucher)voucherlib.frmVoucher).txtMa_kh2.Value = Ma_Kh;
                        voucherlib.drvPh["ong_ba2"] = ((voucher)voucherlib.frmVoucher).txtOng_ba2.Value = Ong_Ba;
                        voucherlib.drvPh["ten_kh2"] = ((voucher)voucherlib.frmVoucher).txtTen_kh2.Value = Ten_Kh;
                        voucherlib.drvPh["dia_chi2"] = ((voucher)voucherlib.frmVoucher).txtDia_chi2.Value = Dia_Chi;
                        voucherlib.drvPh["ma_so_thue2"] = ((voucher)voucherlib.frmVoucher).txtMa_So_Thue2.Value = Ma_So_Thue;
                    }
                }
            }
        }
        /// <summary>
        /// Runs only after loading has finished, whatever the mode. Looks up dmkh with no filter,
        /// passing false as the second argument where the other customer lookup passes true. Only
        /// the second set of fields changes; the first stays as it was.
        /// </summary>
        private void txtMa_kh2_Validated(object sender, EventArgs e)
        {
            if (!voucherlib.FinishedLoad) return;                      // Đang trong quá trình load ==> return
            string Value = Public.Get_String(txtMa_kh2.Value);
            string OldValue = Public.Get_String(txtMa_kh2.OldValue);
            if (string.Compare(Value, OldValue) != 0 || Value != string.Empty)
            {
                LookUpLib izLookUp = new LookUpLib(Value, false, true, "dmkh");
                if (izLookUp.drvReturn != null)
                {
                    string Ma_Kh = Public.Get_String(izLookUp.drvReturn["ma_kh"]);
                    string Ma_So_Thue = Public.Get_String(izLookUp.drvReturn["ma_so_thue"]);
                    string Dia_Chi = Public.Get_String(izLookUp.drvReturn["dia_chi"]);
                    string Ten_Kh = Public.Get_String(izLookUp.drvReturn["ten_kh"]);
                    string Ong_Ba = Public.Get_String(izLookUp.drvReturn["ong_ba"]);

                    voucherlib.drvPh["ma_kh2"] = ((voucher)voucherlib.frmVoucher).txtMa_kh2.Value = Ma_Kh;
                    voucherlib.drvPh["ong_ba2"] = ((voucher)voucherlib.frmVoucher).txtOng_ba2.Value = Ong_Ba;
                    voucherlib.drvPh["ten_kh2"] = ((voucher)voucherlib.frmVoucher).txtTen_kh2.Value = Ten_Kh;
                    voucherlib.drvPh["dia_chi2"] = ((voucher)voucherlib.frmVoucher).txtDia_chi2.Value = Dia_Chi;
                    voucherlib.drvPh["ma_so_thue2"] = ((voucher)voucherlib.frmVoucher).txtMa_So_Thue2.Value = Ma_So_Thue;
                }
            }
        }
        /// <summary>
        /// Runs only after loading has finished. An empty payment code clears the terms: ngay_tt
        /// falls back to ngay_ct, ngay_tt_ck becomes DBNull, and pt_tt_ck becomes 0. Any other code
        /// goes through a dmtt lookup.
        /// </summary>
        private void txtMa_tt_Validated(object sender, EventArgs e)
        {
            if (!voucherlib.FinishedLoad) return;                      // Đang trong quá trình load ==> return
            string Value = Public.Get_String(txtMa_tt.Value);
            string OldValue = Public.Get_String(txtMa_tt.OldValue);
            DateTime Ngay_Lct = Public.Get_DateTime(voucherlib.drvPh["ngay_ct"]);
            if (Value == string.Empty)
            {
                voucherlib.drvPh["ma_tt"] = ((voucher)voucherlib.frmVoucher).txtMa_tt.Value = string.Empty;
                voucherlib.drvPh["ngay_tt"] = ((voucher)voucherlib.frmVoucher).txtNgay_tt.Value = Ngay_Lct;
                voucherlib.drvPh["ngay_tt_ck"] = ((voucher)voucherlib.frmVoucher).txtNgay_tt_ck.Value = DBNull.Value;
                voucherlib.drvPh["pt_tt_ck"] = ((voucher)voucherlib.frmVoucher).txtPt_tt_ck.Value = 0;
            }
            else
            {
                if (string.Compare(Value, OldValue) != 0 || Value != string.Empty)
                {
                    LookUpLib izLookUp = new LookUpLib(Value, false, true, "dmtt");
                    if (izLookUp.drvReturn != null)
                    {
                        Value = Public.Get_String(izLookUp.drvReturn["ma_tt"]);
                        string Ten = Public.Get_String(izLookUp.drvReturn["ten_tt"]);
                        int Pt_Gg = Public.Get_Int(izLookUp.drvReturn["pt_gg"]);
                        int Han_Tt = Public.Get_Int(izLookUp.drvReturn["han_tt"]);
                        int Han_Tt_Gg = Public.Get_Int(izLookUp.drvReturn["han_tt_gg"]);

                        // Both due dates are offsets from the header's ngay_lct. A han_tt of 30
                        // gives a date 30 days later, and a han_tt of 0 gives the same day.
                        DateTime Ngay_Tt = Public.Get_DateTime(voucherlib.drvPh["ngay_lct"]).AddDays(Han_Tt);
                        DateTime Ngay_Tt_Ck = Public.Get_DateTime(voucherlib.drvPh["ngay_lct"]).AddDays(Han_Tt_Gg);

                        voucherlib.drvPh["ma_tt"] = txtMa_tt.Value = Value;
                        voucherlib.drvPh["ten_tt"] = ((voucher)voucherlib.frmVoucher).txtTen_tt.Value = Ten;
                        voucherlib.drvPh["ngay_tt"] = ((voucher)voucherlib.frmVoucher).txtNgay_tt.Value = Ngay_Tt;
                        voucherlib.drvPh["ngay_tt_ck"] = ((voucher)voucherlib.frmVoucher).txtNgay_tt_ck.Value = Ngay_Tt_Ck;
                        // The pt_gg value read from the dmtt row is stored in the header as
                        // pt_tt_ck.
                        voucherlib.drvPh["pt_tt_ck"] = ((voucher)voucherlib.frmVoucher).txtPt_tt_ck.Value = Pt_Gg;
                    }
                }
            }
        }

        /// <summary>
        /// Skipped in mode 'U'. The lookup is limited to dmkh rows with nv_yn = 1, and the stored
        /// name comes from ten_kh when M_LAN is "V" and from ten_kh2 otherwise.
        /// </summary>
        private void txtMa_nvbh_Validated(object sender, EventArgs e)
        {
            if (voucherlib.M_MODE == 'U') return;

            string Value = Public.Get_String(txtMa_nvbh.Value);
            string OldValue = Public.Get_String(txtMa_nvbh.OldValue);
            if (string.Compare(Value, OldValue) != 0 || Value != string.Empty)
            {
                LookUpLib izLookUp = new LookUpLib(Value, false, true, "nv_yn = 1", "dmkh");
                if (izLookUp.drvReturn != null)
                {
                    Value = Public.Get_String(izLookUp.drvReturn["ma_kh"]);
                    voucherlib.drvPh["ma_nvbh"] = ((voucher)voucherlib.frmVoucher).txtMa_nvbh.Value = Value;
                    voucherlib.drvPh["ten_nvbh"] = ((voucher)voucherlib.frmVoucher).txtTen_nvbh.Value = Public.M_LAN == "V" ? Public.Get_String(izLookUp.drvReturn["ten_kh"]) : Public.Get_String(izLookUp.drvReturn["ten_kh2"]);
                }
            }
        }
        /// <summary>
        /// Runs only after loading has finished. The dmkho lookup is limited to the header's
        /// ma_dvcs. Single quotes in that unit code are doubled so the value stays inside the
        /// quoted literal.
        /// </summary>
        private void txtMa_kho_Validated(object sender, EventArgs e)
        {
            if (!voucherlib.FinishedLoad) return;

            string Value = Public.Get_String(txtMa_kho.Value);
            string OldValue = Public.Get_String(txtMa_kho.OldValue);
            if (string.Compare(Value, OldValue) != 0 || Value != string.Empty)
            {
                LookUpLib izLookUp = new LookUpLib(Value, true, true, "ma_dvcs = '" + Public.Get_String(voucherlib.drvPh["ma_dvcs"]).Replace("'", "''") + "'", "dmkho");
                if (izLookUp.drvReturn != null)
                {
                    Value = Public.Get_String(izLookUp.drvReturn["ma_kho"]);
                    voucherlib.drvPh["ma_kho"] = ((voucher)voucherlib.frmVoucher).txtMa_kho.Value = Value;
                    // Every row visible through detail view 1 gets the chosen warehouse. Each row
                    // is wrapped in BeginEdit/EndEdit so its change is committed one row at a
                    // time. Rows filtered out of the view are not touched.
                    foreach (DataRowView drD in voucherlib.ListDataViews[1])
                    {
                        drD.BeginEdit();
                        drD["ma_kho"] = Value;
                        drD.EndEdit();
                    }
                }
            }
        }
        /// <summary>
        /// Acts only in mode 'A' or 'E', after loading and while not importing. Stores the checkbox
        /// state as 1 or 0 in loai_gia, then ReCalAllOnRows recomputes the detail rows with the new
        /// flag. Being a MouseClick handler, it runs on mouse clicks only.
        /// </summary>
        private void txbLoai_gia_MouseClick(object sender, MouseEventArgs e)
        {
            if ((voucherlib.M_MODE != 'A' && voucherlib.M_MODE != 'E') || !voucherlib.FinishedLoad || importing) return;
            if (((voucher)voucherlib.frmVoucher).txtLoai_gia.Checked)
            {
                voucherlib.drvPh["loai_gia"] = 1;
            }
            else
            {
                voucherlib.drvPh["loai_gia"] = 0;
            }
            ReCalAllOnRows();

        }
        /// <summary>
        /// Uses the same gate and 1/0 pattern as the loai_gia handler, for cach_tinh_thue.
        /// </summary>
        private void txbCach_tinh_thue_MouseClick(object sender, MouseEventArgs e)
        {
            if ((voucherlib.M_MODE != 'A' && voucherlib.M_MODE != 'E') || !voucherlib.FinishedLoad || importing) return;
            if (((voucher)voucherlib.frmVoucher).txtCach_tinh_thue.Checked)
            {
                voucherlib.drvPh["cach_tinh_thue"] = 1;
            }
            else
            {
                voucherlib.drvPh["cach_tinh_thue"] = 0;
            }
            ReCalAllOnRows();

        }
        /// <summary>
        /// Uses the same gate and 1/0 pattern, for cach_tinh_ck.
        /// </summary>
        private void txbCach_tinh_ck_MouseClick(object sender, MouseEventArgs e)
        {
            if ((voucherlib.M_MODE != 'A' && voucherlib.M_MODE != 'E') || !voucherlib.FinishedLoad || importing) return;
            if (((voucher)voucherlib.frmVoucher).txtCach_tinh_ck.Checked)
            {
                voucherlib.drvPh["cach_tinh_ck"] = 1;
            }
            else
            {
                voucherlib.drvPh["cach_tinh_ck"] = 0;
            }
            ReCalAllOnRows();
        }
        /// <summary>
        /// Uses the same gate and 1/0 pattern, for cach_tinh_gv.
        /// </summary>
        private void txbCach_tinh_gv_MouseClick(object sender, MouseEventArgs e)
        {
            if ((voucherlib.M_MODE != 'A' && voucherlib.M_MODE != 'E') || !voucherlib.FinishedLoad || importing) return;
            if (((voucher)voucherlib.frmVoucher).txtCach_tinh_gv.Checked)
            {
                voucherlib.drvPh["cach_tinh_gv"] = 1;
            }
            else
            {
                voucherlib.drvPh["cach_tinh_gv"] = 0;
            }
            ReCalAllOnRows();
        }
        /// <summary>
        /// Has no mode or load check, so the column toggle also works while only viewing a voucher.
        /// </summary>
        private void txbHide_col_yn_MouseClick(object sender, MouseEventArgs e)
        {
            Hide_Col_Yn();
        }
        /// <summary>
        /// When the box is checked, the fixed list of columns and the total controls are shown;
        /// when unchecked, the same list is hidden. Returns without change when there is no header
        /// row or cmPh is empty.
        /// </summary>
        private void Hide_Col_Yn()
        {
            if (voucherlib.drvPh == null || voucherlib.cmPh.Count <= 0) return;
            if (((voucher)voucherlib.frmVoucher).txbHide_col_yn.Checked)
            {
                // The first detail grid's currency price and amount columns, ma_vv and the four
                // source-document number columns are switched together.
                voucherlib.ListGridDetails[0].Cols["gia_nt0"].Visible = true;
                voucherlib.ListGridDetails[0].Cols["tien_nt0"].Visible = true;
                voucherlib.ListGridDetails[0].Cols["gia_nt"].Visible = true;
                voucherlib.ListGridDetails[0].Cols["tien_nt"].Visible = true;
                voucherlib.ListGridDetails[0].Cols["ma_vv"].Visible = true;
                voucherlib.ListGridDetails[0].Cols["so_ct_po1"].Visible = true;
                voucherlib.ListGridDetails[0].Cols["so_ct_hda"].Visible = true;
                voucherlib.ListGridDetails[0].Cols["so_ct_qc1"].Visible = true;
                voucherlib.ListGridDetails[0].Cols["so_ct_pxc"].Visible = true;

                // In the third detail grid, only the debit and credit account columns tk_no and
                // tk_co follow the checkbox.
                voucherlib.ListGridDetails[2].Cols["tk_no"].Visible = true;
                voucherlib.ListGridDetails[2].Cols["tk_co"].Visible = true;

                ((voucher)voucherlib.frmVoucher).lblT_Tien.Visible = true;
                ((voucher)voucherlib.frmVoucher).txtT_Tien_Nt.Visible = true;
                ((voucher)voucherlib.frmVoucher).txtT_Tien.Visible = true;
            }
            else
            {
                // Hides the same nine first-grid columns that the checked branch shows, so both
                // branches must be edited together.
                voucherlib.ListGridDetails[0].Cols["gia_nt0"].Visible = false;
                voucherlib.ListGridDetails[0].Cols["tien_nt0"].Visible = false;
                voucherlib.ListGridDetails[0].Cols["gia_nt"].Visible = false;
                voucherlib.ListGridDetails[0].Cols["tien_nt"].Visible = false;
                voucherlib.ListGridDetails[0].Cols["ma_vv"].Visible = false;
                voucherlib.ListGridDetails[0].Cols["so_ct_po1"].Visible = false;
                voucherlib.ListGridDetails[0].Cols["so_ct_hda"].Visible = false;
                voucherlib.ListGridDetails[0].Cols["so_ct_qc1"].Visible = false;
                voucherlib.ListGridDetails[0].Cols["so_ct_pxc"].Visible = false;

                // Hides the same two third-grid account columns that the checked branch shows.
                voucherlib.ListGridDetails[2].Cols["tk_no"].Visible = false;
                voucherlib.ListGridDetails[2].Cols["tk_co"].Visible = false;

                ((voucher)voucherlib.frmVoucher).lblT_Tien.Visible = false;
                ((voucher)voucherlib.frmVoucher).txtT_Tien_Nt.Visible = false;
                ((voucher)voucherlib.frmVoucher).txtT_Tien.Visible = false;
            }
        }
        #endregion


    }
}
