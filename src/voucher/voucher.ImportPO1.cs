/*
 * Copies orders ticked in a lookup list into the voucher being edited, together with their ticked
 * lines, discounts and charges, and handles the list grid's keys, clicks, menu and toolbar. The
 * grid handlers set a tag column on order rows and on the detail rows of the current order.
 * ImportItemPO1 reads orders with tag 1 and lines with a non-zero tag. For each order it writes
 * the order's header into the shared header row and the form controls, then appends lines,
 * discounts and charges with line numbers stepped by 8. Charge allocation and a full recalculation
 * run once at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FA.Form;
using FA.Form.Control;
using C1.Win.C1FlexGrid;
using FA.Global;
using voucherlib;

namespace voucher
{
    public partial class voucher : FAForm
    {
        #region Nhap tu PO1, 0, 3

        /// <summary>
        /// Clears the voucher's three detail tables and refills them from every ticked order. The
        /// header is rewritten for each order, so after several orders it holds the last order's
        /// values. The currency and rate are set per order before that order's lines are priced, so
        /// each order's lines use its own rate. importing is set to true for the run and reset
        /// after the final recalculation.
        /// </summary>
        public  void ImportItemPO1()
        {
            // Nhap tu Ctpo1, ctck30, ctcp30
            try
            {
                // Removes the voucher's existing item lines so that the import replaces them
                // instead of adding to them; any exception thrown while deleting is swallowed and
                // the import continues.
                foreach (System.Data.DataRowView drv in voucherlib.voucherlib.ListDataViews[1])
                    drv.Delete();
            }
            catch { }
            try
            {
                // Clears the second table in the same way; below, this table receives the ctcp30
                // charge rows.
                foreach (System.Data.DataRowView drv in voucherlib.voucherlib.ListDataViews[2])
                    drv.Delete();
            }
            catch { }
            try
            {
                // Clears the third table in the same way; below, this table receives the ctck30
                // discount rows.
                foreach (System.Data.DataRowView drv in voucherlib.voucherlib.ListDataViews[3])
                    drv.Delete();
            }
            catch { }
                        
                       
            importing = true;
            ImportView = frmList.dv;
            // ImportView refers to the list's own DataView, so this filter also stays on the list
            // grid after the import; the tag test inside the loop repeats the same condition.
            ImportView.RowFilter = "tag = 1";
            // Starting line number used when a target table has no rows: -32768, then -32760,
            // -32752 and so on.
            int ln = System.Int16.MinValue;
            for (int k = 0; k < ImportView.Count; k++)
            {
                if (Public.Get_Int(ImportView[k]["tag"]) == 0) continue;

                string stt_rec = Strings.Trim(Public.Get_String(ImportView[k]["stt_rec"]));
                string so_ct = Strings.Trim(Public.Get_String(ImportView[k]["so_ct"]));
                string ma_kh = Public.Get_String(ImportView[k]["ma_kh"]).Trim();
                string ten_kh = Public.Get_String(ImportView[k]["ten_kh"]).Trim();
                string dia_chi = Public.Get_String(ImportView[k]["dia_chi"]).Trim();
                string ong_ba3 = Public.Get_String(ImportView[k]["ong_ba3"]).Trim();
                string dia_chi3 = Public.Get_String(ImportView[k]["dia_chi3"]).Trim();
                string ma_nt = Public.Get_String(ImportView[k]["ma_nt"]);
                decimal ty_gia = Public.Get_Decimal(ImportView[k]["ty_gia"]);

                // Links the header to the source order through its record id and number.
                voucherlib.voucherlib.drvPh["stt_rec_dh"] = stt_rec;
                voucherlib.voucherlib.drvPh["so_dh"] = so_ct;

                // In each chained assignment the form control gets the value first and the header
                // column receives that same value.
                voucherlib.voucherlib.drvPh["ma_kh"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_Kh.Value = ma_kh;
                voucherlib.voucherlib.drvPh["ten_kh"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtTen_Kh.Value = ten_kh;
                voucherlib.voucherlib.drvPh["dia_chi"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtDia_chi.Value = dia_chi;
                voucherlib.voucherlib.drvPh["ong_ba3"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtOng_ba3.Value = ong_ba3;
                voucherlib.voucherlib.drvPh["dia_chi3"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtDia_chi3.Value = dia_chi3;
                // The ma_nx value comes from Defaults, not from the order.
                voucherlib.voucherlib.drvPh["ma_nx"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_Nx.Value = Defaults.ma_nx;
                // Ma_Nt and Ty_Gia on voucherlib are read by all the amount calculations below, so
                // they must be set before the lines are built.
                voucherlib.voucherlib.drvPh["ma_nt"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_Nt.Value = voucherlib.voucherlib.Ma_Nt = ma_nt;
                voucherlib.voucherlib.drvPh["ty_gia"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtTy_Gia.Value = voucherlib.voucherlib.Ty_Gia = ty_gia;



                //-------------------------------
                string ma_kh2 = Public.Get_String(ImportView[k]["ma_kh2"]).Trim();
                string ten_kh2 = Public.Get_String(ImportView[k]["ten_kh2"]).Trim();
                string dia_chi2 = Public.Get_String(ImportView[k]["dia_chi2"]).Trim();
                string ma_so_thue2 = Public.Get_String(ImportView[k]["ma_so_thue2"]).Trim();

                voucherlib.voucherlib.drvPh["ma_kh2"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_kh2.Value = ma_kh2;
                voucherlib.voucherlib.drvPh["ten_kh2"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtTen_kh2.Value = ten_kh2;
                voucherlib.voucherlib.drvPh["dia_chi2"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtDia_chi2.Value = dia_chi2;
                voucherlib.voucherlib.drvPh["ma_so_thue2"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_So_Thue2.Value = ma_so_thue2;
                ApplyCurrencyVisibility();

                int loai_gia = Public.Get_Int(ImportView[k]["loai_gia"]);
                int cach_tinh_thue = Public.Get_Int(ImportView[k]["cach_tinh_thue"]);
                int cach_tinh_ck = Public.Get_Int(ImportView[k]["cach_tinh_ck"]);
                voucherlib.voucherlib.drvPh["loai_gia"] = loai_gia;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtLoai_gia.Checked = Public.Get_Bool(loai_gia);
                voucherlib.voucherlib.drvPh["cach_tinh_thue"] = cach_tinh_thue;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtCach_tinh_thue.Checked = Public.Get_Bool(cach_tinh_thue);
                voucherlib.voucherlib.drvPh["cach_tinh_ck"] = cach_tinh_ck;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtCach_tinh_ck.Checked = Public.Get_Bool(cach_tinh_ck);
                voucherlib.voucherlib.drvPh["ma_bang_gia"] = Public.Get_String(ImportView[k]["ma_bang_gia"]);
                voucherlib.voucherlib.drvPh["dien_giai"] = Public.Get_String(ImportView[k]["dien_giai"]);
               
                voucherlib.voucherlib.drvPh["ma_tt"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_tt.Value = Public.Get_String(ImportView[k]["ma_tt"]);
                // The payment term name is looked up in dmtt by the order's code; QuoteSql doubles
                // any apostrophe so the code stays inside the quoted literal.
                string ten_tt = Public.Get_String(Sql.GetValue(Public.cn, "dmtt", "ten_tt", "ma_tt = '" + QuoteSql(ImportView[k]["ma_tt"]) + "'"));
                voucherlib.voucherlib.drvPh["ten_tt"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtTen_tt.Value = ten_tt;
                voucherlib.voucherlib.drvPh["ngay_tt"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtNgay_tt.Value = Public.Get_DateTime(ImportView[k]["ngay_tt"]);
                voucherlib.voucherlib.drvPh["pt_tt_ck"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtPt_tt_ck.Value = Public.Get_Decimal(ImportView[k]["pt_tt_ck"]);
                voucherlib.voucherlib.drvPh["ngay_tt_ck"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtNgay_tt_ck.Value = Public.Get_DateTime(ImportView[k]["ngay_tt_ck"]);
                voucherlib.voucherlib.drvPh["ma_httt"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_httt.Value = Public.Get_String(ImportView[k]["ma_httt"]);
                // The payment method name is looked up the same way in dmhttt.
                string ten_httt = Public.Get_String(Sql.GetValue(Public.cn, "dmhttt", "ten_httt", "ma_httt = '" + QuoteSql(ImportView[k]["ma_httt"]) + "'"));
                voucherlib.voucherlib.drvPh["ten_httt"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtTen_httt.Value = ten_httt;
                //-------------------------------

                if (voucherlib.voucherlib.ListDataViews[1].Count != 0)
                    ln = Public.Get_Int(voucherlib.voucherlib.ListDataTables[1].Compute("MAX(ln)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'")) + 8;
                // Narrows the shared detail view to this order's lines; after the import the view
                // is left filtered on the last order.
                ImportDetailView.RowFilter = "stt_rec = '" + stt_rec + "'";
                for (int i = 0; i < ImportDetailView.Count; i++)
                {
                    //Neu k nhap dong cnay thi next
                    if (Public.Get_Int(ImportDetailView[i]["tag"]) == 0) continue;

                    #region Nhap ctpo1

                    // Each ticked line of the order becomes a new row of the first detail table,
                    // linked to the order through both the _po1 columns and the _dh columns.
                    System.Data.DataRow newRow = voucherlib.voucherlib.ListDataTables[1].NewRow();
                    newRow["stt_rec"] = voucherlib.voucherlib.curVoucherID;
                    // When the table held rows before this order, ln was reset to this voucher's
                    // highest line number plus 8; otherwise it carries on from its previous value,
                    // which may be the start value or a number last used for another table.
                    newRow["ln"] = ln;
                    newRow["stt_rec_po1"] = stt_rec;
                    newRow["so_ct_po1"] = so_ct;
                    newRow["ln_po1"] = ImportDetailView[i]["ln"];
                    newRow["ln_po12"] = ImportDetailView[i]["ln2"];
                    newRow["stt_rec_dh"] = stt_rec;
                    newRow["so_dh"] = so_ct;
                    newRow["ln_dh"] = ImportDetailView[i]["ln"];
                    newRow["ln_dh2"] = ImportDetailView[i]["ln2"];
                    newRow["loai_vt_xuat"] = ImportDetailView[i]["loai_vt_xuat"];
                    newRow["ma_vt"] = ImportDetailView[i]["ma_vt"];
                    newRow["ten_vt"] = ImportDetailView[i]["ten_vt"];
                    newRow["po_khsx"] = ImportDetailView[i]["po_khsx"];
                    newRow["dau_tuan"] = ImportDetailView[i]["dau_tuan"];

                    newRow["dvt"] = ImportDetailView[i]["dvt"];
                    newRow["muc_dich_sd"] = ImportDetailView[i]["muc_dich_sd"];
                    newRow["dien_giai"] = ImportDetailView[i]["dien_giai"];
                    newRow["ngay_de_nghi_nh"] = ImportDetailView[i]["ngay_de_nghi_nh"];
                    newRow["so_ct_dhb"] = ImportDetailView[i]["so_ct_dhb"];
                    
                    // When qc_yn is 0 the warehouse comes from the item's own record in dmvt;
                    // otherwise it is the default warehouse of voucher code PR1 for the session's
                    // unit.
                    int qc_yn = Public.Get_Int(ImportDetailView[i]["qc_yn"]);
                    if (qc_yn == 0)
                    {
                        newRow["ma_kho"] = Public.Get_String(Sql.GetValue(Public.cn, "dmvt", "ma_kho", "ma_vt = '" + QuoteSql(newRow["ma_vt"]) + "'"));
                    }
                    else newRow["ma_kho"] = Public.Get_String(Sql.GetValue(Public.cn, "dmctdf", "ma_kho", "ma_ct = 'PR1' and ma_dvcs = '" + QuoteSql(Session.DfUnit) + "'"));

                    // Conversion factor for the item and the line's unit; a missing or zero factor
                    // becomes 1, so so_luong1 falls back to so_luong.
                    decimal he_so = Public.Get_Decimal(Sql.GetValue(Public.cn, "dmqddvt", "he_so", "ma_vt ='" + QuoteSql(ImportDetailView[i]["ma_vt"]) + "' and dvt = '" + QuoteSql(ImportDetailView[i]["dvt"]) + "'"));
                    newRow["he_so"] = he_so = (he_so == 0 ? 1 : he_so);

                    newRow["ma_lo"] = "";

                    decimal so_luong = Public.Get_Decimal(ImportDetailView[i]["so_luong"]);
                    newRow["so_luong"] = FA.Global.Math.Round(so_luong, Options.Int("M_ROUND_SL"));
                    // Quantity in the item's base unit, e.g. 3 boxes with he_so 12 gives so_luong1
                    // = 36.
                    newRow["so_luong1"] = FA.Global.Math.Round(so_luong * he_so, Options.Int("M_ROUND_SL"));

                    decimal gia_nt = Public.Get_Decimal(ImportDetailView[i]["gia_nt"]);
                    newRow["gia_mua_nt"] = gia_nt;
                    // The line amount uses the unrounded quantity and price, e.g. 2 × 10.5 = 21 in
                    // the order currency.
                    decimal tien_mua_nt = FA.Global.Math.Round(so_luong * gia_nt, Options.Int("M_ROUND_TIEN_NT"));
                    newRow["tien_mua_nt"] = tien_mua_nt;

                    // Prices and amounts are converted separately and each is rounded with its own
                    // option, e.g. at Ty_Gia 23000 price 10.5 gives 241500 and amount 21 gives
                    // 483000.
                    decimal gia_mua = FA.Global.Math.Round(gia_nt * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_GIA"));
                    newRow["gia_mua"] = gia_mua;
                    decimal tien_mua = FA.Global.Math.Round(tien_mua_nt * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_TIEN"));
                    newRow["tien_mua"] = tien_mua;

                    //Tinh thue nk

                    string tk_thue_nk = Public.Get_String(ImportDetailView[i]["tk_thue_nk"]);
                    string ma_thue_nk = Public.Get_String(ImportDetailView[i]["ma_thue_nk"]);
                    decimal thue_suat_nk = Public.Get_Decimal(ImportDetailView[i]["thue_suat_nk"]);

                    newRow["tk_thue_nk"] = tk_thue_nk;
                    newRow["ma_thue_nk"] = ma_thue_nk;
                    newRow["thue_suat_nk"] = thue_suat_nk;
                    // Import tax is a percentage of the foreign amount, e.g. 21 at 5 % gives nk_nt
                    // 1.05 before rounding, then it is converted at Ty_Gia.
                    decimal nk_nt = FA.Global.Math.Round(tien_mua_nt * thue_suat_nk / 100, Options.Int("M_ROUND_TIEN_NT"));
                    newRow["nk_nt"] = nk_nt;
                    decimal nk = FA.Global.Math.Round(nk_nt * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_TIEN"));
                    newRow["nk"] = nk;

                    // When the voucher currency equals the M_MA_NT0 option, no rate is applied:
                    // local and foreign values are equal and they are rounded with M_ROUND_TIEN
                    // instead of M_ROUND_TIEN_NT.
                    if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                    {
                        newRow["gia_mua"] = gia_mua = gia_nt;
                        newRow["tien_mua_nt"] = tien_mua_nt = FA.Global.Math.Round(gia_nt * so_luong, Options.Int("M_ROUND_TIEN"));
                        newRow["tien_mua"] = tien_mua = tien_mua_nt;
                        newRow["nk_nt"] = nk_nt = FA.Global.Math.Round(tien_mua_nt * thue_suat_nk / 100, Options.Int("M_ROUND_TIEN"));
                        // The nk column receives nk_nt, because in this currency the two amounts
                        // are equal.
                        newRow["nk"] = nk_nt;
                    }


                    //---------Nhap chiet khau luc mua


                    System.Data.DataRowView PO1;
                    // Reads the matching line of the source order by its record id and line
                    // number; when nothing is found, the discount and VAT columns stay unset and
                    // the import tax computed above is kept.
                    PO1 = FA.Business.Poctpr1.GetLnDetailFromPO1(stt_rec, Public.Get_Int(ImportDetailView[i]["ln"]));
                    if (PO1 != null)
                    {
                        string ma_ck = Public.Get_String(PO1["ma_ck"]);
                        // An empty discount code on the order line is replaced by Defaults.ma_ck.
                        newRow["ma_ck"] = (ma_ck == "" ? Defaults.ma_ck : ma_ck);

                        decimal pt_ck = Public.Get_Decimal(PO1["pt_ck"]);
                        newRow["pt_ck"] = pt_ck;
                        newRow["pt_ck2"] =   Public.Get_Decimal(PO1["pt_ck2"]);
                        newRow["ck_nt2"] =  Public.Get_Decimal(PO1["ck_nt2"]);
                        newRow["pt_ck3"] =  Public.Get_Decimal(PO1["pt_ck3"]);
                        newRow["ck_nt3"] =  Public.Get_Decimal(PO1["ck_nt3"]);
                        newRow["dvt_ck4"] =  Public.Get_Decimal(PO1["dvt_ck4"]);
                        newRow["pt_ck4"] =  Public.Get_Decimal(PO1["pt_ck4"]);
                        newRow["dvt_ck5"] =  Public.Get_Decimal(PO1["dvt_ck5"]);
                        newRow["pt_ck5"] =  Public.Get_Decimal(PO1["pt_ck5"]);
                       

                        //Tinh thue GTGT
                        newRow["ma_thue"] = PO1["ma_thue"];
                        decimal thue_suat = Public.Get_Decimal(PO1["thue_suat"]);
                        newRow["thue_suat"] = thue_suat;


                        // The import tax fields of the order line override those taken from the
                        // detail view, and the tax is recomputed on the tien_mua_nt already
                        // calculated above.
                        tk_thue_nk = Public.Get_String(PO1["tk_thue_nk"]);
                        ma_thue_nk = Public.Get_String(PO1["ma_thue_nk"]);
                        thue_suat_nk = Public.Get_Decimal(PO1["thue_suat_nk"]);

                        newRow["tk_thue_nk"] = tk_thue_nk;
                        newRow["ma_thue_nk"] = ma_thue_nk;
                        newRow["thue_suat_nk"] = thue_suat_nk;
                        newRow["nk_nt"] = nk_nt = FA.Global.Math.Round(tien_mua_nt * thue_suat_nk / 100, Options.Int("M_ROUND_TIEN_NT"));
                        newRow["nk"] = nk = FA.Global.Math.Round(nk_nt * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_TIEN"));

                        // Same rule for the M_MA_NT0 currency: no conversion and M_ROUND_TIEN
                        // rounding.
                        if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                        {
                            newRow["nk_nt"] = nk_nt = FA.Global.Math.Round(tien_mua_nt * thue_suat_nk / 100, Options.Int("M_ROUND_TIEN"));
                            newRow["nk"] = nk_nt;
                        }
                    }

                    // The item account is copied whether or not the order line was found.
                    newRow["tk_vt"] = ImportDetailView[i]["tk_vt"];

                    // Lines with a zero or negative quantity are built but not added, and ln does
                    // not advance for them; Add_Ctlo is given the line's number and quantity only
                    // for added rows.
                    if (so_luong > 0)
                    {
                        voucherlib.voucherlib.ListDataTables[1].Rows.Add(newRow);
                        //cập nhật giá trị vào cttonctl
                        Add_Ctlo(Public.Get_String(ImportDetailView[i]["ma_vt"]), ln, so_luong);
                        ln += 8;
                    }
                    #endregion
                }
                // The total covers the lines of the current voucher taken from this order.
                // Percentage discounts below are taken on this total.
                decimal tien_mua_nt_new = Public.Get_Decimal(voucherlib.voucherlib.ListDataTables[1].Compute("SUM(tien_mua_nt)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "' AND stt_rec_po1 = '" + QuoteSql(stt_rec) + "'"));
                // The discount rows get their own numbering: the highest line number in the third
                // table plus 8 when that view has rows, otherwise ln continues from its current
                // value.
                if (voucherlib.voucherlib.ListDataViews[3].Count != 0)
                    ln = Public.Get_Int(voucherlib.voucherlib.ListDataTables[3].Compute("MAX(ln)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'")) + 8;

                // Reads every discount row stored for this order; the record id is quoted before
                // it is placed in the SQL.
                ImportDiscountView = FA.Business.Poctpr1.GetDataView("SELECT * FROM ctck30 WHERE stt_rec = '" + QuoteSql(stt_rec) + "'", "ctck30");
                for (int i = 0; i < ImportDiscountView.Count; i++)
                {
                    #region Nhap ctck30

                    System.Data.DataRow newRow = voucherlib.voucherlib.ListDataTables[3].NewRow();
                    newRow["ma_ct"] = voucherlib.voucherlib.Ma_Ct;
                    newRow["stt_rec"] = voucherlib.voucherlib.curVoucherID;
                    newRow["ln"] = ln;
                    string ma_ck = Public.Get_String(ImportDiscountView[i]["ma_loai_ck"]);
                    newRow["ma_loai_ck"] = ma_ck;
                    newRow["ten_loai_ck"] = ImportDiscountView[i]["ten_loai_ck"];
                    newRow["loai_ck"] = ImportDiscountView[i]["loai_ck"];
                    newRow["loai_ck2"] = ImportDiscountView[i]["loai_ck2"];
                    newRow["loai_ck3"] = ImportDiscountView[i]["loai_ck3"];
                    newRow["ma_ck"] = ImportDiscountView[i]["ma_ck"];

                    decimal pt_ck = Public.Get_Decimal(ImportDiscountView[i]["pt_ck"]);
                    decimal tien_ck_nt = Public.Get_Decimal(ImportDiscountView[i]["tien_ck_nt"]);
                    // A percentage discount is recomputed on the imported total, e.g. pt_ck 2 on
                    // 1500 gives 30; when the percentage or the total is zero, the stored amount
                    // is kept.
                    if (pt_ck * tien_mua_nt_new != 0) tien_ck_nt = FA.Global.Math.Round(pt_ck * tien_mua_nt_new / 100, Options.Int("M_ROUND_TIEN_NT"));

                    // The local discount is the foreign amount times Ty_Gia, rounded with
                    // M_ROUND_TIEN.
                    decimal tien_ck = FA.Global.Math.Round(tien_ck_nt * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_TIEN"));

                    if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                    {
                        // In the M_MA_NT0 currency, a percentage discount sets both amounts to the
                        // same value rounded with M_ROUND_TIEN; a fixed discount keeps the amount
                        // converted above.
                        if (pt_ck * tien_mua_nt_new != 0) tien_ck = tien_ck_nt = FA.Global.Math.Round(pt_ck * tien_mua_nt_new / 100, Options.Int("M_ROUND_TIEN"));
                    }

                    newRow["pt_ck"] = pt_ck;
                    newRow["tien_ck_nt"] = tien_ck_nt;
                    newRow["tien_ck"] = tien_ck;
                    newRow["tk_no"] = ImportDiscountView[i]["tk_no"];
                    newRow["tk_co"] = ImportDiscountView[i]["tk_co"];
                    // Rows without a discount type code are dropped and do not use up a line
                    // number.
                    if (ma_ck != "")
                    {
                        voucherlib.voucherlib.ListDataTables[3].Rows.Add(newRow);
                        ln += 8;
                    }

                    #endregion
                }
                // The charge rows are numbered from the highest line number in the second table
                // plus 8 when that view has rows, otherwise from the current ln.
                if (voucherlib.voucherlib.ListDataViews[2].Count != 0)
                    ln = Public.Get_Int(voucherlib.voucherlib.ListDataTables[2].Compute("MAX(ln)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'")) + 8;

                ImportChargeView = FA.Business.Poctpr1.GetDataView("SELECT * FROM ctcp30 WHERE stt_rec = '" + QuoteSql(stt_rec) + "'", "ctcp30");
                for (int i = 0; i < ImportChargeView.Count; i++)
                {
                    System.Data.DataRow newRow = voucherlib.voucherlib.ListDataTables[2].NewRow();
                    newRow["ma_ct"] = voucherlib.voucherlib.Ma_Ct;
                    newRow["stt_rec"] = voucherlib.voucherlib.curVoucherID;
                    newRow["ln"] = ln;
                    string ma_cp = Public.Get_String(ImportChargeView[i]["ma_cp"]);
                    newRow["ma_cp"] = ma_cp;
                    // The charge name is looked up in dmcp by matching the ma_loai column against
                    // the row's ma_cp.
                    string ten_cp = Public.Get_String(Sql.GetValue(Public.cn, "dmcp", "ten_cp", "ma_loai = '" + QuoteSql(ma_cp) + "'"));
                    newRow["ten_cp"] = ten_cp;
                    decimal tien_cp = 0;
                    decimal tien_cp_nt = 0;
                    newRow["tien_cp"] = tien_cp = Public.Get_Decimal(ImportChargeView[i]["tien_cp"]);
                    newRow["tien_cp_nt"] = tien_cp_nt = Public.Get_Decimal(ImportChargeView[i]["tien_cp_nt"]);
                    // In the M_MA_NT0 currency both charge amounts become the rounded foreign
                    // amount; in other currencies the stored amounts are kept unchanged.
                    if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                    {
                        tien_cp = tien_cp_nt = FA.Global.Math.Round(tien_cp_nt, Options.Int("M_ROUND_TIEN"));
                    }
                    newRow["tien_cp"] = tien_cp;
                    newRow["tien_cp_nt"] = tien_cp_nt;

                    // Rows without a charge code are dropped and do not advance ln.
                    if (ma_cp != "")
                    {
                        voucherlib.voucherlib.ListDataTables[2].Rows.Add(newRow);
                        
                        ln += 8;
                    }
                }
            }

            // Runs once after all selected orders are in, so the allocation works on the lines,
            // discounts and charges of every order together.
            AllocateCharge();
            //calc header after alloc cp ck
            ReCalAllOnRows();           
            importing = false;
        }
        #endregion

        #region toolbar events

        /// <summary>
        /// Dispatches on the menu item's position: 0 imports, 1 does nothing, 2 closes the list
        /// form.
        /// </summary>
        private void Main_mnuItems_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.MenuItem mnuItem = sender as System.Windows.Forms.MenuItem;
            switch (mnuItem.Index)
            {
                case 0:
                    ImportItemPO1();
                    break;

                case 1:
                    break;

                case 2:
                    frmList.FormList.Close();
                    break;
            }
        }

        /// <summary>
        /// Dispatches on the clicked button's image index, with the same meanings as the menu
        /// positions.
        /// </summary>
        private void Main_tbFile_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            System.Windows.Forms.ToolBarButton btn = e.Button;
            switch (btn.ImageIndex)
            {
                //Nhap tu don han
                case 0:
                    ImportItemPO1();
                    // Unlike the menu path, the toolbar closes formMain after the import.
                    formMain.Close();
                    break;

                case 1:
                    break;

                case 2:
                    frmList.FormList.Close();
                    break;
            }
        }
        #endregion

        #region functions

        /// <summary>
        /// Escapes a value for use inside a single-quoted SQL literal by doubling apostrophes, e.g.
        /// a'b becomes a''b; null and DBNull both become an empty string.
        /// </summary>
        private static string QuoteSql(object value)
        {
            return System.Convert.ToString(value).Replace("'", "''");
        }

        private static void grdKeyup(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Space without Ctrl applies the current order row's tag to its detail lines; the
            // non-short-circuit & gives the same result as && here.
            if (!e.Control & e.KeyCode == System.Windows.Forms.Keys.Space)
            {
                SelectRow();
            }
            // Ctrl+U clears the tag on every order in the list; the grid is refreshed after either
            // key.
            if (e.Control & e.KeyCode == System.Windows.Forms.Keys.U)
            {
                SelectRows(0);
            }
            frmList.FormList.grdLookUp.Refresh();
        }

        /// <summary>
        /// Sets tag to lType on every row visible in the list's DataView under its current filter;
        /// the detail lines are not touched.
        /// </summary>
        private static void SelectRows(int lType)
        {
            int lCount = frmList.dv.Count - 1;
            for (int i = 0; i <= lCount; i++)
            {
                frmList.dv[i]["tag"] = lType;
            }
        }

        /// <summary>
        /// Does not flip the tag itself: it reads the current order row's tag and copies it down to
        /// that order's lines, where 1 stays 1 and any other value, e.g. 2, becomes 0.
        /// </summary>
        private static void SelectRow()
        {
            if (Public.Get_Int(frmList.drv["tag"]) == 1)
            {
                frmList.drv["tag"] = 1;
                SelectRowsCt(1);
            }
            else
            {
                frmList.drv["tag"] = 0;
                SelectRowsCt(0);
            }
        }

        /// <summary>
        /// Sets tag on every row currently in ImportDetailView, which cm_PositionChanged has
        /// filtered to the current order, then redraws the detail grid.
        /// </summary>
        public static void SelectRowsCt(int lType)
        {
            int lCount = ImportDetailView.Count - 1;
            for (int i = 0; i <= lCount; i++)
            {
                ImportDetailView[i]["tag"] = lType;
            }
            gridLookUpCt.Refresh();
        }

        /// <summary>
        /// Works on its own DataView over ImportOrderTable, so the filter of ImportDetailView is
        /// left as it was; stt_rec is inserted into the filter without quoting.
        /// </summary>
        public static void SelectRowsCt2(string stt_rec, int lType)
        {
            System.Data.DataView dv2 = new System.Data.DataView(ImportOrderTable);
            dv2.RowFilter = "stt_rec = '" + stt_rec + "'";

            int lCount = dv2.Count - 1;
            for (int i = 0; i <= lCount; i++)
            {
                dv2[i]["tag"] = lType;
            }
            gridLookUpCt.Refresh();
        }
        /// <summary>
        /// The detail filter is updated first, so that SelectRow marks the lines of the clicked
        /// order; only single clicks in the column named TAG, matched trimmed and upper-cased,
        /// change the tags.
        /// </summary>
        private static void grdMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            cm_PositionChanged(sender, e);

            if (e.Clicks == 1 & Strings.Trim(frmList.FormList.grdLookUp.Cols[frmList.FormList.grdLookUp.Col].Name.ToUpper()) == "TAG")
            {
                SelectRow();
            }
            frmList.FormList.grdLookUp.Refresh();
        }

        /// <summary>
        /// Keeps ImportDetailView filtered to the lines of the list's current order; when there is
        /// no current row, the filter is left unchanged.
        /// </summary>
        private static void cm_PositionChanged(object sender, System.EventArgs e)
        {
            if (frmList.drv != null) ImportDetailView.RowFilter = "stt_rec = '" + Public.Get_String(frmList.drv["stt_rec"]) + "'";
        }


        #endregion
    }
}
