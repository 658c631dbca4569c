/*
 * Pulls lines from earlier documents into the voucher being added or edited. Each Retrieve method
 * first checks the edit mode, customer and transaction code on voucherlib.drvPh. It then sets
 * ProcessData's date and customer filters from the voucher and asks
 * ProcessData.GetDataFromPrevious for candidate headers and details. When that call leaves
 * ProcessData.dsImp set, the header and detail views are stored in ImportView and ImportDetailView
 * and handed to an import method. ImportItemPXC rewrites header fields and the detail table
 * ListDataTables[1] from the tagged rows, then runs ReCalAllOnRows and UpdateTotal so the totals
 * follow the new lines.
 */
using System;
using System.Data;
using FA.Global;
using Processlib;
using voucherlib;
using Math = FA.Global.Math;

namespace voucher
{
    public partial class voucher : FA.Form.Control.FAForm
    {
        /// <summary>
        /// Works only in modes 'A' and 'E', and only when the header already has a customer and
        /// transaction code 2. Otherwise it alerts with M03, or with M01 formatted with 2, and
        /// returns before ProcessData is touched.
        /// </summary>
        public void RetrieveItemsFromPXC()
        {
            if (voucherlib.voucherlib.M_MODE != 'A' && voucherlib.voucherlib.M_MODE != 'E') return;
            if (Public.Get_String(voucherlib.voucherlib.drvPh["ma_kh"]).Equals(string.Empty))
            {
                Msg.Alert(string.Format(Message.Str("M03")));
                return;
            }
            int ma_gd = Public.Get_Int(voucherlib.voucherlib.drvPh["ma_gd"]);
            if (ma_gd != 2)
            {
                Msg.Alert(string.Format(Message.Str("M01"), 2));
                return;
            }
            ProcessData.Gridid = "PRTranPXCCT";
            // Both ends of the date filter take the voucher's ngay_ct.
            ProcessData.DfDFrom = Public.Get_DateTime(voucherlib.voucherlib.drvPh["ngay_ct"]);
            ProcessData.DfDTo = Public.Get_DateTime(voucherlib.voucherlib.drvPh["ngay_ct"]);
            ProcessData.DfMa_kh = Public.Get_String(voucherlib.voucherlib.drvPh["ma_kh"]);
            // Since ma_gd was checked to be 2 above, this clause ends as "1=1 and ma_gd = 2", and
            // status IN ('1','2','3') is appended in the call.
            string strwhere_dk = "1=1";
            if (Public.Get_Int(voucherlib.voucherlib.drvPh["ma_gd"]) == 2)
            {
                strwhere_dk += " and ma_gd = 2";
            }
            if (Public.Get_Int(voucherlib.voucherlib.drvPh["ma_gd"]) == 4)
            {
                strwhere_dk += " and ma_gd = 1";
            }
            // ph77/ct77 are filtered to status not '0'. stt_rec_pxc, ln_pxc and so_ct_pxc are the
            // link columns that ImportItemPXC fills on each new line. The last two arguments pull
            // gia_nt, gia, dau_tuan and po_khsx from ct86, matched on stt_rec and ln.
            ProcessData.GetDataFromPrevious(0, "ph86", "ct86", strwhere_dk + " AND status IN ('1','2','3')", "1=1", "so_luong",
                                                "ph77", "ct77", "status <> '0'", "1=1", "so_luong", "stt_rec_pxc", "ln_pxc", "so_ct_pxc", "", "",
                                                "b.gia_nt as gia_nt_ct, b.gia as gia_ct, b.dau_tuan as dau_tuan, b.po_khsx as po_khsx", "LEFT JOIN ct86 b ON a.stt_rec = b.stt_rec AND a.ln = b.ln");
            //"gia_nt_ct, gia_ct, dau_tuan, po_khsx" là 4 tag_name nhặt lên datatable
            if (ProcessData.dsImp != null)
            {
                // ImportItemPXC reads these two fields, so they must be assigned before it is
                // called.
                ImportView = ProcessData.dvImp;
                ImportDetailView = ProcessData.dvImp1;
                ImportItemPXC();//gọi hàm phân tích và hiển thị dữ liệu.
            }
        }
        public void ImportItemPXC()
        {
            // Forces transaction code 2 on both the txtMa_Gd control and the header row, because
            // the assignment expression yields the value written to the control.
            voucherlib.voucherlib.drvPh["ma_gd"] = ((voucherlib.voucherlib.frmVoucher as voucher).txtMa_Gd.Value = 2);
            try
            {
                // Existing detail lines are removed first, so the import replaces them rather than
                // adding to them.
                foreach (DataRowView drv in voucherlib.voucherlib.ListDataViews[1]) drv.Delete();
            }
            catch { }
            // Line numbers start at Int16.MinValue when the detail list is empty and step by 8 per
            // added line, e.g. -32768, -32760, -32752.
            Int32 ln = Int16.MinValue;
            for (int i = 0; i < ImportView.Count; i++)
            {
                // Only header rows with a non-zero tag are imported. Each one overwrites the
                // customer, address and ma_nx fields, so with several tagged headers the last
                // one's values stay on the voucher.
                if (Public.Get_Int(ImportView[i]["tag"]) == 0) continue;
                string stt_rec = Strings.Trim(Public.Get_String(ImportView[i]["stt_rec"]));
                string ma_kh = Public.Get_String(ImportView[i]["ma_kh"]).Trim();
                string ten_kh = Public.Get_String(ImportView[i]["ten_kh"]).Trim();
                string dia_chi = Public.Get_String(ImportView[i]["dia_chi"]).Trim();
                string ong_ba3 = Public.Get_String(ImportView[i]["ong_ba3"]).Trim();
                string dia_chi3 = Public.Get_String(ImportView[i]["dia_chi3"]).Trim();
                voucherlib.voucherlib.drvPh["ma_kh"] = ((voucherlib.voucherlib.frmVoucher as voucher).txtMa_Kh.Value = ma_kh);
                voucherlib.voucherlib.drvPh["ten_kh"] = ((voucherlib.voucherlib.frmVoucher as voucher).txtTen_Kh.Value = ten_kh);
                voucherlib.voucherlib.drvPh["dia_chi"] = ((voucherlib.voucherlib.frmVoucher as voucher).txtDia_chi.Value = dia_chi);
                voucherlib.voucherlib.drvPh["ong_ba3"] = ((voucherlib.voucherlib.frmVoucher as voucher).txtOng_ba3.Value = ong_ba3);
                voucherlib.voucherlib.drvPh["dia_chi3"] = ((voucherlib.voucherlib.frmVoucher as voucher).txtDia_chi3.Value = dia_chi3);
                voucherlib.voucherlib.drvPh["ma_nx"] = ((voucherlib.voucherlib.frmVoucher as voucher).txtMa_Nx.Value = Defaults.ma_nx);
                // ten_nx is read from dmnx for the default ma_nx, with single quotes doubled
                // inside the literal.
                string ten_nx = Public.Get_String(Sql.GetValue(Public.cn, "dmnx", "ten_nx", "ma_nx = '" + Public.Get_String(Defaults.ma_nx).Replace("'", "''") + "'"));
                voucherlib.voucherlib.drvPh["ten_nx"] = ((voucherlib.voucherlib.frmVoucher as voucher).txtTen_Nx.Value = ten_nx);

                // When lines already exist, numbering for this document resumes 256 above the
                // highest ln for curVoucherID; a max of -32752 gives -32496.
                if (voucherlib.voucherlib.ListDataViews[1].Count != 0) ln = Public.Get_Int(voucherlib.voucherlib.ListDataTables[1].Compute("MAX(ln)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'")) + 256;
                // The detail view is narrowed to the lines of the document being imported.
                ImportDetailView.RowFilter = "stt_rec = '" + QuoteSql(stt_rec) + "'";
                for (int k = 0; k < ImportDetailView.Count; k++)
                {
                    // Untagged detail lines are skipped without using up a line number.
                    if (Public.Get_Int(ImportDetailView[k]["tag"]) == 0) continue;
                    DataRow row = voucherlib.voucherlib.ListDataTables[1].NewRow();
                    row["stt_rec"] = voucherlib.voucherlib.curVoucherID;
                    row["ln"] = ln;
                    // The source line's stt_rec, so_ct and ln are kept in the same link columns
                    // named in the GetDataFromPrevious call.
                    row["stt_rec_pxc"] = ImportDetailView[k]["stt_rec"];
                    row["so_ct_pxc"] = ImportDetailView[k]["so_ct"];
                    row["ln_pxc"] = ImportDetailView[k]["ln"];
                    row["loai_vt_xuat"] = ImportDetailView[k]["loai_vt_xuat"];
                    row["ma_vt"] = ImportDetailView[k]["ma_vt"];
                    row["ten_vt"] = ImportDetailView[k]["ten_vt"];
                    row["dvt"] = ImportDetailView[k]["dvt"];
                    row["po_khsx"] = ImportDetailView[k]["po_khsx"];
                    row["dau_tuan"] = ImportDetailView[k]["dau_tuan"];
                    // The factor comes from dmqddvt for the item and unit pair; with he_so 12 and
                    // so_luong 2, so_luong1 becomes 24 before rounding.
                    decimal he_so = Public.Get_Decimal(Sql.GetValue(Public.cn, "dmqddvt", "he_so", "ma_vt ='" + Public.Get_String(ImportDetailView[k]["ma_vt"]).Replace("'", "''") + "' and dvt = '" + Public.Get_String(ImportDetailView[k]["dvt"]).Replace("'", "''") + "'"));
                    // A missing conversion entry reads as 0 and is taken as 1, for so_luong1 below
                    // too.
                    row["he_so"] = he_so = he_so == 0 ? 1 : he_so;
                    string ma_kho = Public.Get_String(ImportDetailView[k]["ma_kho"]);
                    // A blank warehouse on the source line falls back to ImportWarehouseCode.
                    row["ma_kho"] = ma_kho == string.Empty ? ImportWarehouseCode : ma_kho;
                    row["ma_lo"] = "";
                    decimal so_luong = Public.Get_Decimal(ImportDetailView[k]["so_luong"]);
                    row["so_luong"] = Math.Round(so_luong, Options.Int("M_ROUND_SL"));
                    row["so_luong1"] = Math.Round(so_luong * he_so, Options.Int("M_ROUND_SL"));
                    decimal gia_nt = Public.Get_Decimal(ImportDetailView[k]["gia_nt_ct"]);
                    row["gia_nt0"] = gia_nt;
                    // Amounts use the unrounded so_luong. With so_luong 3, gia_nt 12.5 and Ty_Gia
                    // 2, tien_nt is 37.5, gia 25 and tien 75, each rounded with its own M_ROUND_*
                    // option.
                    decimal tien_nt = Math.Round(so_luong * gia_nt, Options.Int("M_ROUND_TIEN_NT"));
                    row["tien_nt0"] = tien_nt;
                    decimal gia = Math.Round(gia_nt * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_GIA"));
                    row["gia0"] = gia;
                    decimal tien = Math.Round(gia * so_luong, Options.Int("M_ROUND_TIEN"));
                    row["tien0"] = tien;
                    // In the base currency M_MA_NT0 the exchange rate is ignored. gia equals
                    // gia_nt and tien equals tien_nt rounded with M_ROUND_TIEN, so the example
                    // gives 12.5 and 37.5 for both pairs.
                    if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                    {
                        row["gia0"] = gia = gia_nt;
                        row["tien_nt0"] = tien_nt = Math.Round(gia_nt * so_luong, Options.Int("M_ROUND_TIEN"));
                        row["tien0"] = tien = tien_nt;
                    }

                    // These columns copy the final price and amount values, taken after the
                    // base-currency override.
                    row["gia_mua_nt"] = gia_nt;
                    row["gia_mua"] = gia;
                    row["tien_mua_nt"] = tien_nt;
                    row["tien_mua"] = tien;
                    row["ma_ck"] = ImportDetailView[k]["ma_ck"];
                    decimal pt_ck = Public.Get_Decimal(ImportDetailView[k]["pt_ck"]);
                    row["pt_ck"] = pt_ck;
                    decimal ck_nt = 0, ck = 0;
                    // The discount is pt_ck percent of tien_nt and of tien, and a zero amount or
                    // rate leaves 0. For example, pt_ck 10 on tien_nt 37.5 gives ck_nt 3.75.
                    if (tien_nt * pt_ck != 0) ck_nt = Math.Round(tien_nt * pt_ck / 100, Options.Int("M_ROUND_TIEN_NT"));
                    if (tien * pt_ck != 0) ck = Math.Round(tien * pt_ck / 100, Options.Int("M_ROUND_TIEN"));
                    row["ck_nt"] = ck_nt;
                    row["ck"] = ck;
                    // In the base currency, ck_nt is rounded with M_ROUND_TIEN and copied into ck,
                    // so both columns match.
                    if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                    {
                        row["ck_nt"] = ck_nt = Math.Round(tien_nt * pt_ck / 100, Options.Int("M_ROUND_TIEN"));
                        row["ck"] = ck = ck_nt;
                    }

                    row["ma_thue"] = ImportDetailView[k]["ma_thue"];
                    decimal thue_suat = Public.Get_Decimal(ImportDetailView[k]["thue_suat"]);
                    row["thue_suat"] = thue_suat;
                    decimal thue_nt = 0, thue = 0;
                    // Tax is computed on the same undiscounted amounts as the discount; thue_suat
                    // 10 on 37.5 gives 3.75. The base-currency case again rounds with M_ROUND_TIEN
                    // and sets thue equal to thue_nt.
                    if (tien_nt * thue_suat != 0) thue_nt = Math.Round(tien_nt * thue_suat / 100, Options.Int("M_ROUND_TIEN_NT"));
                    if (tien * thue_suat != 0) thue = Math.Round(tien * thue_suat / 100, Options.Int("M_ROUND_TIEN"));
                    if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                    {
                        thue_nt = Math.Round(tien_nt * thue_suat / 100, Options.Int("M_ROUND_TIEN"));
                        thue = thue_nt;
                    }

                    row["thue_nt"] = thue_nt;
                    row["thue"] = thue;
                    row["tk_vt"] = ImportDetailView[k]["tk_vt"];
                    // A zero-quantity line is built but never added to the table, and ln is not
                    // advanced for it.
                    if (so_luong == 0) continue;
                    voucherlib.voucherlib.ListDataTables[1].Rows.Add(row);
                    // Add_Ctlo receives the same ln as the stored row and the unrounded quantity.
                    Add_Ctlo(Public.Get_String(ImportDetailView[k]["ma_vt"]), ln, so_luong);
                    ln += 8;
                }
            }
            // Recalculation and totals run once, after every tagged document has been imported.
            ReCalAllOnRows();
            UpdateTotal();
        }

        /// <summary>
        /// Follows the same checks and filters as RetrieveItemsFromPXC, but for transaction code 1,
        /// alerting M01 formatted with 1 on mismatch.
        /// </summary>
        public void RetrieveItemsFromTO2()
        {
            if (voucherlib.voucherlib.M_MODE != 'A' && voucherlib.voucherlib.M_MODE != 'E') return;

            if (Public.Get_String(voucherlib.voucherlib.drvPh["ma_kh"]).Equals(string.Empty))
            {
                Msg.Alert(string.Format(Message.Str("M03")));
                return;
            }
            int ma_gd = Public.Get_Int(voucherlib.voucherlib.drvPh["ma_gd"]);
            if (ma_gd != 1)
            {
                Msg.Alert(string.Format(Message.Str("M01"), 1));
                return;
            }
            //search voucher
            ProcessData.DfDFrom = Public.Get_DateTime(voucherlib.voucherlib.drvPh["ngay_ct"]);
            ProcessData.DfDTo = Public.Get_DateTime(voucherlib.voucherlib.drvPh["ngay_ct"]);
            ProcessData.DfMa_kh = Public.Get_String(voucherlib.voucherlib.drvPh["ma_kh"]);
            // Candidates come from ph96/ct96 with ma_gd 1 and status 1 or 2. ph77/ct77 are
            // filtered to status not '0', with link columns stt_rec_vc, ln_vc and so_lenh_vc, and
            // no extra columns or join are requested.
            ProcessData.GetDataFromPrevious(2, "ph96", "ct96", "ma_gd = 1 AND status IN ('1','2')", "1=1", "so_luong",
                                                "ph77", "ct77", "status <> '0'", "1=1", "so_luong", "stt_rec_vc", "ln_vc", "so_lenh_vc", "", "",
                                                "", "");
            if (ProcessData.dsImp != null)
            {
                // The views are stored in the same fields as on the PXC path before ImportItemTO2
                // runs.
                ImportView = ProcessData.dvImp;
                ImportDetailView = ProcessData.dvImp1;
                ImportItemTO2();
            }
        }
    }
}
