/*
 * Handles the cell events of a voucher's detail, discount and charge grids, plus two side tools.
 * On the discount and charge grids, editing a foreign amount writes its base amount as that amount
 * times voucherlib.voucherlib.Ty_Gia, then reruns ReCalAllOnRows and UpdateTotal. Item codes are
 * locked on detail rows that carry a source-document link. EditAllocatedCharge opens a modal grid
 * over the detail view: it backs up six charge columns with SaveGridCp before binding, then either
 * commits the edits or puts the old values back with RestoreGridCp. SoPriceCompare opens a
 * non-modal price comparison list; its menu and toolbar handlers use the same item indices and can
 * launch an external price editor.
 */
using System;
using FA.Form.Control;
using System.Data;
using System.Windows.Forms;
using FA.Form;
using FA.Global;
using C1.Win.C1FlexGrid;
using FA.Business;
using voucherlib;
using solib;
using voucher;

namespace voucher
{
    public partial class voucher : FA.Form.Control.FAForm
    {
        #region Event (Grid CT, CK, CP)

        /// <summary>
        /// Blocks editing of ma_vt on a detail row that is linked to any of six source records, so
        /// the item code cannot drift from the document it came from.
        /// </summary>
        private void GridCt_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            FAGrid grdDetail = sender as FAGrid;
            DataRowView rowData = grdDetail.Rows[e.Row].DataSource as System.Data.DataRowView;
            // If rowData is null, reading a column throws a NullReferenceException, which the
            // empty catch swallows, so the edit is allowed.
            try
            {
                string _stt_rec_qc1 = rowData["stt_rec_qc1"].Get_String(),
                    _stt_rec_vc = rowData["stt_rec_vc"].Get_String(),
                    _stt_rec_pxc = rowData["stt_rec_pxc"].Get_String(),
                    _stt_rec_po1 = rowData["stt_rec_po1"].Get_String(),
                    _stt_rec_hda = rowData["stt_rec_hda"].Get_String(),
                    _stt_rec_dh = rowData["stt_rec_dh"].Get_String();
                switch (grdDetail.Cols[e.Col].Name.ToLower())
                {
                    case "ma_vt":
                        // A row counts as linked when any one of the six stt_rec_* fields is
                        // non-empty. For example, a row with only stt_rec_po1 filled still has
                        // ma_vt locked.
                        if (_stt_rec_qc1 != "" || _stt_rec_vc != "" || _stt_rec_pxc != "" || _stt_rec_po1 != "" || _stt_rec_hda != "" || _stt_rec_dh != "")
                        { e.Cancel = true; return; }
                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// Reacts to a committed cell edit on the discount grid. It fills discount-type details
        /// from a lookup, turns a percentage into amounts, or converts the foreign amount to base,
        /// and then reruns the voucher recalculation.
        /// </summary>
        private void GridCk_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            FAGrid grdDetail = sender as FAGrid;
            DataRowView rowData = grdDetail.Rows[e.Row].DataSource as DataRowView;
            string ma_loai_ck = rowData["ma_loai_ck"].Get_String();
            decimal pt_ck = rowData["pt_ck"].Get_Decimal(),
                tien_ck = rowData["tien_ck"].Get_Decimal(),
                tien_ck_nt = rowData["tien_ck_nt"].Get_Decimal();

            switch (grdDetail.Cols[e.Col].Name.ToLower())
            {
                case "ma_loai_ck":
                    // Nothing is done when the entered code equals the value held in the grid's
                    // Tag.
                    if (ma_loai_ck == grdDetail.Tag.Get_String()) return;
                    // The lookup runs against dmloaick with the typed code. Only when it returns a
                    // row are the type, its three sub-kinds and the debit and credit accounts
                    // copied onto the discount row.
                    LookUpLib lookup = new LookUpLib(ma_loai_ck, true, true, "dmloaick");
                    if (lookup.drvReturn != null)
                    {
                        rowData["ma_loai_ck"] = lookup.drvReturn["ma_loai"].Get_String();
                        rowData["ten_loai_ck"] = lookup.drvReturn["ten_loai"].Get_String();
                        rowData["loai_ck"] = lookup.drvReturn["loai_ck"].Get_String();
                        rowData["loai_ck2"] = lookup.drvReturn["loai_ck2"].Get_String();
                        rowData["loai_ck3"] = lookup.drvReturn["loai_ck3"].Get_String();
                        rowData["tk_no"] = lookup.drvReturn["tk_no"].Get_String();
                        rowData["tk_co"] = lookup.drvReturn["tk_co"].Get_String();
                    }
                    break;
                case "pt_ck":
                    if (pt_ck == grdDetail.Tag.Get_Decimal()) return;
                    // The percentage is applied to the header's t_tien_nt0. For example, 2,000,000
                    // at pt_ck 5 gives 2,000,000 × 5 / 100 = 100,000, rounded to M_ROUND_TIEN_NT
                    // decimals.
                    decimal _t_tien_nt0 = voucherlib.voucherlib.drvPh["t_tien_nt0"].Get_Decimal();
                    if (_t_tien_nt0 * pt_ck != 0)
                        tien_ck_nt = (_t_tien_nt0 * pt_ck / 100).Round(Options.Int("M_ROUND_TIEN_NT"));
                    else
                        tien_ck_nt = 0;
                    rowData["tien_ck_nt"] = tien_ck_nt;

                    // The base amount is written only when the foreign amount times the rate is
                    // non-zero; otherwise tien_ck keeps whatever it held.
                    if (tien_ck_nt * voucherlib.voucherlib.Ty_Gia != 0)
                        rowData["tien_ck"] = tien_ck = (tien_ck_nt * voucherlib.voucherlib.Ty_Gia).Round(Options.Int("M_ROUND_TIEN"));
                    // When the voucher currency is the base currency named by M_MA_NT0, the base
                    // amount is set equal to the foreign amount. This overrides the rate product
                    // written just above.
                    if (voucherlib.voucherlib.Ma_Nt == Options.Str("M_MA_NT0").Get_String())
                        rowData["tien_ck"] = tien_ck = tien_ck_nt;

                    ReCalAllOnRows();
                    UpdateTotal();
                    break;
                case "tien_ck_nt":
                    // Same conversion as the pt_ck case, starting from the foreign amount typed by
                    // the user instead of a percentage.
                    if (tien_ck_nt == grdDetail.Tag.Get_Decimal()) return;
                    if (tien_ck_nt * voucherlib.voucherlib.Ty_Gia != 0)
                        rowData["tien_ck"] = tien_ck = (tien_ck_nt * voucherlib.voucherlib.Ty_Gia).Round(Options.Int("M_ROUND_TIEN"));
                    if (voucherlib.voucherlib.Ma_Nt == Options.Str("M_MA_NT0").Get_String())
                        rowData["tien_ck"] = tien_ck = tien_ck_nt;

                    ReCalAllOnRows();
                    UpdateTotal();
                    break;
                // A directly typed base amount only refreshes totals, with no row recalculation.
                case "tien_ck":
                    UpdateTotal();
                    break;
            }
        }

        /// <summary>
        /// Removing a discount line changes the discounts to apply, so rows and totals are
        /// recalculated.
        /// </summary>
        private void GridCk_AfterDeleteRow(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            ReCalAllOnRows();
            UpdateTotal();
        }

        /// <summary>
        /// Keeps the charge row's base amount tien_cp in step with its foreign amount. Unlike the
        /// discount grid, this handler triggers no recalculation of rows or totals.
        /// </summary>
        private void GridCp_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            FAGrid grdDetail = sender as FAGrid;
            DataRowView rowData = grdDetail.Rows[e.Row].DataSource as DataRowView;
            decimal tien_cp = rowData["tien_cp"].Get_Decimal();
            decimal tien_cp_nt = rowData["tien_cp_nt"].Get_Decimal();
            switch (grdDetail.Cols[e.Col].Name.ToLower())
            {
                case "tien_cp_nt":
                    if (tien_cp_nt == grdDetail.Tag.Get_Decimal()) return;
                    // Example: tien_cp_nt 100 at a rate of 23,000 gives tien_cp 2,300,000, rounded
                    // to M_ROUND_TIEN decimals; a zero rate or zero amount leaves tien_cp
                    // unchanged.
                    if (tien_cp_nt * voucherlib.voucherlib.Ty_Gia != 0)
                        rowData["tien_cp"] = tien_cp = (tien_cp_nt * voucherlib.voucherlib.Ty_Gia).Round(Options.Int("M_ROUND_TIEN"));
                    if (voucherlib.voucherlib.Ma_Nt == Options.Str("M_MA_NT0").Get_String())
                        rowData["tien_cp"] = tien_cp = tien_cp_nt;
                    break;
                case "tien_cp":
                    break;
            }
        }

