/*
 * Handles a finished cell edit in the voucher's line grid by recomputing the edited row's
 * dependent columns and refreshing the voucher totals. The handler reads the edited row, the
 * header row `voucherlib.voucherlib.drvPh` and the shared `Ma_Nt`, `Ty_Gia` and `curVoucherID`
 * values, then branches on the edited column's name. Code columns are resolved through `LookUpLib`
 * dialogs or direct queries on `Public.cn`. Amount columns are rounded with places taken from
 * `Options`, and `_nt` values are scaled by `Ty_Gia` into their counterparts. After writing back
 * to the bound row, most branches call `ReCalAllOnRow` for that line and then `UpdateTotal`; some
 * also call `AllocateDiscount` or `Add_Ctlo`. `SqlText` escapes every user or row value
 * concatenated into the SQL filters.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using C1.Win.C1FlexGrid;
using C1.Win.C1List;
using C1.Win.C1Input;
using Npgsql;

using FA.Global;
using FA.Form;
using FA.Form.Control;

using voucherlib;
using polib;
using FA.Business;
using Math = FA.Global.Math;



namespace voucher
{
    public partial class voucher : FAForm
    {


        /// <summary>
        /// Most cases act only when the new cell value differs from what `grid.Tag` holds, so
        /// recommitting an unchanged value causes no lookup, query or recalculation. The `ck` and
        /// `nk` cases are the exceptions: they refresh totals on every edit. Local `e_` variables
        /// and the row are updated together, so later steps in the same case see the new values.
        /// </summary>
        private void GridCt_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            FAGrid grid = sender as FAGrid;
            // `dr` is the `DataRowView` bound to the edited grid row, so assignments to `dr[...]`
            // change the underlying row that `ReCalAllOnRow` and `UpdateTotal` later read.
            DataRowView dr = grid.Rows[e.Row].DataSource as DataRowView;
            // Both header values are read before the switch. `ma_dvcs` narrows the `ma_kho` lookup
            // and the price queries, and `ma_kh` is passed to the main price lookup.
            string ma_dvcs = Public.Get_String(voucherlib.voucherlib.drvPh["ma_dvcs"]);
            string ma_kh = Public.Get_String(voucherlib.voucherlib.drvPh["ma_kh"]);
            DataRowView dr1 = null;

            // Every row value is snapshotted here, before any case runs. A case that changes a
            // column must assign both `dr` and its `e_` copy, or later formulas in that case would
            // use the stale value. `e_tien` and `e_tien_nt` come from `tien0` and `tien_nt0`, not
            // from `tien_mua`.
            decimal e_so_luong = Public.Get_Decimal(dr["so_luong"]);
            decimal e_tien = Public.Get_Decimal(dr["tien0"]);
            decimal e_tien_nt = Public.Get_Decimal(dr["tien_nt0"]);
            decimal e_thue_suat_nk = Public.Get_Decimal(dr["thue_suat_nk"]);
            decimal e_nk_nt = Public.Get_Decimal(dr["nk_nt"]);
            decimal e_nk = Public.Get_Decimal(dr["nk"]);
            string e_ma_thue_nk = Public.Get_String(dr["ma_thue_nk"]);
            string e_ma_kho = Public.Get_String(dr["ma_kho"]);
            string e_ma_vt = Public.Get_String(dr["ma_vt"]);
            string e_part_no = Public.Get_String(dr["part_no"]);
            string e_dvt = Public.Get_String(dr["dvt"]);
            decimal e_he_so = Public.Get_Decimal(dr["he_so"]);
            string e_ma_ck = Public.Get_String(dr["ma_ck"]);
            decimal e_ck_nt = Public.Get_Decimal(dr["ck_nt"]);
            decimal e_ck = Public.Get_Decimal(dr["ck"]);
            decimal e_pt_ck = Public.Get_Decimal(dr["pt_ck"]);
            decimal e_tien_mua_nt = Public.Get_Decimal(dr["tien_mua_nt"]);
            string e_dvt_ck4 = Public.Get_String(dr["dvt_ck4"]);
            decimal e_pt_ck4 = Public.Get_Decimal(dr["pt_ck4"]);
            decimal e_ck_nt4 = Public.Get_Decimal(dr["ck_nt4"]);
            decimal e_ck4 = Public.Get_Decimal(dr["ck5"]);
            // `e_tien_mua_nt4` starts from the same `tien_mua_nt` column as `e_tien_mua_nt`, so
            // the `ck4` formulas use that amount as their base.
            decimal e_tien_mua_nt4 = Public.Get_Decimal(dr["tien_mua_nt"]);
            string e_dvt_ck5 = Public.Get_String(dr["dvt_ck5"]);
            decimal e_pt_ck5 = Public.Get_Decimal(dr["pt_ck5"]);
            decimal e_ck_nt5 = Public.Get_Decimal(dr["ck_nt5"]);
            decimal e_ck5 = Public.Get_Decimal(dr["ck5"]);
            string e_ma_thue = Public.Get_String(dr["ma_thue"]);
            decimal e_thue_suat = Public.Get_Decimal(dr["thue_suat"]);
            decimal e_thue_nt = Public.Get_Decimal(dr["thue_nt"]);
            decimal e_thue = Public.Get_Decimal(dr["thue"]);
            decimal e_gia_mua = Public.Get_Decimal(dr["gia_mua"]);
            decimal e_gia_mua_nt = Public.Get_Decimal(dr["gia_mua_nt"]);
            decimal e_tien_mua = Public.Get_Decimal(dr["tien_mua"]);

            int e_ln = Public.Get_Int(dr["ln"]);

            decimal e_so_luong1 = Public.Get_Decimal(dr["so_luong1"]);
            // `stt_rec_po1` with `ln_po1` and `ln_po12` link this line to a line of another
            // document. When `stt_rec_po1` is empty, the quantity cases skip the linked-quantity
            // check.
            string e_stt_rec_po1 = Public.Get_String(dr["stt_rec_po1"]);
            int e_ln_po1 = Public.Get_Int(dr["ln_po1"]);
            int e_ln_po12 = Public.Get_Int(dr["ln_po12"]);
            // `l_ma_bg` is the value selected in `txtMa_bang_gia`. It picks which price source
            // fills the price after an item is chosen: `01`, `02` or `03`. Any other value leaves
            // the row's current price in place.
            string l_ma_bg = Public.Get_String(txtMa_bang_gia.SelectedValue);
            // The match is on the lower-cased column name. Edits to columns not listed here fall
            // through the switch and change nothing.
            switch (grid.Cols[e.Col].Name.ToLower())
            {
                case "ma_kho":
                    if ((e_ma_kho != Public.Get_String(grid.Tag)))
                    {
                        // The lookup list is restricted with an `inlist` filter, so only `dmkho`
                        // rows whose `ds_ma_dvcs` contains the header's `ma_dvcs` are offered.
                        LookUpLib m_lookUpLib = new LookUpLib(e_ma_kho, true, true, "inlist('" + SqlText(ma_dvcs) + "',ds_ma_dvcs)", "dmkho");
                        // When the lookup returns no row, the typed text stays in the cell as
                        // entered.
                        if (m_lookUpLib.drvReturn != null)
                        {
                            dr["ma_kho"] = e_ma_kho = Public.Get_String(m_lookUpLib.drvReturn["ma_kho"]);
                        }
                    }
                    break;
                case "ma_vt":
                    if ((e_ma_vt != Public.Get_String(grid.Tag)))
                    {
                        // The item lookup uses the `1=1` filter, so it offers every `dmvt` row.
                        LookUpLib m_lookUpLib = new LookUpLib(e_ma_vt, true, true, "1=1", "dmvt");
                        if (m_lookUpLib.drvReturn != null)
                        {
                            dr["ma_vt"] = e_ma_vt = Public.Get_String(m_lookUpLib.drvReturn["ma_vt"]);
                            dr["ten_vt"] = m_lookUpLib.drvReturn["ten_vt"];
                            dr["dvt"] = e_dvt = Public.Get_String(m_lookUpLib.drvReturn["dvt"]);
                            // `he_so` is read from `dmqddvt` for the item and its unit. A zero
                            // result is replaced by 1, which keeps `so_luong1` (`so_luong × he_so`
                            // below) from collapsing to zero.
                            dr["he_so"] = e_he_so = Public.Get_Decimal(Sql.GetValue(Public.cn, "dmqddvt", "he_so", "ma_vt ='" + SqlText(e_ma_vt) + "'" + " and dvt = '" + SqlText(e_dvt) + "'"));
                            dr["he_so"] = e_he_so = ((e_he_so == 0) ? 1 : e_he_so);
                            dr["tk_vt"] = m_lookUpLib.drvReturn["tk_vt"];
                            // `ma_ck` and `ma_thue` defaults, with their rates, are applied only
                            // when the row has no code yet. A code the user already chose survives
                            // an item change.
                            if (e_ma_ck == "")
                            {
                                dr["ma_ck"] = e_ma_ck = Defaults.ma_ck;
                                dr["pt_ck"] = e_pt_ck = Public.Get_Decimal(
                                    Sql.GetValue(Public.cn, "dmmack", "pt_ck", "ma_ck ='" + SqlText(Defaults.ma_ck) + "'"));
                            }
                            if (e_ma_thue == "")
                            {
                                dr["ma_thue"] = e_ma_thue = Defaults.ma_thue;
                                dr["thue_suat"] = e_thue_suat = Public.Get_Decimal(
                                    Sql.GetValue(Public.cn, "dmthue", "thue_suat", "ma_thue ='" + SqlText(Defaults.ma_thue) + "'"));
                            }
                            //Load giá mua
                            if (l_ma_bg == "01")
                            {
                                // For `01`, the price comes from `GetMainItemPrice` keyed by unit,
                                // item, unit of measure, quantity, customer and `Ma_Nt`. When a
                                // row is found, its `ma_thue` and `thue_suat` replace the row's
                                // tax values.
                                dr1 = Poctpr1.GetMainItemPrice(ma_dvcs,
                                                                            e_ma_vt,
                                                                            e_dvt,
                                                                            e_so_luong,
                                                                            ma_kh,
                                                                            voucherlib.voucherlib.Ma_Nt);
                                if (dr1 != null)
                                {
                                    e_gia_mua_nt = Public.Get_Decimal(dr1["gia0"]);
                                    e_gia_mua = Math.Round(e_gia_mua_nt * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_GIA"));
                                    dr["ma_thue"] = e_ma_thue = Public.Get_String(dr1["ma_thue"]);
                                    dr["thue_suat"] = e_thue_suat = Public.Get_Decimal(dr1["thue_suat"]);
                                }
                                e_tien_mua_nt = Math.Round( e_gia_mua_nt * e_so_luong,Options.Int("M_ROUND_TIEN_NT"));
                                    e_tien_mua = Math.Round(e_gia_mua * e_so_luong, Options.Int("M_ROUND_TIEN"));
                                if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                                {

                                    e_gia_mua = e_gia_mua_nt;
                                    e_tien_mua_nt = e_tien_mua = Math.Round(e_gia_mua_nt * e_so_luong, Options.Int("M_ROUND_TIEN"));
                                }
                            }
                            else if (l_ma_bg == "02")
                            {
                                // For `02`, the price is `gia_mua2` from `GetLastPurchasePrice`
                                // for the header's `ma_dvcs` and the item. The tax columns are
                                // left as they are.
                                DataRowView row = PoPrice.GetLastPurchasePrice(Public.Get_String(voucherlib.voucherlib.drvPh["ma_dvcs"])
                                                                          , e_ma_vt);
                                if (row != null)
                                {
                                    e_gia_mua_nt = Public.Get_Decimal(row["gia_mua2"]);
                                    e_gia_mua = Math.Round(e_gia_mua_nt * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_GIA"));
                                }
                            }
                            else if (l_ma_bg == "03")
                            {
                                // For `03`, the same last-price row is used, but the `gia_net2`
                                // column is taken instead of `gia_mua2`.
                                DataRowView row = PoPrice.GetLastPurchasePrice(Public.Get_String(voucherlib.voucherlib.drvPh["ma_dvcs"])
                                                                          , e_ma_vt);
                                if (row != null)
                                {
                                    e_gia_mua_nt = Public.Get_Decimal(row["gia_net2"]);
                                    e_gia_mua = Math.Round(e_gia_mua_nt * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_GIA"));
                                }
                            }
                            // These amounts are computed for every price source. If no price row
                            // was found, `e_gia_mua_nt` still holds the row's existing
                            // `gia_mua_nt`. Example: price 2.5, quantity 4 and `Ty_Gia` 23000 give
                            // `tien_mua_nt` 10 and `tien_mua` 230000, before rounding.
                            e_tien_mua_nt = Math.Round(e_gia_mua_nt * e_so_luong, Options.Int("M_ROUND_TIEN_NT"));
                            e_tien_mua = Math.Round(e_tien_mua_nt * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_TIEN"));

                            // When `Ma_Nt` equals the `M_MA_NT0` option, `Ty_Gia` is ignored. Both
                            // prices take the `_nt` price, and both amounts take the `_nt` amount,
                            // rounded with the non-`_nt` option.
                            if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                            {

                                e_gia_mua = e_gia_mua_nt = Math.Round(e_gia_mua_nt, Options.Int("M_ROUND_GIA"));
                                e_tien_mua = e_tien_mua_nt = Math.Round(e_tien_mua_nt, Options.Int("M_ROUND_TIEN"));

                            }
                            dr["gia_mua_nt"] = e_gia_mua_nt;
                            dr["gia_mua"] = e_gia_mua;
                            dr["tien_mua_nt"] = e_tien_mua_nt;
                            dr["tien_mua"] = e_tien_mua;
                            // `so_luong1` is `so_luong` scaled by `he_so`; for example, quantity 3
                            // with `he_so` 12 gives 36. The `so_luong1` case reverses this by
                            // dividing.
                            dr["so_luong1"] = Math.Round(e_so_luong*e_he_so, Options.Int("M_ROUND_SL"));
                            // The order matters. Row columns are written first, then
                            // `ReCalAllOnRow` runs for this line number, then `Add_Ctlo` receives
                            // the item, line and quantity, and `UpdateTotal` runs last so the
                            // totals include the recalculated row.
                            ReCalAllOnRow(voucherlib.voucherlib.curVoucherID, Public.Get_Int(dr["ln"]));
                            Add_Ctlo(e_ma_vt, e_ln, e_so_luong);

                            UpdateTotal();
                        }
                    }
                    break;
                case "dvt":
                    if ((e_dvt != Public.Get_String(grid.Tag)))
                    {
                        // The unit lookup only lists `dmqddvt` rows for the row's current `ma_vt`.
                        // `he_so` is copied straight from the chosen row, with no zero-to-1
                        // replacement. Amounts and `so_luong1` are not recalculated here.
                        LookUpLib m_lookUpLib = new LookUpLib(e_dvt, true, true, "ma_vt = '" + SqlText(e_ma_vt) + "'", "dmqddvt");
                        if (m_lookUpLib.drvReturn != null)
                        {

                            dr["dvt"] = e_dvt = Public.Get_String(m_lookUpLib.drvReturn["dvt"]);
                            dr["he_so"] = e_he_so = Public.Get_Decimal(m_lookUpLib.drvReturn["he_so"]);

                        }
                    }
                    break;
                case "part_no":
                    if (e_part_no != Public.Get_String(grid.Tag))
                    {
                        // Clearing `part_no` needs no checks, so an empty value does nothing.
                        if (e_part_no != "")
                        {
                            // The `part_no` value is resolved through `dmbarcode`. A found row
                            // with an empty `ma_vt` falls through with no change and no notice.
                            DataRow dr1_dmbarcode = Sql.GetRow(Public.cn, "dmbarcode", "part_no ='" + SqlText(e_part_no) + "'");
                            String m_ma_vt = "";
                            if (dr1_dmbarcode != null)
                            {
                                m_ma_vt = Public.Get_String(dr1_dmbarcode["ma_vt"]);
                                if (m_ma_vt != "")
                                {
                                    // If the row already has an item, the scanned code must belong
                                    // to that same item. On a mismatch, `part_no` is cleared and
                                    // the handler returns at once, so nothing after the switch
                                    // runs.
                                    if (e_ma_vt != "")
                                    {
                                        if (m_ma_vt != e_ma_vt)
                                        {
                                            voucherlib.voucherlib.SetNotify("Err: Ma vach [" + e_part_no + "] da khai bao trong ma hang [" + m_ma_vt + "]");
                                            dr["part_no"] = e_part_no = "";
                                            return;
                                        }
                                        else
                                        {
                                            voucherlib.voucherlib.SetNotify("Ma vach dang ky hop le, hay kiem tra ma tiep theo.....");
                                        }
                                    }
                                    else
                                    {
                                        #region copy2 tu tren len
                                        // A row without an item takes the item from the scanned
                                        // code and gets the same `ten_vt`, `dvt`, `he_so` and
                                        // `tk_vt` fill as the `ma_vt` lookup. Defaults, prices and
                                        // row recalculation are not applied in this path.
                                        dr["ma_vt"] = e_ma_vt = m_ma_vt;
                                        DataRow dr_dmvt = Sql.GetRow(Public.cn, "dmvt", "ma_vt ='" + SqlText(e_ma_vt) + "'");
                                        if (dr_dmvt != null)
                                        {
                                            dr["ten_vt"] = dr_dmvt["ten_vt"];
                                            dr["dvt"] = e_dvt = Public.Get_String(dr_dmvt["dvt"]);
                                            dr["he_so"] = e_he_so = Public.Get_Decimal(Sql.GetValue(Public.cn, "dmqddvt", "he_so", "ma_vt ='" + SqlText(e_ma_vt) + "'" + " and dvt = '" + SqlText(e_dvt) + "'"));
                                            dr["he_so"] = e_he_so = ((e_he_so == 0) ? 1 : e_he_so);
                                            dr["tk_vt"] = dr_dmvt["tk_vt"];
                                        }
                                        voucherlib.voucherlib.SetNotify("Ma vach dang ky hop le, hay kiem tra ma tiep theo..>>>");
                                        #endregion
                                    }
                                }
                            }
                            else
                            {
                                // An unknown code shows a blocking alert and clears `part_no`, so
                                // the cell is left empty for the next entry.
                                Msg.Alert("Err: Ma vach [" + e_part_no + "] chua khai bao trong he thong");
                                dr["part_no"] = e_part_no = "";
                            }
                        }
                    }
                    break;
                case "so_luong":
                    if (e_so_luong != Public.Get_Decimal(grid.Tag))
                    {
                        #region kiểm tra số lượng phiếu phân phối
                        
                                    if (e_stt_rec_po1 != "")
                                    {
                                        // This query reads the quantity of the linked source line
                                        // in `Ctkhnh`, matched by `stt_rec`, by `ln` against
                                        // `ln_po12` and by `ln_item` against `ln_po1`. The
                                        // `b.status <> '0'` condition drops lines whose `ph94`
                                        // header has status `0`.
                                        string sql1 = "SELECT a.so_luong FROM Ctkhnh a left join ph94 b ON a.stt_rec = b.stt_rec WHERE a.stt_rec = '" + SqlText(e_stt_rec_po1) + "'"
                                                                        + " AND a.ln = " + e_ln_po12 + " AND a.ln_item = " + e_ln_po1 + " AND b.status <> '0'";
                                        decimal so_luong_khnh = Public.Get_Decimal(Sql.SQLExecuteScalar(Public.cn,sql1));

                                        // This query sums the quantities already taken from the
                                        // same source line by other `ct77` lines, excluding the
                                        // current voucher, then adds the newly entered quantity.
                                        // Example: source 100, other vouchers 70, entry 40 gives
                                        // 110, which is over 100, so the alert is shown.
                                        string sql2 = "SELECT sum(a.so_luong) FROM ct77 a left join ph77 b ON a.stt_rec = b.stt_rec WHERE a.stt_rec_po1 = '" + SqlText(e_stt_rec_po1) + "'"
                                                            + " AND a.ln_po1 = " + e_ln_po1 + " AND ln_po12 = " + e_ln_po12 + " AND a.stt_rec <> '" + SqlText(voucherlib.voucherlib.curVoucherID) + "' AND b.status <> '0'";
                                        decimal so_luong_ct77 = Public.Get_Decimal(Sql.SQLExecuteScalar(Public.cn, sql2));
                                        so_luong_ct77 = so_luong_ct77 + e_so_luong;
                                        //kiểm tra nếu số lượng nhập mua lớn hơn số lượng phiếu phân phối
                                        if (so_luong_ct77 > so_luong_khnh )
                                        {
                                            // The alert text comes from the global message table
                                            // entry `055`. Both writes store `e_so_luong`, so the
                                            // entered quantity stays in the row after the alert.
                                            Msg.Alert(FA.Global.Message.Str("055"));
                                            dr["so_luong"] = e_so_luong;
                                        }
                                        dr["so_luong"] = e_so_luong;
                                    }


                        
                        #endregion
                       
                        // Amounts are rebuilt from the row's current `gia_mua_nt` and the new
                        // quantity, and `so_luong1` is rescaled by `he_so` so both quantity
                        // columns stay in step.
                        e_tien_mua_nt = Math.Round(e_gia_mua_nt * e_so_luong, Options.Int("M_ROUND_TIEN_NT"));
                            e_tien_mua = Math.Round(e_tien_mua_nt * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_TIEN"));
                            if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0"))) e_tien_mua = e_tien_mua_nt = Math.Round(e_gia_mua_nt * e_so_luong, Options.Int("M_ROUND_TIEN"));
                            dr["tien_mua_nt"] = e_tien_mua_nt;
                            dr["tien_mua"] = e_tien_mua;
                            dr["so_luong1"] = Math.Round(e_so_luong * e_he_so, Options.Int("M_ROUND_SL"));

                            // `AllocateDiscount` runs before `ReCalAllOnRow`, so the per-row
                            // recalculation sees the reallocated values, and `Add_Ctlo` gets the
                            // new quantity.
                            AllocateDiscount();
                            ReCalAllOnRow(voucherlib.voucherlib.curVoucherID, Public.Get_Int(dr["ln"]));
                            Add_Ctlo(e_ma_vt, e_ln, e_so_luong);

                            UpdateTotal();
                        
                    }
                    break;
                case "so_luong1":
                    if (e_so_luong1 != Public.Get_Decimal(grid.Tag))
                    {
                        // `so_luong` is derived first, because the linked-quantity check and the
                        // amounts use it; for example, 36 with `he_so` 12 gives 3. `he_so` must be
                        // non-zero here, since a decimal division by zero throws
                        // `DivideByZeroException`.
                        dr["so_luong"] = e_so_luong = Math.Round(e_so_luong1 / e_he_so, Options.Int("M_ROUND_SL"));
                        #region kiểm tra  so_luong1 phiếu phân phối

                        // The linked-quantity check is the same one as in the `so_luong` case. It
                        // uses the quantity derived from `so_luong1`, and the alert leaves both
                        // entered quantity columns in the row.
                        if (e_stt_rec_po1 != "")
                        {
                            string sql1 = "SELECT a.so_luong FROM Ctkhnh a left join ph94 b ON a.stt_rec = b.stt_rec WHERE a.stt_rec = '" + SqlText(e_stt_rec_po1) + "'"
                                                      + " AND a.ln = " + e_ln_po12 + " AND a.ln_item = " + e_ln_po1 + " AND b.status <> '0'";

                            decimal so_luong_khnh = Public.Get_Decimal(Sql.SQLExecuteScalar(Public.cn, sql1));
                            string sql2 = "SELECT sum(a.so_luong) FROM ct77 a left join ph77 b ON a.stt_rec = b.stt_rec WHERE a.stt_rec_po1 = '" + SqlText(e_stt_rec_po1) + "'"
                                                + " AND a.ln_po1 = " + e_ln_po1 + " AND ln_po12 = " + e_ln_po12 + " AND a.stt_rec <> '" + SqlText(voucherlib.voucherlib.curVoucherID) + "' AND b.status <> '0'";
                            decimal so_luong_ct77 = Public.Get_Decimal(Sql.SQLExecuteScalar(Public.cn, sql2));
                            so_luong_ct77 = so_luong_ct77 + e_so_luong;
                            //kiểm tra nếu số lượng nhập mua lớn hơn số lượng phiếu phân phối
                            if (so_luong_ct77 > so_luong_khnh)
                            {
                                Msg.Alert(FA.Global.Message.Str("055"));
                                dr["so_luong"] = e_so_luong;
                                dr["so_luong1"] = e_so_luong1;
                            }
                            dr["so_luong"] = e_so_luong;
                            dr["so_luong1"] = e_so_luong1;
                        }



                        #endregion
                        // The amounts are recalculated from the derived `so_luong`. `so_luong1` is
                        // not rescaled, because it is the value the user typed.
                        e_tien_mua_nt = Math.Round(e_gia_mua_nt * e_so_luong, Options.Int("M_ROUND_TIEN_NT"));
                            e_tien_mua = Math.Round(e_tien_mua_nt * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_TIEN"));
                            if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0"))) e_tien_mua = e_tien_mua_nt = Math.Round(e_gia_mua_nt * e_so_luong, Options.Int("M_ROUND_TIEN"));
                            dr["tien_mua_nt"] = e_tien_mua_nt;
                            dr["tien_mua"] = e_tien_mua;
                         
                            AllocateDiscount();
                            ReCalAllOnRow(voucherlib.voucherlib.curVoucherID, Public.Get_Int(dr["ln"]));
                            Add_Ctlo(e_ma_vt, e_ln, e_so_luong);

                            UpdateTotal();
                        
                    }
                    break;
                case "gia_mua_nt":
                    if (e_gia_mua_nt != Public.Get_Decimal(grid.Tag))
                    {
                        // The converted price is `gia_mua_nt × Ty_Gia` rounded by `M_ROUND_GIA`.
                        // With the `M_MA_NT0` currency, the `_nt` price is copied unchanged.
                        e_gia_mua = Math.Round(e_gia_mua_nt * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_GIA"));
                        if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                        {
                            e_gia_mua = e_gia_mua_nt;

                        }
                        // The amounts are recalculated from the new price and the row's quantity
                        // before `AllocateDiscount` and the row recalculation run.
                        e_tien_mua_nt = Math.Round(e_gia_mua_nt * e_so_luong, Options.Int("M_ROUND_TIEN_NT"));
                        e_tien_mua = Math.Round(e_tien_mua_nt * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_TIEN"));
                        if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0"))) e_tien_mua_nt = e_tien_mua = Math.Round(e_gia_mua_nt * e_so_luong, Options.Int("M_ROUND_TIEN"));
                        dr["gia_mua"] = e_gia_mua;
                        dr["tien_mua_nt"] = e_tien_mua_nt;
                        dr["tien_mua"] = e_tien_mua;
                        AllocateDiscount();
                        ReCalAllOnRow(voucherlib.voucherlib.curVoucherID, Public.Get_Int(dr["ln"]));
                        UpdateTotal();
                    }
                    break;
                case "tien_mua_nt":
                    if (e_tien_mua_nt != Public.Get_Decimal(grid.Tag))
                    {
                        // The edited `_nt` amount is kept as typed, and only its converted
                        // counterpart is derived.
                        e_tien_mua = Math.Round(e_tien_mua_nt * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_TIEN"));
                        if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                        {
                            e_tien_mua = e_tien_mua_nt;
                        }
                        // The price is back-filled only when it is zero and both quantity and
                        // amount are non-zero, which also avoids dividing by zero. Example: amount
                        // 120 with quantity 8 gives price 15. A non-zero price is left as it is,
                        // even if it no longer matches the amount.
                        if (e_gia_mua_nt == 0 && e_so_luong != 0 && e_tien_mua_nt != 0)
                        {
                            e_gia_mua_nt = Math.Round(e_tien_mua_nt / e_so_luong, Options.Int("M_ROUND_GIA_NT"));
                            e_gia_mua = Math.Round(e_gia_mua_nt * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_GIA"));
                            if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                            {
                                e_gia_mua = e_gia_mua_nt;
                            }
                            dr["gia_mua_nt"] = e_gia_mua_nt;
                            dr["gia_mua"] = e_gia_mua;
                        }
                        dr["tien_mua"] = e_tien_mua;
                        AllocateDiscount();
                        ReCalAllOnRow(voucherlib.voucherlib.curVoucherID, Public.Get_Int(dr["ln"]));
                        UpdateTotal();
                    }
                    break;
                case "ma_ck":
                    if (e_ma_ck != Public.Get_String(grid.Tag))
                    {
                        // `pt_ck` is a percentage of the purchase amount: 5 on 200 gives `ck_nt`
                        // 10. `ReCalAllOnRow` and `UpdateTotal` run even if the lookup returned no
                        // row.
                        LookUpLib m_lookUpLib = new LookUpLib(e_ma_ck, true, true, "dmmack");
                        if (m_lookUpLib.drvReturn != null)
                        {
                            dr["ma_ck"] = e_ma_ck = Public.Get_String(m_lookUpLib.drvReturn["ma_ck"]);
                            dr["pt_ck"] = e_pt_ck = Public.Get_Decimal(m_lookUpLib.drvReturn["pt_ck"]);
                            e_ck_nt = Math.Round(e_pt_ck * e_tien_mua_nt / 100, Options.Int("M_ROUND_TIEN_NT"));
                            e_ck = Math.Round(e_pt_ck * e_tien_mua / 100, Options.Int("M_ROUND_TIEN"));
                            if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                            {
                                e_ck = e_ck_nt = Math.Round(e_pt_ck * e_tien_mua_nt / 100, Options.Int("M_ROUND_TIEN"));
                            }
                            dr["ck_nt"] = e_ck_nt;
                            dr["ck"] = e_ck;
                        }
                        ReCalAllOnRow(voucherlib.voucherlib.curVoucherID, Public.Get_Int(dr["ln"]));
                        UpdateTotal();
                    }
                    break;
                case "ck_nt":
                    if (e_ck_nt != Public.Get_Decimal(grid.Tag))
                    {
                        // A hand-entered `ck_nt` is converted by `Ty_Gia`. With the `M_MA_NT0`
                        // currency it is copied unchanged into `ck`.
                        dr["ck"] = e_ck = Math.Round(e_ck_nt * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_TIEN"));
                        if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                        {
                            dr["ck"] = e_ck = e_ck_nt;
                        }
                        ReCalAllOnRow(voucherlib.voucherlib.curVoucherID, Public.Get_Int(dr["ln"]));
                        UpdateTotal();
                    }
                    break;
                // A hand-entered `ck` is kept as typed. Only the totals are refreshed, with no row
                // recalculation.
                case "ck":
                    UpdateTotal();
                    break;
                case "dvt_ck4":
                    if (e_dvt_ck4 != Public.Get_String(grid.Tag))
                    {
                        // `dvt_ck4` selects the base for the `pt_ck4` rate. `0` leaves the handler
                        // with no change. `2` uses the amount minus `ck_nt`. Any other value uses
                        // the full amount.
                        if (e_dvt_ck4 == "0") return;
                        else if (e_dvt_ck4 == "2")
                        {
                            // Example: amount 1000 with `ck_nt` 100 gives a base of 900, and
                            // `pt_ck4` 10 then gives `ck_nt4` 90.
                            e_tien_mua_nt4 = e_tien_mua_nt4 - e_ck_nt;

                        }
                        e_ck_nt4 = Math.Round(e_pt_ck4 * e_tien_mua_nt4 / 100, Options.Int("M_ROUND_TIEN_NT"));
                        e_ck4 = Math.Round(e_ck_nt4 * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_TIEN"));
                        if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                        {
                            e_ck_nt4 = e_ck4 = Math.Round(e_pt_ck4 * e_tien_mua_nt4 / 100, Options.Int("M_ROUND_TIEN"));
                        }
                        dr["ck_nt4"] = e_ck_nt4;
                        dr["ck4"] = e_ck4;
                        ReCalAllOnRow(voucherlib.voucherlib.curVoucherID, Public.Get_Int(dr["ln"]));
                        UpdateTotal();
                    }
                    break;
                case "pt_ck4":
                    if (e_pt_ck4 != Public.Get_Decimal(grid.Tag))
                    {
                        // The rate is taken on the amount after the first discount, the base "2"
                        // that the row is marked with below.
                        e_tien_mua_nt4 = e_tien_mua_nt4 - e_ck_nt;
                        // With amount 1000, `ck_nt` 100 and a `pt_ck4` of 10, `ck_nt4` is 90. With
                        // the `M_MA_NT0` currency, both columns take that value rounded by
                        // `M_ROUND_TIEN`.
                        e_ck_nt4 = Math.Round(e_pt_ck4 * e_tien_mua_nt4 / 100, Options.Int("M_ROUND_TIEN_NT"));
                        e_ck4 = Math.Round(e_ck_nt4 * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_TIEN"));
                        if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                        {
                            e_ck_nt4 = e_ck4 = Math.Round(e_pt_ck4 * e_tien_mua_nt4 / 100, Options.Int("M_ROUND_TIEN"));
                        }
                        dr["dvt_ck4"] = "2";
                        dr["ck_nt4"] = e_ck_nt4;
                        dr["ck4"] = e_ck4;
                        ReCalAllOnRow(voucherlib.voucherlib.curVoucherID, Public.Get_Int(dr["ln"]));
                        UpdateTotal();
                    }
                    break;
                case "ck_nt4":
                    if (e_ck_nt4 != Public.Get_Decimal(grid.Tag))
                    {
                        // A hand-entered `ck_nt4` is converted like `ck_nt`. `pt_ck4` and
                        // `dvt_ck4` are not updated to match it.
                        dr["ck4"] = e_ck4 = Math.Round(e_ck_nt4 * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_TIEN"));
                        if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                        {
                            dr["ck4"] = e_ck4 = e_ck_nt4;
                        }
                        ReCalAllOnRow(voucherlib.voucherlib.curVoucherID, Public.Get_Int(dr["ln"]));
                        UpdateTotal();
                    }
                    break;
                case "dvt_ck5":
                    if (e_dvt_ck5 != Public.Get_String(grid.Tag))
                    {
                        // `dvt_ck5` selects the base for `pt_ck5`. `0` leaves the handler. `2`
                        // subtracts `ck_nt`. `3` subtracts both `ck_nt` and `ck_nt4`. Any other
                        // value uses the full amount. The reduced base lives only in the local
                        // variable and is never written to `tien_mua_nt`.
                        if (e_dvt_ck5 == "0") return;
                        else if (e_dvt_ck5 == "2")
                        {
                            e_tien_mua_nt -= e_ck_nt;
                        }
                        else if (e_dvt_ck5 == "3")
                        {
                            // Example: amount 1000, `ck_nt` 100 and `ck_nt4` 90 leave a base of
                            // 810, so `pt_ck5` 5 gives `ck_nt5` 40.5.
                            e_tien_mua_nt = e_tien_mua_nt - e_ck_nt - e_ck_nt4;
                        }
                        e_ck_nt5 = Math.Round(e_pt_ck5 * e_tien_mua_nt / 100, Options.Int("M_ROUND_TIEN_NT"));
                        e_ck5 = Math.Round(e_ck_nt5 * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_TIEN"));
                        if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                        {
                            e_ck_nt5 = e_ck5 = Math.Round(e_pt_ck5 * e_tien_mua_nt / 100, Options.Int("M_ROUND_TIEN"));
                        }
                        dr["ck_nt5"] = e_ck_nt5;
                        dr["ck5"] = e_ck5;
                        ReCalAllOnRow(voucherlib.voucherlib.curVoucherID, Public.Get_Int(dr["ln"]));
                        UpdateTotal();
                    }
                    break;
                case "pt_ck5":
                    if (e_pt_ck5 != Public.Get_Decimal(grid.Tag))
                    {
                        // Editing the rate always uses the base after both earlier discounts, and
                        // `dvt_ck5` is then set to `3` to record that base.
                        e_tien_mua_nt = e_tien_mua_nt - e_ck_nt - e_ck_nt4;
                        e_ck_nt5 = Math.Round(e_pt_ck5 * e_tien_mua_nt / 100, Options.Int("M_ROUND_TIEN_NT"));
                        e_ck5 = Math.Round(e_ck_nt5 * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_TIEN"));
                        if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                        {
                            e_ck_nt5 = e_ck5 = Math.Round(e_pt_ck5 * e_tien_mua_nt / 100, Options.Int("M_ROUND_TIEN"));
                        }
                        dr["dvt_ck5"] = "3";
                        dr["ck_nt5"] = e_ck_nt5;
                        dr["ck5"] = e_ck5;
                        ReCalAllOnRow(voucherlib.voucherlib.curVoucherID, Public.Get_Int(dr["ln"]));
                        UpdateTotal();
                    }
                    break;
                case "ck_nt5":
                    if (e_ck_nt5 != Public.Get_Decimal(grid.Tag))
                    {
                        // A hand-entered `ck_nt5` is converted by `Ty_Gia`, or copied unchanged
                        // for the `M_MA_NT0` currency. `pt_ck5` is left as it was.
                        dr["ck5"] = e_ck5 = Math.Round(e_ck_nt5 * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_TIEN"));
                        if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                        {
                            dr["ck5"] = e_ck5 = e_ck_nt5;
                        }
                        ReCalAllOnRow(voucherlib.voucherlib.curVoucherID, Public.Get_Int(dr["ln"]));
                        UpdateTotal();
                    }
                    break;
                case "thue_nt":
                    if (e_thue_nt != Public.Get_Decimal(grid.Tag))
                    {
                        // A hand-entered `thue_nt` is converted into `thue` and the totals are
                        // refreshed. `ReCalAllOnRow` is not called, so the row recalculation does
                        // not overwrite the typed value at this point.
                        dr["thue"] = e_thue = Math.Round(e_thue_nt * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_TIEN"));
                        if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                        {
                            dr["thue"] = e_thue = e_thue_nt;
                        }
                        UpdateTotal();
                    }
                    break;
                case "ma_thue":
                    if (e_ma_thue != Public.Get_String(grid.Tag))
                    {
                        // The chosen `dmthue` row supplies the code, the rate and `tk_thue`, which
                        // is taken from its `tk_thue_co` column. The row is recalculated even when
                        // the lookup returns nothing.
                        LookUpLib m_lookUpLib = new LookUpLib(e_ma_thue, true, true, "dmthue");
                        if (m_lookUpLib.drvReturn != null)
                        {
                            dr["ma_thue"] = e_ma_thue = Public.Get_String(m_lookUpLib.drvReturn["ma_thue"]);
                            dr["tk_thue"] = m_lookUpLib.drvReturn["tk_thue_co"];
                            dr["thue_suat"] = e_thue_suat = Public.Get_Decimal(m_lookUpLib.drvReturn["thue_suat"]);
                        }
                        ReCalAllOnRow(voucherlib.voucherlib.curVoucherID, Public.Get_Int(dr["ln"]));
                        UpdateTotal();
                    }
                    break;
                case "ma_thue_nk":
                    if (e_ma_thue_nk != Public.Get_String(grid.Tag))
                    {
                        LookUpLib m_lookUpLib = new LookUpLib(e_ma_thue_nk, true, true, "dmthuenk");
                        if (m_lookUpLib.drvReturn != null)
                        {
                            dr["ma_thue_nk"] = e_ma_thue_nk = Public.Get_String(m_lookUpLib.drvReturn["ma_thue_nk"]);
                            dr["tk_thue_nk"] = m_lookUpLib.drvReturn["tk_thue_nk"];
                            dr["thue_suat_nk"] = e_thue_suat_nk = Public.Get_Decimal(m_lookUpLib.drvReturn["thue_suat_nk"]);
                        }

                        // The values are computed as a percentage of `tien_nt0` and `tien0` rather
                        // than of `tien_mua`. Example: `tien_nt0` 500 at rate 10 gives `nk_nt` 50.
                        // With the `M_MA_NT0` currency, `nk` copies `nk_nt` rounded by
                        // `M_ROUND_TIEN`.
                        dr["nk_nt"] = e_nk_nt = Math.Round(e_tien_nt * e_thue_suat_nk / 100, Options.Int("M_ROUND_TIEN_NT"));
                        dr["nk"] = e_nk = Math.Round(e_tien * e_thue_suat_nk / 100, Options.Int("M_ROUND_TIEN"));

                        if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                        {
                            dr["nk_nt"] = e_nk_nt = Math.Round(e_tien_nt * e_thue_suat_nk / 100, Options.Int("M_ROUND_TIEN"));
                            dr["nk"] = e_nk = e_nk_nt;
                        }
                        ReCalAllOnRow(voucherlib.voucherlib.curVoucherID, Public.Get_Int(dr["ln"]));
                        UpdateTotal();
                    }
                    break;
                case "thue_suat_nk":
                    if (e_thue_suat_nk != Public.Get_Decimal(grid.Tag))
                    {
                        // This is the same calculation as after a `ma_thue_nk` lookup, but for a
                        // typed rate. In the `M_MA_NT0` branch, both columns come from `tien0`,
                        // not `tien_nt0`.
                        dr["nk"] = e_nk = Math.Round((e_thue_suat_nk / 100) * e_tien, Options.Int("M_ROUND_TIEN"));
                        dr["nk_nt"] = e_nk_nt = Math.Round((e_thue_suat_nk / 100) * e_tien_nt, Options.Int("M_ROUND_TIEN_NT"));
                        if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                        {
                            dr["nk_nt"] = e_nk_nt = Math.Round((e_thue_suat_nk / 100) * e_tien, Options.Int("M_ROUND_TIEN"));
                            dr["nk"] = e_nk = e_nk_nt;
                        }
                        ReCalAllOnRow(voucherlib.voucherlib.curVoucherID, Public.Get_Int(dr["ln"]));
                        UpdateTotal();
                    }
                    break;
                case "nk_nt":
                    if (e_nk_nt != Public.Get_Decimal(grid.Tag))
                    {
                        // A hand-entered `nk_nt` only updates `nk` and the totals. The rate is not
                        // back-computed, and `ReCalAllOnRow` is not called.
                        dr["nk"] = e_nk = Math.Round(e_nk_nt * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_TIEN"));
                        if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0"))) dr["nk"] = e_nk = e_nk_nt;
                        UpdateTotal();
                    }
                    break;
                // A hand-entered `nk` is kept as typed, and only the totals are refreshed.
                case "nk":
                    UpdateTotal();
                    break;
            }
        }

        /// <summary>
        /// Quotes a value for use inside a single-quoted SQL literal by doubling each apostrophe,
        /// so `O'Neil` becomes `O''Neil`. A null value becomes an empty string, so the filter then
        /// compares against `''`.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

    }
}
