/*
 * Fills the voucher's detail rows from tagged QC1 import records and keeps the header totals in
 * step with those rows. ImportItemQC1 clears the current detail view and copies customer fields
 * from each tagged import header into the header row drvPh and the form. For each tagged import
 * header it builds detail rows from its tagged lines, using the matching ctqc row and PO1 line,
 * and then calls ReCalAllOnRows and UpdateTotal. UpdateTotal sums detail and discount columns for
 * curVoucherID and writes each sum to both drvPh and the matching text box. Search shows a cached
 * modal search form, and SetDBindings binds the header controls and four grids to their data
 * views.
 */
using System;
using System.Windows.Forms;
using System.Data;
using FA.Form;
using FA.Form.Control;
using FA.Global;
using Math = FA.Global.Math;
namespace voucher
{
    public partial class voucher : FAForm
    {
        /// <summary>
        /// Rebuilds the detail table from ImportView and ImportDetailView, where only rows whose
        /// tag is non-zero count, then recalculates rows and totals once at the end.
        /// </summary>
        public void ImportItemQC1()
        {
            // Khắc phục lỗi dòng trống trên lưới chi tiết.
            try
            {
                // Deletes every row currently in the detail view so the import starts from an
                // empty grid; any exception during the loop is swallowed and the import goes on.
                foreach (DataRowView dr in voucherlib.voucherlib.ListDataViews[1])
                {
                    dr.Delete();
                }
            }
            catch
            {
            }

            // Starting line number for new detail rows. If the detail view is still empty when a
            // header is reached, its rows are numbered -32768, -32760, -32752 and so on, since ln
            // grows by 8 per added row.
            int ln = Int16.MinValue;

            // Each tagged import header is handled in turn; untagged headers are skipped along
            // with all their detail lines.
            for (int ii = 0; ii < ImportView.Count; ii++)
            {
                if (Public.Get_Int(ImportView[ii]["tag"]) == 0)
                    continue;
                // Key used below to filter ImportDetailView down to this header's lines.
                string stt_rec_qc =
                    Strings.Trim(Public.Get_String(ImportView[ii]["stt_rec"]));
                string ma_kh = Public.Get_String(ImportView[ii]["ma_kh"]).Trim();
                string ten_kh = Public.Get_String(ImportView[ii]["ten_kh"]).Trim();
                string dia_chi = Public.Get_String(ImportView[ii]["dia_chi"]).Trim();



                // The header and form fields are overwritten for every tagged import header, so
                // when several are tagged the last one's customer, name and address remain.
                voucherlib.voucherlib.drvPh["ma_kh"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_Kh.Value =
                                                       ma_kh;
                voucherlib.voucherlib.drvPh["ten_kh"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtTen_Kh.Value =
                                                        ten_kh;
                voucherlib.voucherlib.drvPh["dia_chi"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtDia_chi.Value =
                                                         dia_chi;
                // ma_nx always takes the default value, and its name is looked up in dmnx with
                // quotes in the code doubled; a null default is treated as an empty code.
                voucherlib.voucherlib.drvPh["ma_nx"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_Nx.Value =
                                                       Defaults.ma_nx;
                string ten_nx = Public.Get_String(
                    Sql.GetValue(Public.cn, "dmnx", "ten_nx",
                                 "ma_nx = '" + (Defaults.ma_nx ?? "").Replace("'", "''") + "'"));
                voucherlib.voucherlib.drvPh["ten_nx"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtTen_Nx.Value =
                                                        ten_nx;
                // When detail rows already exist, numbering for this header restarts 256 above the
                // current maximum ln for the voucher. For example, a maximum of 40 makes the next
                // rows 296, 304, 312.
                if (voucherlib.voucherlib.ListDataViews[1].Count != 0)
                    ln = Public.Get_Int(voucherlib.voucherlib.ListDataTables[1].Compute("MAX(ln)",
                                                                                        "stt_rec = '" +
                                                                                        voucherlib.voucherlib.curVoucherID +
                                                                                        "'")) + 256;
                // The filter stays set on ImportDetailView after the method returns.
                ImportDetailView.RowFilter = "stt_rec = '" + stt_rec_qc + "'";
                for (int jj = 0; jj < ImportDetailView.Count; jj++)
                {
                    if (Public.Get_Int(ImportDetailView[jj]["tag"]) == 0)
                        continue;
                    // The new row is only filled here; it joins the table at the end of the loop,
                    // and only if its quantity is non-zero.
                    DataRow dr = voucherlib.voucherlib.ListDataTables[1].NewRow();
                    dr["stt_rec"] = voucherlib.voucherlib.curVoucherID;
                    dr["ln"] = ln;
                    // Keeps the link back to the source QC1 line (record id, document number,
                    // line) on the new row.
                    dr["stt_rec_qc1"] = ImportDetailView[jj]["stt_rec"];
                    dr["so_ct_qc1"] = ImportDetailView[jj]["so_ct"];
                    dr["ln_qc1"] = ImportDetailView[jj]["ln"];
                    // Reads the stored ctqc line for this QC1 line; if none exists, the line is
                    // skipped and no ln number is used up.
                    DataRow dr1 = Sql.GetRow(Public.cn, "ctqc",
                        "stt_rec = '" + Convert.ToString(ImportDetailView[jj]["stt_rec"]).Replace("'", "''") +
                        "' AND ln = " + ImportDetailView[jj]["ln"]);
                    if (dr1 == null)
                    {
                        continue;
                    }
                    // The same order reference is written to both the dh fields and the po1
                    // fields; the po1 pair is what the PO1 lookup below uses.
                    dr["stt_rec_dh"] = dr1["stt_rec_dh"];
                    dr["so_dh"] = dr1["so_dh"];
                    dr["ln_dh"] = dr1["ln_dh"];
                    dr["stt_rec_po1"] = dr1["stt_rec_dh"];
                    dr["so_ct_po1"] = dr1["so_dh"];
                    dr["ln_po1"] = dr1["ln_dh"];
                    dr["loai_vt_xuat"] = ImportDetailView[jj]["loai_vt_xuat"];
                    dr["ma_vt"] = ImportDetailView[jj]["ma_vt"];
                    dr["ten_vt"] = ImportDetailView[jj]["ten_vt"];
                    dr["dvt"] = ImportDetailView[jj]["dvt"];
                    // Conversion factor for this item and unit from dmqddvt. A missing or zero
                    // factor becomes 1, so so_luong1 equals so_luong in that case.
                    decimal he_so = Public.Get_Decimal(Sql.GetValue(Public.cn,
                                                                    "dmqddvt", "he_so",
                                                                    "ma_vt ='" +
                                                                    Convert.ToString(ImportDetailView[jj]["ma_vt"]).Replace("'", "''") +
                                                                    "' and dvt = '" +
                                                                    Convert.ToString(ImportDetailView[jj]["dvt"]).Replace("'", "''") +
                                                                    "'"));
                    dr["he_so"] = he_so = (he_so == 0) ? 1 : he_so;
                    string ma_kho = Public.Get_String(ImportDetailView[jj]["ma_kho"]);
                    // An empty warehouse on the import line falls back to ImportWarehouseCode.
                    dr["ma_kho"] = (ma_kho == string.Empty) ? ImportWarehouseCode : ma_kho;
                    ma_kho = Public.Get_String(dr["ma_kho"]);
                    // The unrounded import quantity is kept in so_luong and used in the amount
                    // formulas below, while the row stores the quantity rounded to M_ROUND_SL
                    // places.
                    decimal so_luong = Public.Get_Decimal(ImportDetailView[jj]["so_luong"]);
                    dr["so_luong"] = Math.Round(so_luong, Options.Int("M_ROUND_SL"));
                    // Converted quantity. For example, 3 units with he_so 12 store so_luong1 = 36,
                    // rounded to M_ROUND_SL.
                    dr["so_luong1"] = Math.Round(so_luong*he_so, Options.Int("M_ROUND_SL"));

                    // Prices, taxes and discounts come from the PO1 line named by stt_rec_dh and
                    // ln_dh; if that line is not found, the row is dropped.
                    DataRowView dr1po = FA.Business.Poctpr1.GetLnDetailFromPO1(Public.Get_String(dr["stt_rec_dh"]),
                                                                               Public.Get_Int(dr["ln_dh"]));
                    if (dr1po == null)
                    {
                        continue;
                    }
                    decimal gia_mua_nt = Public.Get_Decimal(dr1po["gia_mua_nt"]);

                    dr["gia_mua_nt"] = gia_mua_nt;

                    // Foreign-currency amount = quantity × foreign price. The local price is the
                    // foreign price × the voucher exchange rate Ty_Gia, and the local amount is
                    // the local price × quantity, each rounded with its own option. For example,
                    // 10 × 2.5 at a rate of 23000 gives tien_mua_nt 25, gia_mua 57500 and tien_mua
                    // 575000.
                    decimal tien_mua_nt = Math.Round(so_luong*gia_mua_nt,
                                                     Options.Int("M_ROUND_TIEN_NT"));
                    dr["tien_mua_nt"] = tien_mua_nt;
                    decimal gia_mua = Math.Round(gia_mua_nt*voucherlib.voucherlib.Ty_Gia,
                                                 Options.Int("M_ROUND_GIA"));
                    dr["gia_mua"] = gia_mua;
                    decimal tien_mua = Math.Round(gia_mua*so_luong,
                                                  Options.Int("M_ROUND_TIEN"));

                    dr["tien_mua"] = tien_mua;

                    //xử lý thuế nhập khẩu

                    string tk_thue_nk = Public.Get_String(dr1po["tk_thue_nk"]);
                    string ma_thue_nk = Public.Get_String(dr1po["ma_thue_nk"]);
                    decimal thue_suat_nk = Public.Get_Decimal(dr1po["thue_suat_nk"]);

                    dr["tk_thue_nk"] = tk_thue_nk;
                    dr["ma_thue_nk"] = ma_thue_nk;
                    dr["thue_suat_nk"] = thue_suat_nk;

                    // Import tax is the amount times the percentage rate. Continuing the example
                    // with a rate of 5, nk_nt = 25 × 5 / 100 = 1.25 and nk = 575000 × 5 / 100 =
                    // 28750.
                    decimal nk_nt = Math.Round((tien_mua_nt*thue_suat_nk)/100, Options.Int("M_ROUND_TIEN_NT"));
                    decimal nk = Math.Round((tien_mua*thue_suat_nk)/100, Options.Int("M_ROUND_TIEN"));

                    dr["nk_nt"] = nk_nt;
                    dr["nk"] = nk;

                    // When the voucher currency equals the base currency M_MA_NT0, the local and
                    // foreign figures are forced equal. The price is taken as is, and the amount
                    // and import tax are rounded with the local-amount option M_ROUND_TIEN instead
                    // of the foreign one.
                    if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                    {
                        dr["gia_mua"] = gia_mua = gia_mua_nt;
                        dr["tien_mua_nt"] = tien_mua_nt = Math.Round(gia_mua_nt * so_luong,
                                                                     Options.Int("M_ROUND_TIEN"));
                        dr["tien_mua"] = tien_mua = tien_mua_nt;
                        dr["nk_nt"] = nk_nt = Math.Round((tien_mua_nt*thue_suat_nk)/100, Options.Int("M_ROUND_TIEN"));
                        dr["nk"] = nk_nt;
                    }


                    // An empty discount code on the PO1 line falls back to Defaults.ma_ck; the
                    // percentages and amounts of the other discount tiers are copied as decimals.
                    string ma_ck = Public.Get_String(dr1po["ma_ck"]);
                    dr["ma_ck"] = ma_ck = (ma_ck == "") ? Defaults.ma_ck : ma_ck;
                    decimal pt_ck = Public.Get_Decimal(dr1po["pt_ck"]);
                    dr["pt_ck"] = pt_ck;
                    dr["pt_ck2"] = Public.Get_Decimal(dr1po["pt_ck2"]);
                    dr["ck_nt2"] = Public.Get_Decimal(dr1po["ck_nt2"]);
                    dr["pt_ck3"] = Public.Get_Decimal(dr1po["pt_ck3"]);
                    dr["ck_nt3"] = Public.Get_Decimal(dr1po["ck_nt3"]);
                    dr["dvt_ck4"] = Public.Get_Decimal(dr1po["dvt_ck4"]);
                    dr["pt_ck4"] = Public.Get_Decimal(dr1po["pt_ck4"]);
                    dr["dvt_ck5"] = Public.Get_Decimal(dr1po["dvt_ck5"]);
                    dr["pt_ck5"] = Public.Get_Decimal(dr1po["pt_ck5"]);


                    // Only the VAT code and rate are copied here; the tax amount itself is not
                    // computed in this method.
                    dr["ma_thue"] = dr1po["ma_thue"];
                    decimal thue_suat = Public.Get_Decimal(dr1po["thue_suat"]);
                    dr["thue_suat"] = thue_suat;


                    //xử lý thuế nhập khẩu

                    tk_thue_nk = Public.Get_String(dr1po["tk_thue_nk"]);
                    // Sets the import-tax fields again from the PO1 line with the same formulas,
                    // using tien_mua_nt and tien_mua as they stand after the base-currency
                    // adjustment.
                    ma_thue_nk = Public.Get_String(dr1po["ma_thue_nk"]);
                    thue_suat_nk = Public.Get_Decimal(dr1po["thue_suat_nk"]);

                    dr["tk_thue_nk"] = tk_thue_nk;
                    dr["ma_thue_nk"] = ma_thue_nk;
                    dr["thue_suat_nk"] = thue_suat_nk;

                    nk_nt = Math.Round((tien_mua_nt*thue_suat_nk)/100, Options.Int("M_ROUND_TIEN_NT"));
                    nk = Math.Round((tien_mua*thue_suat_nk)/100, Options.Int("M_ROUND_TIEN"));

                    dr["nk_nt"] = nk_nt;
                    dr["nk"] = nk;

                    // Same base-currency rule as above: nk is set equal to nk_nt, which is rounded
                    // with M_ROUND_TIEN.
                    if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                    {
                        dr["nk_nt"] = nk_nt = Math.Round((tien_mua_nt*thue_suat_nk)/100,
                                                         Options.Int("M_ROUND_TIEN"));
                        dr["nk"] = nk_nt;
                    }


                    dr["tk_vt"] = ImportDetailView[jj]["tk_vt"];

                    // Rows with zero quantity are discarded, and ln advances by 8 only for rows
                    // actually added, so numbers stay contiguous in steps of 8 within one import
                    // header.
                    if (so_luong != 0)
                    {
                        voucherlib.voucherlib.ListDataTables[1].Rows.Add(dr);
                        ln = ln + 8;
                    }
                }
            }
            // Row recalculation runs once after all rows are added and before the totals are
            // summed. UpdateTotal reads columns such as tien0, ck and thue that this import does
            // not set.
            ReCalAllOnRows();
            UpdateTotal();
        }

        /// <summary>
        /// Recomputes every header total from the rows of the current voucher, writing each one
        /// both into drvPh and into its form text box through chained assignment. The payment total
        /// at the end reads back header fields set earlier in the method, so it has to run last.
        /// </summary>
        public void UpdateTotal()
        {
            ((voucher)voucherlib.voucherlib.frmVoucher).txtT_So_Luong.Value =
                voucherlib.voucherlib.drvPh["t_so_luong"] =
                voucherlib.voucherlib.ListDataTables[1].Compute("SUM(so_luong)",
                                                                "stt_rec = '" + voucherlib.voucherlib.curVoucherID +
                                                                "'");
            ((voucher)voucherlib.voucherlib.frmVoucher).txtT_tien_mua.Value =
                voucherlib.voucherlib.drvPh["t_tien_mua"] =
                voucherlib.voucherlib.ListDataTables[1].Compute("SUM(tien_mua)",
                                                                "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'");
            ((voucher)voucherlib.voucherlib.frmVoucher).txtT_tien_mua_nt.Value =
                voucherlib.voucherlib.drvPh["t_tien_mua_nt"] =
                voucherlib.voucherlib.ListDataTables[1].Compute("SUM(tien_mua_nt)",
                                                                "stt_rec = '" + voucherlib.voucherlib.curVoucherID +
                                                                "'");


            ((voucher)voucherlib.voucherlib.frmVoucher).txtT_Tien0.Value =
                voucherlib.voucherlib.drvPh["t_tien0"] =
                voucherlib.voucherlib.ListDataTables[1].Compute("SUM(tien0)",
                                                                "stt_rec = '" + voucherlib.voucherlib.curVoucherID +
                                                                "'");
            ((voucher)voucherlib.voucherlib.frmVoucher).txtT_Tien_Nt0.Value =
                voucherlib.voucherlib.drvPh["t_tien_nt0"] =
                voucherlib.voucherlib.ListDataTables[1].Compute("SUM(tien_nt0)",
                                                                "stt_rec = '" + voucherlib.voucherlib.curVoucherID +
                                                                "'");

            // The line-level discount total adds three detail columns, ck, ck4 and ck5; for the
            // foreign-currency side the columns are ck_nt, ck_nt4 and ck_nt5.
            decimal t_ck1 =
                Public.Get_Decimal(voucherlib.voucherlib.ListDataTables[1].Compute("SUM(ck)",
                                                                                   "stt_rec = '" +
                                                                                   voucherlib.voucherlib.curVoucherID +
                                                                                   "'"));
            decimal t_ck1_nt =
                Public.Get_Decimal(voucherlib.voucherlib.ListDataTables[1].Compute("SUM(ck_nt)",
                                                                                   "stt_rec = '" +
                                                                                   voucherlib.voucherlib.curVoucherID +
                                                                                   "'"));

            decimal t_ck4 =
                Public.Get_Decimal(voucherlib.voucherlib.ListDataTables[1].Compute("SUM(ck4)",
                                                                                   "stt_rec = '" +
                                                                                   voucherlib.voucherlib.curVoucherID +
                                                                                   "'"));
            decimal t_ck4_nt =
                Public.Get_Decimal(voucherlib.voucherlib.ListDataTables[1].Compute("SUM(ck_nt4)",
                                                                                   "stt_rec = '" +
                                                                                   voucherlib.voucherlib.curVoucherID +
                                                                                   "'"));

            decimal t_ck5 =
                Public.Get_Decimal(voucherlib.voucherlib.ListDataTables[1].Compute("SUM(ck5)",
                                                                                   "stt_rec = '" +
                                                                                   voucherlib.voucherlib.curVoucherID +
                                                                                   "'"));
            decimal t_ck5_nt =
                Public.Get_Decimal(voucherlib.voucherlib.ListDataTables[1].Compute("SUM(ck_nt5)",
                                                                                   "stt_rec = '" +
                                                                                   voucherlib.voucherlib.curVoucherID +
                                                                                   "'"));
            decimal tck = t_ck1 + t_ck4 + t_ck5;
            decimal tck_nt = t_ck1_nt + t_ck4_nt + t_ck5_nt;
            // The discount table (index 3) adds its tien_ck amounts, but only rows whose loai_ck
            // is 1 or 3 are included in t_ck.
            decimal t_ck_1 =
                Public.Get_Decimal(voucherlib.voucherlib.ListDataTables[3].Compute("SUM(tien_ck)",
                                                                                   "stt_rec = '" +
                                                                                   voucherlib.voucherlib.curVoucherID +
                                                                                   "' and (loai_ck = 1 or loai_ck = 3)"));
            decimal t_ck_nt_1 =
                Public.Get_Decimal(voucherlib.voucherlib.ListDataTables[3].Compute("SUM(tien_ck_nt)",
                                                                                   "stt_rec = '" +
                                                                                   voucherlib.voucherlib.curVoucherID +
                                                                                   "' and (loai_ck = 1 or loai_ck = 3)"));

            // Total discount is line discounts plus the qualifying voucher-level discounts. For
            // example, 20 from lines and 5 from the discount table give t_ck 25.
            decimal t_ck = (tck + t_ck_1);
            decimal t_ck_nt = (tck_nt + t_ck_nt_1);

            ((voucher)voucherlib.voucherlib.frmVoucher).txtT_ck.Value =
                voucherlib.voucherlib.drvPh["t_ck"] = t_ck;

            ((voucher)voucherlib.voucherlib.frmVoucher).txtT_ck_nt.Value =
                voucherlib.voucherlib.drvPh["t_ck_nt"] = t_ck_nt;

            ((voucher)voucherlib.voucherlib.frmVoucher).txtT_thue.Value =
                voucherlib.voucherlib.drvPh["t_thue"] =
                voucherlib.voucherlib.ListDataTables[1].Compute("SUM(thue)",
                                                                "stt_rec = '" + voucherlib.voucherlib.curVoucherID +
                                                                "'");
            ((voucher)voucherlib.voucherlib.frmVoucher).txtT_thue_nt.Value =
                voucherlib.voucherlib.drvPh["t_thue_nt"] =
                voucherlib.voucherlib.ListDataTables[1].Compute("SUM(thue_nt)",
                                                                "stt_rec = '" + voucherlib.voucherlib.curVoucherID +
                                                                "'");

            ((voucher)voucherlib.voucherlib.frmVoucher).txtT_Cp.Value =
                voucherlib.voucherlib.drvPh["t_cp"] =
                voucherlib.voucherlib.ListDataTables[1].Compute("SUM(cp)",
                                                                "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'");
            ((voucher)voucherlib.voucherlib.frmVoucher).txtT_Cp_Nt.Value =
                voucherlib.voucherlib.drvPh["t_cp_nt"] =
                voucherlib.voucherlib.ListDataTables[1].Compute("SUM(cp_nt)",
                                                                "stt_rec = '" + voucherlib.voucherlib.curVoucherID +
                                                                "'");
            // bổ sung thêm thuế nhập khẩu vào 
            ((voucher)voucherlib.voucherlib.frmVoucher).txtT_Nk.Value =
            voucherlib.voucherlib.drvPh["t_nk"] =
     voucherlib.voucherlib.ListDataTables[1].Compute("SUM(nk)",
                                                     "stt_rec = '" + voucherlib.voucherlib.curVoucherID +
                                                     "'");
            ((voucher)voucherlib.voucherlib.frmVoucher).txtT_Nk_Nt.Value =
            voucherlib.voucherlib.drvPh["t_nk_nt"] =
                voucherlib.voucherlib.ListDataTables[1].Compute("SUM(nk_nt)",
                                                                "stt_rec = '" + voucherlib.voucherlib.curVoucherID +
                                                                "'");

            ((voucher)voucherlib.voucherlib.frmVoucher).txtT_Tien.Value = voucherlib.voucherlib.drvPh["t_tien"] =
                voucherlib.voucherlib.ListDataTables[1].Compute("SUM(tien)",
                                                                "stt_rec = '" + voucherlib.voucherlib.curVoucherID +
                                                                "'");
            ((voucher)voucherlib.voucherlib.frmVoucher).txtT_Tien_Nt.Value = voucherlib.voucherlib.drvPh["t_tien_nt"] =
                                                                             voucherlib.voucherlib.ListDataTables[1].
                                                                                 Compute("SUM(tien_nt)",
                                                                                         "stt_rec = '" +
                                                                                         voucherlib.voucherlib.
                                                                                             curVoucherID + "'");

            // loai_gia picks the payment formula. With 0, import tax and VAT are added to goods
            // plus costs minus discount; with any other value they are left out. For example,
            // tien_mua 1000, cp 50, nk 30, thue 108 and ck 20 give t_tt 1168 with 0, and 1030
            // otherwise.
            int loai_gia = Public.Get_Int(voucherlib.voucherlib.drvPh["loai_gia"]);
            if (loai_gia == 0)
            {
                ((voucher) voucherlib.voucherlib.frmVoucher).txtT_Tt.Value =
                    voucherlib.voucherlib.drvPh["t_tt"] =
                    Public.Get_Decimal(voucherlib.voucherlib.drvPh["t_tien_mua"]) +
                    Public.Get_Decimal(voucherlib.voucherlib.drvPh["t_cp"]) +  Public.Get_Decimal(voucherlib.voucherlib.drvPh["t_nk"]) +
                    Public.Get_Decimal(voucherlib.voucherlib.drvPh["t_thue"]) -
                    Public.Get_Decimal(voucherlib.voucherlib.drvPh["t_ck"]);
                ((voucher) voucherlib.voucherlib.frmVoucher).txtT_Tt_Nt.Value =
                    voucherlib.voucherlib.drvPh["t_tt_nt"] =
                    Public.Get_Decimal(voucherlib.voucherlib.drvPh["t_tien_mua_nt"]) +
                    Public.Get_Decimal(voucherlib.voucherlib.drvPh["t_cp_nt"]) + Public.Get_Decimal(voucherlib.voucherlib.drvPh["t_nk_nt"]) +
                    Public.Get_Decimal(voucherlib.voucherlib.drvPh["t_thue_nt"]) -
                    Public.Get_Decimal(voucherlib.voucherlib.drvPh["t_ck_nt"]);
            }
            else
            {
                ((voucher) voucherlib.voucherlib.frmVoucher).txtT_Tt.Value =
                    voucherlib.voucherlib.drvPh["t_tt"] =
                    Public.Get_Decimal(voucherlib.voucherlib.drvPh["t_tien_mua"]) +
                    Public.Get_Decimal(voucherlib.voucherlib.drvPh["t_cp"]) -
                    Public.Get_Decimal(voucherlib.voucherlib.drvPh["t_ck"]);
                ((voucher) voucherlib.voucherlib.frmVoucher).txtT_Tt_Nt.Value =
                    voucherlib.voucherlib.drvPh["t_tt_nt"] =
                    Public.Get_Decimal(voucherlib.voucherlib.drvPh["t_tien_mua_nt"]) +
                    Public.Get_Decimal(voucherlib.voucherlib.drvPh["t_cp_nt"]) -
                    Public.Get_Decimal(voucherlib.voucherlib.drvPh["t_ck_nt"]);
            }
        }

        /// <summary>
        /// The search form is created on first use, stored in voucherlib.frmSearch and reused on
        /// later calls, so its settings and state persist between searches.
        /// </summary>
        public void Search()
        {
            if (voucherlib.voucherlib.frmSearch == null)
            {
                // The caption comes from system message "122"; the form opens centred over its
                // parent with maximize and minimize disabled.
                voucherlib.voucherlib.frmSearch = new search {Text = SysMessage.Str("122")};
                voucherlib.voucherlib.frmSearch.StartPosition = FormStartPosition.CenterParent;
                voucherlib.voucherlib.frmSearch.MaximizeBox = false;
                voucherlib.voucherlib.frmSearch.MinimizeBox = false;
            }
            // Shown modally, so this call blocks until the search form is closed.
            voucherlib.voucherlib.frmSearch.ShowDialog();
        }

        /// <summary>
        /// Binds the header controls whose names start with "txt" to data view 0, and detail grids
        /// 0–3 to data views 1–4; the grid index is always one less than the view index.
        /// </summary>
        public void SetDBindings()
        {
            // The header binding must line up with the view that drvPh comes from, since the
            // import and total code write to both drvPh and the text boxes.
            DBindings.Set("txt", voucherlib.voucherlib.frmVoucher,
                          voucherlib.voucherlib.ListDataViews[0]);
            // Grid detail1
            voucherlib.voucherlib.ListGridDetails[0].SetDataBinding(
                voucherlib.voucherlib.ListDataViews[1], null, false);
            // Each grid's columns are set up from the voucher code Ma_Ct plus a per-grid key; the
            // first grid, using "ct77", shows the detail rows that ImportItemQC1 builds.
            voucherlib.voucherlib.SetGridDefine(voucherlib.voucherlib.Ma_Ct, "ct77",
                                                voucherlib.voucherlib.ListGridDetails[0]);

            // Grid detail2
            voucherlib.voucherlib.ListGridDetails[1].SetDataBinding(
                voucherlib.voucherlib.ListDataViews[2], null, false);
            // The second grid shows data view 2 using the layout key "ctcp".
            voucherlib.voucherlib.SetGridDefine(voucherlib.voucherlib.Ma_Ct, "ctcp",
                                                voucherlib.voucherlib.ListGridDetails[1]);

            // Grid detail3
            voucherlib.voucherlib.ListGridDetails[2].SetDataBinding(
                voucherlib.voucherlib.ListDataViews[3], null, false);
            // The third grid shows data view 3 using the layout key "ctck".
            voucherlib.voucherlib.SetGridDefine(voucherlib.voucherlib.Ma_Ct, "ctck",
                                                voucherlib.voucherlib.ListGridDetails[2]);

            // Grid detail4
            voucherlib.voucherlib.ListGridDetails[3].SetDataBinding(
                voucherlib.voucherlib.ListDataViews[4], null, false);
            // The fourth grid shows data view 4 using the layout key "ctlo".
            voucherlib.voucherlib.SetGridDefine(voucherlib.voucherlib.Ma_Ct, "ctlo",
                                                voucherlib.voucherlib.ListGridDetails[3]);
        }
    }
}