        /// <summary>
        /// Lets the user edit the per-line transport (cp_vc), insurance (cp_bh) and other (cp_khac)
        /// charges in a modal grid bound straight to the detail view. The edits are committed on OK
        /// and undone on Cancel.
        /// </summary>
        private void EditAllocatedCharge(object sender, EventArgs e)
        {
            // The dialog only opens in voucher modes 'A' and 'E'; in any other mode the click is
            // ignored.
            if (voucherlib.voucherlib.M_MODE != 'A' && voucherlib.voucherlib.M_MODE != 'E') return;
            System.Windows.Forms.Form frmCharge = new System.Windows.Forms.Form();
            FAGrid XG_Charge = new FAGrid();
            // Lines cannot be added or deleted here, because the grid shares the live detail view
            // and only the charge cells are meant to change.
            XG_Charge.AllowAddNew = XG_Charge.AllowDelete = false;
            XG_Charge.Left = XG_Charge.Top = 0;
            XG_Charge.Width = this.Width - 5;
            XG_Charge.Height = this.Height - 80;
            XG_Charge.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // Each cell edit converts foreign charges to base through gridCharge_AfterEdit while
            // the dialog is open.
            XG_Charge.AfterEdit += new RowColEventHandler(gridCharge_AfterEdit);
            XG_Charge.KeyActionEnter = KeyActionEnum.MoveAcross;
            XG_Charge.KeyActionTab = KeyActionEnum.MoveAcross;
            Button btCancel = new System.Windows.Forms.Button();
            Button btOk = new System.Windows.Forms.Button();

            frmCharge.Left = frmCharge.Top = 0;
            frmCharge.Width = this.Width;
            frmCharge.Height = this.Height;
            frmCharge.Text = FA.Global.Message.Str("203");
            frmCharge.StartPosition = FormStartPosition.CenterParent;

            // Buttons sit 75 pixels above the form's bottom edge, and the grid is 80 pixels
            // shorter than the form, which leaves a strip for the buttons.
            btOk.Top = this.Height - 75;
            btOk.Left = 0;
            btOk.Width = 75;
            btOk.Text = FA.Global.Message.Str("205");
            btOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            // Setting DialogResult on both buttons makes a click close the form and becomes the
            // value returned by ShowDialog below.
            btOk.DialogResult = DialogResult.OK;

            btCancel.Top = btOk.Top;
            btCancel.Left = btOk.Left + btOk.Width + 1;
            btCancel.Width = btOk.Width;
            btCancel.Text = FA.Global.Message.Str("206");
            btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btCancel.DialogResult = DialogResult.Cancel;

            frmCharge.Controls.Add(XG_Charge);
            frmCharge.Controls.Add(btOk);
            frmCharge.Controls.Add(btCancel);

            // Must run before the grid is bound: it adds a "2" copy of each charge column, which
            // the grid must show as columns and both the OK and Cancel paths later remove. Opening
            // the dialog twice without removing them would make Columns.Add throw on the duplicate
            // name.
            SaveGridCp();
            // Binding happens after SaveGridCp, so the grid sees the six backup columns and must
            // have them hidden further down.
            XG_Charge.SetDataBinding(voucherlib.voucherlib.ListDataViews[1], null);
            // Loads the column layout named "echarge"; the column settings that follow rely on it
            // defining each column they name.
            XG_Charge.SetGridDefine("echarge");
            #region

            // Item, quantity, weight, volume and line amount are shown for reference only.
            XG_Charge.Cols["weight"].AllowEditing =
            XG_Charge.Cols["volume"].AllowEditing =
            XG_Charge.Cols["tien0"].AllowEditing =
            XG_Charge.Cols["tien_nt0"].AllowEditing =
            XG_Charge.Cols["so_luong"].AllowEditing =
            XG_Charge.Cols["ten_vt"].AllowEditing =
            XG_Charge.Cols["ma_vt"].AllowEditing = false;
            // In base currency the foreign and base figures are equal, so the base charge columns
            // and tien0 are hidden to avoid showing every value twice.
            if (voucherlib.voucherlib.Ma_Nt == Options.Str("M_MA_NT0").Get_String())
            {
                XG_Charge.Cols["cp_vc"].Visible =
                XG_Charge.Cols["cp_khac"].Visible =
                XG_Charge.Cols["cp_bh"].Visible =
                XG_Charge.Cols["tien0"].Visible = false;
            }
            // The "2" backup columns added by SaveGridCp are never shown.
            XG_Charge.Cols["cp_vc_nt2"].Visible =
            XG_Charge.Cols["cp_khac_nt2"].Visible =
            XG_Charge.Cols["cp_bh_nt2"].Visible =
            XG_Charge.Cols["cp_vc2"].Visible =
            XG_Charge.Cols["cp_khac2"].Visible =
            XG_Charge.Cols["cp_bh2"].Visible = false;
            #endregion
            if (frmCharge.ShowDialog(this) == DialogResult.OK)
            {
                // On OK, each line's total charge is rebuilt from its three parts, in both
                // currencies. For example, cp_vc 100 + cp_bh 20 + cp_khac 30 gives cp 150.
                for (int i = 0; i < voucherlib.voucherlib.ListDataViews[1].Count; i++)
                {
                    decimal _cp_vc_nt = voucherlib.voucherlib.ListDataViews[1][i]["cp_vc_nt"].Get_Decimal();
                    decimal _cp_bh_nt = voucherlib.voucherlib.ListDataViews[1][i]["cp_bh_nt"].Get_Decimal();
                    decimal _cp_khac_nt = voucherlib.voucherlib.ListDataViews[1][i]["cp_khac_nt"].Get_Decimal();
                    decimal _cp_vc = voucherlib.voucherlib.ListDataViews[1][i]["cp_vc"].Get_Decimal();
                    decimal _cp_bh = voucherlib.voucherlib.ListDataViews[1][i]["cp_bh"].Get_Decimal();
                    decimal _cp_khac = voucherlib.voucherlib.ListDataViews[1][i]["cp_khac"].Get_Decimal();

                    voucherlib.voucherlib.ListDataViews[1][i]["cp"] = (_cp_vc + _cp_bh + _cp_khac);
                    voucherlib.voucherlib.ListDataViews[1][i]["cp_nt"] = (_cp_vc_nt + _cp_bh_nt + _cp_khac_nt);
                }
                // The new cp values feed the row recalculation before totals are refreshed, so
                // this order matters.
                ReCalAllOnRows();
                UpdateTotal();
                #region
                // kiểm tra cp có đúng với pp
                decimal _t_cp = voucherlib.voucherlib.ListDataTables[2].Compute("SUM(tien_cp)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'").Get_Decimal();
                // Compares the header total t_cp with the sum of tien_cp over the charge rows
                // (table 2) for the current voucher; a gap left after rounding to M_ROUND_TIEN
                // raises message 207.
                decimal _t_cp_dt = voucherlib.voucherlib.drvPh["t_cp"].Get_Decimal();
                if ((_t_cp_dt - _t_cp).Round(Options.Int("M_ROUND_TIEN")) != 0) Msg.Alert(FA.Global.Message.Str("207"));
                // The backups are dropped only after the commit, leaving the table ready for the
                // next SaveGridCp.
                RemoveColGridCp();
                #endregion
                // Records who last changed the voucher and when, in the header's user_id2, date2
                // and time2 fields.
                voucherlib.voucherlib.drvPh.BeginEdit();
                voucherlib.voucherlib.drvPh["user_id2"] = Session.CurrUserId;
                voucherlib.voucherlib.drvPh["date2"] = DateTime.Now;
                voucherlib.voucherlib.drvPh["time2"] = DateTime.Now;
                voucherlib.voucherlib.drvPh.EndEdit();
            }
            else
            {
                // Copies the backed-up values into the live columns and drops the backups.
                RestoreGridCp();
            }
            // Both outcomes reapply the "ct77" layout to the main detail grid and re-raise the
            // header position change, so the main form redraws after the shared view was rebound
            // and its columns changed.
            voucherlib.voucherlib.SetGridDefine(voucherlib.voucherlib.Ma_Ct, "ct77", voucherlib.voucherlib.ListGridDetails[0]);
            voucherlib.voucherlib.cmPh_PositionChanged(null, null);
            frmCharge.Dispose();
        }

