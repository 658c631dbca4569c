/*
 * Copies tagged source rows into the voucher being edited. ImportItemTO2 empties detail views 1–3.
 * Then, for each tagged row of ImportView, it writes header values into voucherlib.drvPh and the
 * matching form text boxes and adds detail rows from ImportDetailView. It also adds rows to tables
 * 3 and 2 built from the ctck30 and ctcp30 records reached through ct96. Line numbers step by 8,
 * and the importing flag stays set until ReCalAllOnRows has run. RetrieveItemsFromQC1 checks the
 * header, configures Processlib.ProcessData, and hands the views it fetches to ImportItemQC1.
 */
#region Using
using System;
using System.Data;
using System.Windows.Forms;

using Newtonsoft.Json;
using Npgsql;

using C1.Win.C1FlexGrid;
using C1.Win.C1List;
using C1.Win.C1Input;
#endregion

namespace voucher
{
	/// <summary>
	/// Summary description for voucher.
	/// </summary>
	public partial class voucher : FA.Form.Control.FAForm
	{
        #region Copy Voucher

        /// <summary>
        /// Rebuilds the voucher's detail, table 3 and table 2 rows from the tagged rows of
        /// ImportView and ImportDetailView. It reads and writes the shared voucherlib state: drvPh,
        /// ListDataTables, ListDataViews, Ma_Nt, Ty_Gia and curVoucherID.
        /// </summary>
        public void ImportItemTO2()
        {
            // clear all grid rows
            try
            {
                // Any exception while deleting is swallowed by the empty catch, so the import goes
                // on even if this view was not fully emptied.
                foreach (DataRowView dr in voucherlib.voucherlib.ListDataViews[1])
                    dr.Delete();
            }
            catch { }
            try
            {
                // Same pattern for view 2, which holds the rows later rebuilt from ctcp30.
                foreach (DataRowView dr in voucherlib.voucherlib.ListDataViews[2])
                    dr.Delete();
            }
            catch { }
            try
            {
                // Same pattern for view 3, which holds the rows later rebuilt from ctck30.
                foreach (DataRowView dr in voucherlib.voucherlib.ListDataViews[3])
                    dr.Delete();
            }
            catch { }
            // Set before any row or header value is written and cleared only after the
            // recalculation at the end. There is no finally, so an exception in between leaves it
            // true.
            importing = true;
            // Starting value used when a target view is empty. With it the first row gets -32768,
            // the next -32760, and so on. The same ln variable is carried into the table 3 and
            // table 2 loops and across outer iterations.
            int ln = Int16.MinValue;
            for (int i = 0; i < ImportView.Count; i++)
            {
                // Source rows whose tag reads as 0 are skipped entirely, header included.
                if (FA.Global.Public.Get_Int(ImportView[i]["tag"]) == 0) continue;
                // These values are trimmed, while ma_nt at the next step is taken untrimmed.
                string stt_rec = FA.Global.Strings.Trim(
                    FA.Global.Public.Get_String(ImportView[i]["stt_rec"]));
                string so_ct = FA.Global.Strings.Trim(
                    FA.Global.Public.Get_String(ImportView[i]["so_ct"]));
                string ma_kh = FA.Global.Public.Get_String(
                    ImportView[i]["ma_kh"]).Trim();
                string ten_kh = FA.Global.Public.Get_String(
                    ImportView[i]["ten_kh"]).Trim();
                string dia_chi = FA.Global.Public.Get_String(
                    ImportView[i]["dia_chi"]).Trim();
                string ma_nt = FA.Global.Public.Get_String(ImportView[i]["ma_nt"]);
                decimal ty_gia = FA.Global.Public.Get_Decimal(ImportView[i]["ty_gia"]);
                // Looks up the PO1 record named by stt_rec_po1. When none is found, ong_ba3 and
                // dia_chi3 stay empty and the PO1 header block below is skipped.
                DataRowView drvPo1 = FA.Business.Poctpr1.GetDataFromPO1(
                    FA.Global.Public.Get_String(ImportView[i]["stt_rec_po1"]));
                string ong_ba3 = string.Empty;
                string dia_chi3 = string.Empty;
                if (drvPo1 != null) 
                {
                    ong_ba3 = FA.Global.Public.Get_String(drvPo1["ong_ba3"]);
                    dia_chi3 = FA.Global.Public.Get_String(drvPo1["dia_chi3"]);
                }

                // set header date
                voucherlib.voucherlib.drvPh["so_lenh_vc"] = so_ct;
                // Every tagged source row overwrites the same header. With several tagged rows the
                // last one's header values remain, while their detail rows accumulate.
                voucherlib.voucherlib.drvPh["stt_rec_vc"] = stt_rec;
                // In each chained assignment the value goes into the text box first, and the same
                // value is then stored in drvPh.
                voucherlib.voucherlib.drvPh["ma_kh"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_Kh.Value = ma_kh;
                voucherlib.voucherlib.drvPh["ten_kh"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtTen_Kh.Value = ten_kh;
                voucherlib.voucherlib.drvPh["dia_chi"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtDia_chi.Value = dia_chi;
                voucherlib.voucherlib.drvPh["ong_ba3"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtOng_ba3.Value = ong_ba3;
                voucherlib.voucherlib.drvPh["dia_chi3"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtDia_chi3.Value = dia_chi3;
                // ma_nx comes from Defaults, not from the source row.
                voucherlib.voucherlib.drvPh["ma_nx"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_Nx.Value = Defaults.ma_nx;
                // The static Ma_Nt and Ty_Gia are set here as well. The detail, discount and
                // charge amounts below depend on them.
                voucherlib.voucherlib.drvPh["ma_nt"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_Nt.Value = voucherlib.voucherlib.Ma_Nt = ma_nt;
                // The exchange rate set here converts the foreign amounts of every line added
                // afterwards.
                voucherlib.voucherlib.drvPh["ty_gia"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtTy_Gia.Value = voucherlib.voucherlib.Ty_Gia = ty_gia;
                // The second set of fields repeats ma_kh, ten_kh and dia_chi unchanged.
                voucherlib.voucherlib.drvPh["ma_kh2"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_kh2.Value = ma_kh;
                voucherlib.voucherlib.drvPh["ten_kh2"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtTen_kh2.Value = ten_kh;
                voucherlib.voucherlib.drvPh["dia_chi2"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtDia_chi2.Value = dia_chi;

                // Called once the currency and rate are in place.
                ApplyCurrencyVisibility();

                if (drvPo1 != null)
                {
                    // Pricing, tax and discount methods and the payment fields are copied from PO1
                    // only when a PO1 record was found. Otherwise the header keeps its previous
                    // values.
                    int loaiGia = FA.Global.Public.Get_Int(drvPo1["loai_gia"]);
                    voucherlib.voucherlib.drvPh["loai_gia"] = loaiGia;
                    voucherlib.voucherlib.drvPh["cach_tinh_thue"] = FA.Global.Public.Get_Int(drvPo1["cach_tinh_thue"]);
                    voucherlib.voucherlib.drvPh["cach_tinh_ck"] = FA.Global.Public.Get_Int(drvPo1["cach_tinh_ck"]);
                    voucherlib.voucherlib.drvPh["ma_bang_gia"] = FA.Global.Public.Get_String(drvPo1["ma_bang_gia"]);
                    // dien_giai comes from the source row, not from PO1, but is only written
                    // inside this branch.
                    voucherlib.voucherlib.drvPh["dien_giai"] = FA.Global.Public.Get_String(ImportView[i]["dien_giai"]);
                    voucherlib.voucherlib.drvPh["ma_tt"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_tt.Value = FA.Global.Public.Get_String(drvPo1["ma_tt"]);
                    // Each name is looked up in its catalogue by code, with QuoteSql applied to
                    // the code.
                    string ten_tt = FA.Global.Public.Get_String(FA.Global.Sql.GetValue(FA.Global.Public.cn, "dmtt", "ten_tt", "ma_tt = '" + QuoteSql(drvPo1["ma_tt"]) + "'"));
                    voucherlib.voucherlib.drvPh["ten_tt"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtTen_tt.Value = ten_tt;
                    voucherlib.voucherlib.drvPh["ngay_tt"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtNgay_tt.Value = FA.Global.Public.Get_DateTime(drvPo1["ngay_tt"]);
                    voucherlib.voucherlib.drvPh["pt_tt_ck"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtPt_tt_ck.Value = FA.Global.Public.Get_Decimal(drvPo1["pt_tt_ck"]);

                    // Copied alongside pt_tt_ck from PO1.
                    voucherlib.voucherlib.drvPh["ngay_tt_ck"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtNgay_tt_ck.Value = FA.Global.Public.Get_DateTime(drvPo1["ngay_tt_ck"]);
                    voucherlib.voucherlib.drvPh["ma_httt"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_httt.Value = FA.Global.Public.Get_String(drvPo1["ma_httt"]);
                    // Looked up the same way as ten_tt, using the PO1 ma_httt code.
                    string ten_httt = FA.Global.Public.Get_String(FA.Global.Sql.GetValue(FA.Global.Public.cn, "dmhttt", "ten_httt", "ma_httt = '" + QuoteSql(drvPo1["ma_httt"]) + "'"));
                    voucherlib.voucherlib.drvPh["ten_httt"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtTen_httt.Value = ten_httt;
                }

                // set detail data
                if (voucherlib.voucherlib.ListDataViews[1].Count > 0)
                    ln = FA.Global.Public.Get_Int(
                        voucherlib.voucherlib.ListDataTables[1].Compute("MAX(ln)",
                        "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'")) + 8;

                // Just before this, ln was reset to MAX(ln)+8 over the voucher's rows whenever
                // view 1 is not empty; for example, a current maximum of 40 gives 48. The filter
                // limits detail rows to the current source record.
                ImportDetailView.RowFilter = "stt_rec = '" + stt_rec + "'";
                for (int k = 0; k < ImportDetailView.Count; k++) 
                {
                    // Untagged detail rows are skipped.
                    if (FA.Global.Public.Get_Int(ImportDetailView[k]["tag"]) == 0) continue;
                    // The new row is only filled here. It is added to the table later, and only
                    // when its quantity is positive.
                    DataRow dr = voucherlib.voucherlib.ListDataTables[1].NewRow();
                    dr["stt_rec"] = voucherlib.voucherlib.curVoucherID;
                    dr["ln"] = ln;
                    dr["stt_rec_vc"] = ImportDetailView[k]["stt_rec"];
                    dr["ln_vc"] = ImportDetailView[k]["ln"];
                    dr["so_lenh_vc"] = ImportDetailView[k]["so_ct"];
                    // A detail row with no ct96 record for its stt_rec and ln is dropped without
                    // being added. The PO1 link fields are filled from the same dh values.
                    DataRow drCt96 = FA.Global.Sql.GetRow(FA.Global.Public.cn, "ct96", 
                        "stt_rec = '" + QuoteSql(ImportDetailView[k]["stt_rec"]) + "' AND ln = " + ImportDetailView[k]["ln"]);
                    if (drCt96 == null) continue;
                    dr["stt_rec_dh"] = drCt96["stt_rec_dh"];
                    dr["so_dh"] = drCt96["so_dh"];
                    dr["ln_dh"] = drCt96["ln_dh"];
                    dr["stt_rec_po1"] = drCt96["stt_rec_dh"];
                    dr["so_ct_po1"] = drCt96["so_dh"];
                    dr["ln_po1"] = drCt96["ln_dh"];
                    dr["loai_vt_xuat"] = ImportDetailView[k]["loai_vt_xuat"];
                    dr["ma_vt"] = ImportDetailView[k]["ma_vt"];
                    dr["ten_vt"] = ImportDetailView[k]["ten_vt"];
                    dr["dvt"] = ImportDetailView[k]["dvt"];
                    decimal he_so = FA.Global.Public.Get_Decimal(
                        FA.Global.Sql.GetValue(FA.Global.Public.cn, "dmqddvt", "he_so",
                        "ma_vt ='" + QuoteSql(ImportDetailView[k]["ma_vt"]) + "' and dvt = '" + QuoteSql(ImportDetailView[k]["dvt"]) + "'"));
                    // A missing or zero conversion factor becomes 1. For example, so_luong 5 with
                    // he_so 12 gives so_luong1 60.
                    dr["he_so"] = he_so = he_so == 0 ? 1 : he_so;
                    string ma_kho = FA.Global.Public.Get_String(ImportDetailView[k]["ma_kho"]);
                    // An empty warehouse code falls back to ImportWarehouseCode.
                    dr["ma_kho"] = ma_kho == string.Empty ? ImportWarehouseCode : ma_kho;
                    dr["ma_lo"] = "";
                    decimal so_luong = FA.Global.Public.Get_Decimal(ImportDetailView[k]["so_luong"]);
                    dr["so_luong"] = FA.Global.Math.Round(so_luong, FA.Global.Options.Int("M_ROUND_SL"));
                    dr["so_luong1"] = FA.Global.Math.Round(so_luong * he_so, FA.Global.Options.Int("M_ROUND_SL"));
                    decimal gia_nt = FA.Global.Public.Get_Decimal(ImportDetailView[k]["gia_nt"]);
                    dr["gia_mua_nt"] = gia_nt;
                    // For example, so_luong 10, gia_nt 2.5 and Ty_Gia 24000 give tien_nt 25, gia
                    // 60000 and tien 600000. gia is rounded before it is multiplied by the
                    // quantity.
                    decimal tien_nt = FA.Global.Math.Round(so_luong * gia_nt, FA.Global.Options.Int("M_ROUND_TIEN_NT"));
                    dr["tien_mua_nt"] = tien_nt;
                    decimal gia = FA.Global.Math.Round(gia_nt * voucherlib.voucherlib.Ty_Gia, FA.Global.Options.Int("M_ROUND_GIA"));
                    dr["gia_mua"] = gia;
                    decimal tien = FA.Global.Math.Round(gia * so_luong, FA.Global.Options.Int("M_ROUND_TIEN"));
                    dr["tien_mua"] = tien;
                    string tk_thue_nk = FA.Global.Public.Get_String(ImportDetailView[k]["tk_thue_nk"]);
                    string ma_thue_nk = FA.Global.Public.Get_String(ImportDetailView[k]["ma_thue_nk"]);
                    decimal thue_suat_nk = FA.Global.Public.Get_Decimal(ImportDetailView[k]["thue_suat_nk"]);
                    dr["tk_thue_nk"] = tk_thue_nk;
                    dr["ma_thue_nk"] = ma_thue_nk;
                    dr["thue_suat_nk"] = thue_suat_nk;
                    // thue_suat_nk is a percent. With the numbers above and a rate of 10, nk_nt is
                    // 2.5 and nk is 60000.
                    decimal nk_nt = FA.Global.Math.Round(tien_nt * thue_suat_nk / 100m, FA.Global.Options.Int("M_ROUND_TIEN_NT"));
                    decimal nk = FA.Global.Math.Round(tien * thue_suat_nk / 100m, FA.Global.Options.Int("M_ROUND_TIEN"));
                    dr["nk_nt"] = nk_nt;
                    dr["nk"] = nk;
                    // When the voucher currency equals M_MA_NT0, the exchange rate is ignored. The
                    // local values equal the foreign ones, rounded with M_ROUND_TIEN, while
                    // gia_mua_nt keeps gia_nt.
                    if (voucherlib.voucherlib.Ma_Nt == FA.Global.Public.Get_String(FA.Global.Options.Str("M_MA_NT0")))
                    {
                        dr["gia_mua"] = gia = gia_nt;
                        dr["tien_mua_nt"] = tien_nt = FA.Global.Math.Round(gia_nt * so_luong, FA.Global.Options.Int("M_ROUND_TIEN"));
                        dr["tien_mua"] = tien = tien_nt;
                        dr["nk_nt"] = nk_nt = FA.Global.Math.Round(tien_nt * thue_suat_nk / 100m, FA.Global.Options.Int("M_ROUND_TIEN"));
                        dr["nk"] = nk = nk_nt;
                    }
                    // Reads ln_dh again from ct96, using the outer stt_rec with the detail line's
                    // ln. It then finds the matching PO1 detail line.
                    int ln_dh = FA.Global.Public.Get_Int(FA.Global.Sql.SQLExecuteScalar(FA.Global.Public.cn,
                        "SELECT ln_dh FROM ct96 WHERE stt_rec = '" + QuoteSql(stt_rec) + "' AND ln = " + ImportDetailView[k]["ln"]));
                    DataRowView drvCtPo1 = FA.Business.Poctpr1.GetLnDetailFromPO1(FA.Global.Public.Get_String(drCt96["stt_rec_dh"]), ln_dh);
                    // Without a PO1 detail line, the discount and tax columns keep the table
                    // defaults.
                    if (drvCtPo1 != null)
                    {
                        string ma_ck = FA.Global.Public.Get_String(drvCtPo1["ma_ck"]);
                        // An empty discount code on the PO1 line falls back to Defaults.ma_ck.
                        dr["ma_ck"] = (ma_ck =="")? Defaults.ma_ck : ma_ck ;
                        decimal pt_ck = FA.Global.Public.Get_Decimal(drvCtPo1["pt_ck"]);
                        dr["pt_ck"] = pt_ck;
                        dr["pt_ck2"] = FA.Global.Public.Get_Decimal(drvCtPo1["pt_ck2"]);
                        dr["ck_nt2"] = FA.Global.Public.Get_Decimal(drvCtPo1["ck_nt2"]);
                        dr["pt_ck3"] = FA.Global.Public.Get_Decimal(drvCtPo1["pt_ck3"]);
                        dr["ck_nt3"] = FA.Global.Public.Get_Decimal(drvCtPo1["ck_nt3"]);
                        dr["dvt_ck4"] = FA.Global.Public.Get_Decimal(drvCtPo1["dvt_ck4"]);
                        dr["pt_ck4"] = FA.Global.Public.Get_Decimal(drvCtPo1["pt_ck4"]);
                        dr["dvt_ck5"] = FA.Global.Public.Get_Decimal(drvCtPo1["dvt_ck5"]);
                        dr["pt_ck5"] = FA.Global.Public.Get_Decimal(drvCtPo1["pt_ck5"]);
                        dr["ma_thue"] = drvCtPo1["ma_thue"];
                        decimal thue_suat = FA.Global.Public.Get_Decimal(drvCtPo1["thue_suat"]);
                        dr["thue_suat"] = thue_suat;
                    }
                    dr["tk_vt"] = ImportDetailView[k]["tk_vt"];
                    // Only lines with a positive quantity are added, and ln advances only on an
                    // add, so the numbers stay 8 apart.
                    if (so_luong > 0)
                    {
                        voucherlib.voucherlib.ListDataTables[1].Rows.Add(dr);
                        ln += 8;
                    }
                }

                // set ctck30 ctcp30
                decimal tong_tien_nt = FA.Global.Public.Get_Decimal(voucherlib.voucherlib.ListDataTables[1].Compute(
                    "SUM(tien_mua_nt)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'"));

                // tong_tien_nt, computed just above, sums tien_mua_nt over all the voucher's
                // detail rows, including those added for earlier source rows. ln is reset from
                // table 3's maximum when view 3 has rows.
                if (voucherlib.voucherlib.ListDataViews[3].Count > 0)
                    ln = FA.Global.Public.Get_Int(
                        voucherlib.voucherlib.ListDataTables[3].Compute("MAX(ln)",
                        "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'")) + 8;

                // Loads the ctck30 rows of every PO whose stt_rec appears as stt_rec_po1 in the
                // ct96 lines of this source record.
                ImportDiscountView = FA.Business.Poctpr1.GetDataView(
                    "SELECT * FROM ctck30 WHERE EXISTS " +
                    "(SELECT 1 FROM ct96 WHERE ctck30.stt_rec = stt_rec_po1 AND stt_rec = '" + QuoteSql(stt_rec) + "')", "ctck30");
                for (int k = 0; k < ImportDiscountView.Count; k++) 
                {
                    DataRow dr = voucherlib.voucherlib.ListDataTables[3].NewRow();
                    dr["ma_ct"] = voucherlib.voucherlib.Ma_Ct;
                    dr["stt_rec"] = voucherlib.voucherlib.curVoucherID;
                    dr["ln"] = ln;
                    string ma_loai_ck = FA.Global.Public.Get_String(ImportDiscountView[k]["ma_loai_ck"]);
                    dr["ma_loai_ck"] = ma_loai_ck;
                    dr["ten_loai_ck"] = ImportDiscountView[k]["ten_loai_ck"];
                    dr["loai_ck"] = ImportDiscountView[k]["loai_ck"];
                    dr["loai_ck2"] = ImportDiscountView[k]["loai_ck2"];
                    dr["loai_ck3"] = ImportDiscountView[k]["loai_ck3"];
                    dr["ma_ck"] = ImportDiscountView[k]["ma_ck"];
                    decimal pt_ck = FA.Global.Public.Get_Decimal(ImportDiscountView[k]["pt_ck"]);
                    decimal tien_ck_nt = FA.Global.Public.Get_Decimal(ImportDiscountView[k]["tien_ck_nt"]);
                    // A percent overrides the stored amount only when both pt_ck and the total are
                    // non-zero. For example, pt_ck 5 on a total of 200 gives 10, and tien_ck is
                    // then 10 times Ty_Gia.
                    if (pt_ck * tong_tien_nt != 0)
                        tien_ck_nt = FA.Global.Math.Round(pt_ck * tong_tien_nt / 100, FA.Global.Options.Int("M_ROUND_TIEN_NT"));
                    decimal tien_ck = FA.Global.Math.Round(tien_ck_nt * voucherlib.voucherlib.Ty_Gia, FA.Global.Options.Int("M_ROUND_TIEN"));
                    // In the base currency both amounts are set equal and rounded with
                    // M_ROUND_TIEN. When pt_ck or the total is zero, tien_ck keeps the value
                    // converted with Ty_Gia.
                    if (voucherlib.voucherlib.Ma_Nt == FA.Global.Public.Get_String(FA.Global.Options.Str("M_MA_NT0")))
                    {
                        if (pt_ck * tong_tien_nt != 0)
                            tien_ck = tien_ck_nt = FA.Global.Math.Round(pt_ck * tong_tien_nt / 100, FA.Global.Options.Int("M_ROUND_TIEN"));
                    }
                    dr["pt_ck"] = pt_ck;
                    dr["tien_ck_nt"] = tien_ck_nt;
                    dr["tien_ck"] = tien_ck;
                    dr["tk_no"] = ImportDiscountView[k]["tk_no"];
                    dr["tk_co"] = ImportDiscountView[k]["tk_co"];
                    // Rows without ma_loai_ck are not added and do not consume a line number.
                    if (ma_loai_ck != "") 
                    {
                        voucherlib.voucherlib.ListDataTables[3].Rows.Add(dr);
                        ln += 8;
                    }
                }

                //cp
                if (voucherlib.voucherlib.ListDataViews[2].Count > 0)
                    ln = FA.Global.Public.Get_Int(
                        voucherlib.voucherlib.ListDataTables[2].Compute("MAX(ln)",
                        "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'")) + 8;

                // Charge rows are loaded through ct96 in the same way as the discount rows.
                ImportChargeView = FA.Business.Poctpr1.GetDataView(
                    "SELECT * FROM ctcp30 WHERE EXISTS " +
                    "(SELECT 1 FROM ct96 WHERE ctcp30.stt_rec = stt_rec_po1 AND stt_rec = '" + QuoteSql(stt_rec) + "')", "ctcp30");
                for (int k = 0; k < ImportChargeView.Count; k++)
                {
                    DataRow dr = voucherlib.voucherlib.ListDataTables[2].NewRow();
                    dr["ma_ct"] = voucherlib.voucherlib.Ma_Ct;
                    dr["stt_rec"] = voucherlib.voucherlib.curVoucherID;
                    dr["ln"] = ln;
                    string ma_cp = FA.Global.Public.Get_String(ImportChargeView[k]["ma_cp"]);
                    dr["ma_cp"] = ma_cp;
                    // The charge name is looked up in dmcp by matching ma_loai against ma_cp.
                    string ten_cp = FA.Global.Public.Get_String(
                        FA.Global.Sql.GetValue(FA.Global.Public.cn, "dmcp", "ten_cp", "ma_loai = '" + QuoteSql(ma_cp) + "'"));
                    dr["ten_cp"] = ten_cp;
                    decimal tien_cp = 0, tien_cp_nt = 0;
                    // Charge amounts are copied as stored, with no conversion by Ty_Gia. In the
                    // base currency the foreign amount is rounded and also used as the local
                    // amount.
                    dr["tien_cp"] = tien_cp = FA.Global.Public.Get_Decimal(ImportChargeView[k]["tien_cp"]);
                    dr["tien_cp_nt"] = tien_cp_nt = FA.Global.Public.Get_Decimal(ImportChargeView[k]["tien_cp_nt"]);
                    if (voucherlib.voucherlib.Ma_Nt == FA.Global.Public.Get_String(FA.Global.Options.Str("M_MA_NT0")))
                    {
                        tien_cp = tien_cp_nt = FA.Global.Math.Round(tien_cp_nt, FA.Global.Options.Int("M_ROUND_TIEN"));
                    }
                    dr["tien_cp"] = tien_cp;
                    dr["tien_cp_nt"] = tien_cp_nt;
                    // Rows with an empty ma_cp are skipped without advancing ln.
                    if (ma_cp != "") 
                    {
                        voucherlib.voucherlib.ListDataTables[2].Rows.Add(dr);
                        ln += 8;
                    }
                }
            }

            // recalc
            ReCalAllOnRows();

            // Cleared only after ReCalAllOnRows, so the recalculation still runs with importing
            // set.
            importing = false;
        }

        /// <summary>
        /// Fills the voucher from earlier records through Processlib.ProcessData. It only acts in
        /// mode 'A' or 'E', with a non-empty ma_kh and with ma_gd equal to 1.
        /// </summary>
        public void RetrieveItemsFromQC1()
        {
            if (!(voucherlib.voucherlib.M_MODE == 'A' || voucherlib.voucherlib.M_MODE == 'E')) return;
            // An empty ma_kh stops the method with message M03.
            if (FA.Global.Public.Get_String(voucherlib.voucherlib.drvPh["ma_kh"]).Equals(string.Empty))
            {
                FA.Global.Msg.Alert(string.Format(FA.Global.Message.Str("M03")));
                return;
            }
            int ma_gd = FA.Global.Public.Get_Int(voucherlib.voucherlib.drvPh["ma_gd"]);
            // Any ma_gd other than 1 stops the method with message M01, formatted with the value
            // 1.
            if (ma_gd != 1)
            {
                FA.Global.Msg.Alert(string.Format(FA.Global.Message.Str("M01"), 1));
                return;
            }

            // ProcessData is static state and is configured before the fetch. The date range
            // covers the single day ngay_ct.
            Processlib.ProcessData.SysID = "POGetData";
            Processlib.ProcessData.Gridid = "POGetData";
            Processlib.ProcessData.DfDFrom = FA.Global.Public.Get_DateTime(voucherlib.voucherlib.drvPh["ngay_ct"]);
            Processlib.ProcessData.DfDTo = FA.Global.Public.Get_DateTime(voucherlib.voucherlib.drvPh["ngay_ct"]);
            Processlib.ProcessData.DfMa_kh = FA.Global.Public.Get_String(voucherlib.voucherlib.drvPh["ma_kh"]);
            // Uses the phqc/ctqc and ph77/ct77 tables with the status filters given here, keyed on
            // the stt_rec_qc1, ln_qc1 and so_ct_qc1 columns.
            Processlib.ProcessData.GetDataFromPrevious(5, "phqc", "ctqc", "status IN ('1','2')", "1=1",
                "so_luong", "ph77", "ct77", "status <> '0'", "1=1",
                "so_luong", "stt_rec_qc1", "ln_qc1", "so_ct_qc1", "", "", "", "");
            // When dsImp is null nothing is imported. Otherwise the views are assigned first,
            // because ImportItemQC1 reads ImportView and ImportDetailView.
            if (Processlib.ProcessData.dsImp != null)
            {
                ImportView = Processlib.ProcessData.dvImp;
                ImportDetailView = Processlib.ProcessData.dvImp1;
                ImportItemQC1();
            }
        }
        #endregion

    }
}