        /// <summary>
        /// Deleting a charge line reruns AllocateCharge before the row and total recalculation, so
        /// the remaining charges are spread again first.
        /// </summary>
        private void GridCp_AfterDeleteRow(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            AllocateCharge();
            ReCalAllOnRows();
            UpdateTotal();
        }

        /// <summary>
        /// Handler for the charge dialog's grid. Each foreign charge column converts into its own
        /// base column, using the same rate and base-currency rules as the discount grid, and every
        /// charge edit refreshes totals.
        /// </summary>
        void gridCharge_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            FAGrid grdDetail = sender as FAGrid;
            DataRowView rowData = grdDetail.Rows[e.Row].DataSource as DataRowView;
            decimal cp_vc_nt = rowData["cp_vc_nt"].Get_Decimal(),
                cp_vc = rowData["cp_vc"].Get_Decimal(),
                cp_bh_nt = rowData["cp_bh_nt"].Get_Decimal(),
                cp_bh = rowData["cp_bh"].Get_Decimal(),
                cp_khac_nt = rowData["cp_khac_nt"].Get_Decimal(),
                cp_khac = rowData["cp_khac"].Get_Decimal();

            switch (grdDetail.Cols[e.Col].Name.ToLower())
            {
                case "cp_vc_nt":
                    if (cp_vc_nt * voucherlib.voucherlib.Ty_Gia != 0)
                        rowData["cp_vc"] = cp_vc = (cp_vc_nt * voucherlib.voucherlib.Ty_Gia).Round(Options.Int("M_ROUND_TIEN"));
                    if (voucherlib.voucherlib.Ma_Nt == Options.Str("M_MA_NT0").Get_String())
                        rowData["cp_vc"] = cp_vc = cp_vc_nt;

                    UpdateTotal();
                    break;
                case "cp_bh_nt":
                    if (cp_bh_nt * voucherlib.voucherlib.Ty_Gia != 0)
                        rowData["cp_bh"] = cp_bh = (cp_bh_nt * voucherlib.voucherlib.Ty_Gia).Round(Options.Int("M_ROUND_TIEN"));
                    if (voucherlib.voucherlib.Ma_Nt == Options.Str("M_MA_NT0").Get_String())
                        rowData["cp_bh"] = cp_bh = cp_bh_nt;

                    UpdateTotal();
                    break;
                case "cp_khac_nt":
                    if (cp_khac_nt * voucherlib.voucherlib.Ty_Gia != 0)
                        rowData["cp_khac"] = cp_khac = (cp_khac_nt * voucherlib.voucherlib.Ty_Gia).Round(Options.Int("M_ROUND_TIEN"));
                    if (voucherlib.voucherlib.Ma_Nt == Options.Str("M_MA_NT0").Get_String())
                        rowData["cp_khac"] = cp_khac = cp_khac_nt;

                    UpdateTotal();
                    break;

                // Base charge edits skip conversion and only refresh totals.
                case "cp_bh":
                case "cp_vc":
                case "cp_khac":
                    UpdateTotal();
                    break;
            }
        }
        /// <summary>
        /// Drops the six backup columns. DataColumnCollection.Remove throws when a column is
        /// absent, so this must only follow a SaveGridCp.
        /// </summary>
        private void RemoveColGridCp()
        {
            string[] lst_column_cp = { "cp_vc_nt", "cp_vc", "cp_bh_nt", "cp_bh", "cp_khac_nt", "cp_khac" };
            for (int i = 0; i < lst_column_cp.Length; i++)
                voucherlib.voucherlib.ListDataViews[1].Table.Columns.Remove(lst_column_cp[i] + "2");
        }
        /// <summary>
        /// Undoes the dialog's edits by copying each backup column into its live column, row by
        /// row, and then removing that backup. Like SaveGridCp, it walks the rows of the view
        /// rather than the whole table.
        /// </summary>
        private void RestoreGridCp()
        {
            string[] lst_column_cp = { "cp_vc_nt", "cp_vc", "cp_bh_nt", "cp_bh", "cp_khac_nt", "cp_khac" };
            // khôi phục lại data trước khi edit
            for (int i = 0; i < lst_column_cp.Length; i++)
            {
                for (int j = 0; j < voucherlib.voucherlib.ListDataViews[1].Count; j++)
                {
                    voucherlib.voucherlib.ListDataViews[1][j][lst_column_cp[i]] = voucherlib.voucherlib.ListDataViews[1][j][lst_column_cp[i] + "2"];
                }
                voucherlib.voucherlib.ListDataViews[1].Table.Columns.Remove(lst_column_cp[i] + "2");
            }
        }
        /// <summary>
        /// Adds a "&lt;name&gt;2" column of the same data type for each of the six charge columns
        /// and copies the current values into it. For example, cp_vc goes to cp_vc2. Calling it
        /// while the backups still exist throws on the duplicate name.
        /// </summary>
        private void SaveGridCp()
        {
            string[] lst_column_cp = { "cp_vc_nt", "cp_vc", "cp_bh_nt", "cp_bh", "cp_khac_nt", "cp_khac" };
            // backup data
            for (int i = 0; i < lst_column_cp.Length; i++)
            {
                voucherlib.voucherlib.ListDataViews[1].Table.Columns.Add(lst_column_cp[i] + "2", voucherlib.voucherlib.ListDataViews[1].Table.Columns[lst_column_cp[i]].DataType);
                for (int j = 0; j < voucherlib.voucherlib.ListDataViews[1].Count; j++)
                    voucherlib.voucherlib.ListDataViews[1][j][lst_column_cp[i] + "2"] = voucherlib.voucherlib.ListDataViews[1][j][lst_column_cp[i]];
            }

        }
        #endregion
        // ===================================Print Price Compare ===============
        public void SoPriceCompare()
        {
            // Runs only on a saved voucher (mode 'U') that has at least one detail line.
            if (voucherlib.voucherlib.M_MODE != 'U' || voucherlib.voucherlib.ListDataViews[1].Count == 0) return;
            get_data_from = 5;
            // SysID is switched to "PRTran2" while the filter dialog and list are built, and set
            // back to "PRTran" after the list is shown.
            Public.SysID = "PRTran2";
            frmDataFilter2 frm = new frmDataFilter2();
            frm.Text = Public.M_LAN == "V" ? "Lọc dữ liệu" : "Filter";
            // Preloads the filter's unit with the voucher header's ma_dvcs; the user may change it
            // in the dialog.
            ma_dvcs_loc = voucherlib.voucherlib.drvPh["ma_dvcs"].Get_String();
            frm.StartPosition = FormStartPosition.CenterParent;
            if (frm.ShowDialog() != DialogResult.OK) return;

            Dmgiabanct boDetail = new Dmgiabanct();
            boDetail.DvSource = voucherlib.voucherlib.ListDataViews[1];
            // Reads prices for the unit chosen in the filter (ma_dvcs_loc), not the header's
            // ma_dvcs.
            boDetail.Ma_dvcs = ma_dvcs_loc;
            // ImportDataSet receives the price data read for the detail lines of ListDataViews[1].
            ImportDataSet = boDetail.ReadData();

            formMain = new frmList();
            formMain.Width = voucherlib.voucherlib.frmVoucher.Width;
            formMain.Height = voucherlib.voucherlib.frmVoucher.Height;
            // The handlers, business object and form are set on frmList's shared members, so one
            // list's settings apply to any frmList that reads them.
            frmList.menuEventHandler = new EventHandler(PriceCompare_mnuItems_Click);
            frmList.toolbarButtonClickEventHandler = new ToolBarButtonClickEventHandler(PriceCompare_tbFile_ButtonClick);
            // The two separators "-" take menu indices 2 and 4, which is why the click handlers
            // use 0 for edit, 1 for refresh, 3 for print and 5 for exit.
            formMain.MenuItemsTexts = Public.M_LAN == "V" ? "&Sửa giá,&Làm tươi,-,&In,-,&Thoát ra" : "&Edit price,&Refres,-,Print,-,&Exit";
            formMain.MenuItemsShortCuts = "112,116,0,118,0,131187";
            formMain.MenuItemsPics = "edit.bmp,refresh.bmp,print.bmp,print.bmp,print.bmp,close.bmp";
            formMain.SetSecurity = false;

            frmList.boObject = boDetail;
            frmList.FormList = formMain;

            frmList.FormList.Load += new EventHandler(FormImport_LoadPR);
            // Show is non-modal, so this method returns while the list stays open and is driven by
            // the handlers below.
            formMain.Show();
            Public.SysID = "PRTran";
        }
        /// <summary>
        /// Runs when the list form loads. It sizes the form and grid to the voucher window and
        /// places the grid 25 pixels down, below the top bar.
        /// </summary>
        public void FormImport_LoadPR(object sender, EventArgs e)
        {
            frmList.FormList.Size = new System.Drawing.Size(voucherlib.voucherlib.frmVoucher.Width, voucherlib.voucherlib.frmVoucher.Height);
            frmList.FormList.grdLookUp.Dock = DockStyle.None;
            frmList.FormList.grdLookUp.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            frmList.FormList.grdLookUp.Location = new System.Drawing.Point(0, 25);
            frmList.FormList.grdLookUp.Size = new System.Drawing.Size(frmList.FormList.Size.Width - 8, frmList.FormList.Size.Height - 100);
            frmList.FormList.grdLookUp.AllowEditing = true;
            // Only the first two grid columns (indices 0 and 1) stay editable; every column from
            // index 2 on is locked.
            for (int j = 2; j < frmList.FormList.grdLookUp.Cols.Count; j++)
            {
                frmList.FormList.grdLookUp.Cols[j].AllowEditing = false;
            }
            // Sorts by voucher and line so comparison rows follow the voucher's line order.
            frmList.dv.Sort = "stt_rec,ln";
        }
        private void PriceCompare_mnuItems_Click(object sender, EventArgs e)
        {
            MenuItem item = sender as MenuItem;
            // Indices follow MenuItemsTexts, separators included, so 3 is print and 5 is exit.
            switch (item.Index)
            {
                case 0:
                    // Picks one active price list with loai_bang_gia 1 and loai_bang_gia2 2 that
                    // belongs to the voucher header's ma_dvcs. Single quotes in the unit code are
                    // doubled so it stays inside its SQL literal.
                    string sql = " select ma_bang_gia from dmbanggia ";
                    sql += " where loai_bang_gia= 1 and loai_bang_gia2 = 2 and active = 1 ";
                    sql += " and ma_bang_gia in (select ma_bang_gia from dmbanggia where ma_dvcs = '" + voucherlib.voucherlib.drvPh["ma_dvcs"].Get_String().Replace("'", "''") + "')";
                    sql += " limit 1 ";
                    string ma_bang_gia = Public.Get_String(Sql.SQLExecuteScalar(Public.cn, sql));
                    // Opens the external editor for the item on the list's current row.
                    EditPrice(Public.Get_String(frmList.drv["ma_vt"]), ma_bang_gia);
                    break;
                case 1:
                    frmList.Refresh();
                    // Refresh does not keep the ordering, so the sort is set again.
                    frmList.dv.Sort = "stt_rec,ln";
                    break;
                case 3:// in
                    // The list prints with its own report templates, those of PRTran2.
                    Public.SysID = "PRTran2";
                    PrintPR();
                    Public.SysID = "PRTran";
                    break;
                case 5:
                    frmList.FormList.Close();
                    break;
            }
        }

        /// <summary>
        /// Toolbar counterpart of the menu handler: ImageIndex 0, 1, 3 and 5 perform the same
        /// actions as menu indices 0, 1, 3 and 5.
        /// </summary>
        private void PriceCompare_tbFile_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            ToolBarButton item = e.Button;
            switch (item.ImageIndex)
            {
                case 0: // sửa
                    string sql = " select ma_bang_gia from dmbanggia ";
                    sql += " where loai_bang_gia= 1 and loai_bang_gia2 = 2 and active = 1 ";
                    sql += " and ma_bang_gia in (select ma_bang_gia from dmbanggia where ma_dvcs = '" + voucherlib.voucherlib.drvPh["ma_dvcs"].Get_String().Replace("'", "''") + "')";
                    sql += " limit 1 ";
                    string ma_bang_gia = Public.Get_String(Sql.SQLExecuteScalar(Public.cn, sql));
                    EditPrice(Public.Get_String(frmList.drv["ma_vt"]), ma_bang_gia);
                    break;
                case 1:
                    frmList.Refresh();
                    frmList.dv.Sort = "stt_rec,ln";
                    break;
                case 3:
                    Public.SysID = "PRTran2";
                    PrintPR();
                    Public.SysID = "PRTran";
                    break;
                case 5:
                    frmList.FormList.Close();
                    break;
            }
        }

        /// <summary>
        /// Starts dmgiabanedit.exe from Public.AppPath with the item code and price list code, then
        /// blocks the calling thread until that program exits. Nothing happens when the executable
        /// is not found.
        /// </summary>
        public static void EditPrice(string pma_vt, string pma_bang_gia)
        {
            bool log = false;
            string fileName = "dmgiabanedit";
            string exe = fileName.Trim() + ".exe";
            // Each value is wrapped in double quotes after any double quotes inside it are
            // stripped, and a null becomes empty. For example, VT01 and BG1 become "VT01" "BG1".
            string _par = string.Format("\"{0}\" \"{1}\"", (pma_vt ?? "").Replace("\"", ""), (pma_bang_gia ?? "").Replace("\"", ""));
            if (Public.FileExists(Public.AppPath + exe))
            {
                if (!log)
                {
                    System.Diagnostics.Process proc = new System.Diagnostics.Process();
                    proc.StartInfo.FileName = Public.AppPath + exe;
                    proc.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                    proc.StartInfo.Arguments = _par;
                    proc.Start();
                    // WaitForExit keeps the list inactive until the editor closes.
                    proc.WaitForExit();
                    proc.Dispose();
                }
            }
        }
    }
}
