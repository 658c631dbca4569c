/*
 * Code for one voucher form covering several jobs. It looks up a payment method and writes it into
 * the header. It checks whether later quality-check or return vouchers point back at this voucher.
 * It starts external inquiry and transfer programs with arguments taken from the header or detail
 * rows. It edits serial numbers and lots through the MgSerial and MgBatch dialogs and copies the
 * results into the Ctserial and Ctlo tables. It also recomputes one detail row's discount, pre-tax
 * amount, duty, tax and unit cost. All of these share the static state in voucherlib.voucherlib:
 * the header row drvPh, the detail view ListDataViews[1], the dataset dsVoucher, the current
 * voucher id curVoucherID and the edit mode M_MODE.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using FA.Form;
using FA.Form.Control;
using FA.Global;
using voucherlib;
using System.Data.OleDb;
using Npgsql;

namespace voucher
{
    public partial class voucher : FAForm
    {
        #region Control Events
        private void txtMa_httt_Validated(object sender, EventArgs e)
        {
            // Changes fired while the form is still filling its controls are ignored, so loading a
            // voucher never triggers a lookup.
            if (!voucherlib.voucherlib.FinishedLoad) return;

            string m_ma_httt = Public.Get_String(txtMa_httt.Value);
            string m_oldma_httt = Public.Get_String(txtMa_httt.OldValue);

            // The method stops only when both the new and old values are empty. A cleared field
            // whose old value was not empty still goes to the lookup.
            if (string.Compare(m_ma_httt, m_oldma_httt) == 0 && m_ma_httt == string.Empty) return;

            // The lookup searches the "dmhttt" list for the typed code. If nothing is picked,
            // drvReturn stays null and the header and text boxes keep what they had.
            LookUpLib lk = new LookUpLib(m_ma_httt, false, true, "dmhttt");
            if (lk.drvReturn == null) return;

            m_ma_httt = Public.Get_String(lk.drvReturn["ma_httt"]);
            // Each chained assignment writes the picked value into the text box on the shared
            // voucher form and the same value into the header row, so the two cannot drift apart.
            voucherlib.voucherlib.drvPh["ma_httt"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_httt.Value = m_ma_httt;
            voucherlib.voucherlib.drvPh["ten_httt"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtTen_httt.Value = Public.Get_String(lk.drvReturn["ten_httt"]);
        }
        #endregion

        #region Public functions
        /// <summary>
        /// True when at least one quality-check line points back to this voucher through stt_rec_pr1
        /// and its quality-check header status is not '0'.
        /// </summary>
        private bool KiemTraQC1()
        {
            string sSQL = "SELECT 1" + Environment.NewLine;
            sSQL += "FROM ctqc a" + Environment.NewLine;
            sSQL += "left join phqc b on a.stt_rec = b.stt_rec" + Environment.NewLine;
            // Single quotes in the voucher id are doubled to keep the literal intact. Because the
            // status test sits in WHERE, a line with no matching header has a null b.status, which
            // fails "<> '0'", so the left join behaves like an inner join here.
            sSQL += "WHERE a.stt_rec_pr1 = '" + Public.Get_String(voucherlib.voucherlib.curVoucherID).Replace("'", "''") + "' and b.status <> '0' " + Environment.NewLine;
            // LIMIT 1 stops the database at the first match, because only whether a row exists
            // matters. With no match the scalar has no row to return.
            sSQL += "LIMIT 1";

            return Public.Get_Bool(Sql.SQLExecuteScalar(Public.cn, sSQL));
        }

        /// <summary>
        /// Same check as KiemTraQC1, against the ct67/ph67 supplier-return tables.
        /// </summary>
        private bool KiemTraRQ2()
        {
            string sSQL = "SELECT 1" + Environment.NewLine;
            sSQL += "FROM ct67 a" + Environment.NewLine;
            sSQL += "left join ph67 b on a.stt_rec = b.stt_rec" + Environment.NewLine;
            // Same id quoting and status filtering as in KiemTraQC1. Only the table names differ.
            sSQL += "WHERE a.stt_rec_pr1 = '" + Public.Get_String(voucherlib.voucherlib.curVoucherID).Replace("'", "''") + "' and b.status <> '0' " + Environment.NewLine;
            sSQL += "LIMIT 1";

            return Public.Get_Bool(Sql.SQLExecuteScalar(Public.cn, sSQL));
        }

        public void ItemAvailabilityByPeriod()
        {
            #region run insd
            // The item comes from the row under the cursor in the first detail grid, not from
            // every detail row.
            int m_dong_hh = voucherlib.voucherlib.ListGridDetails[0].Row;
            DataRowView drH = voucherlib.voucherlib.ListGridDetails[0].Rows[m_dong_hh].DataSource as DataRowView;
            if (drH == null) return;
            if (voucherlib.voucherlib.drvPh == null) return;

            string ma_vt = Public.Get_String(drH["ma_vt"]);
            // With no item code there is nothing to ask about, so the program is not started.
            if (ma_vt == "") return;
            string ma_kho = Public.Get_String(drH["ma_kho"]);
            // Arguments are joined with spaces. An empty warehouse would leave an empty slot and
            // shift the date into its position, so "#" takes its place. For example, item VT01
            // with no warehouse and the empty-date value gives "VT01 # #".
            if (ma_kho == "") ma_kho = "#";
            string ngay_ct = Public.Convert_to_en_US(voucherlib.voucherlib.drvPh["ngay_ct"]);
            // The header date in this form signals that no date was set, and it is sent as "#" as
            // well.
            if (ngay_ct == "1900-01-01") ngay_ct = "#";

            object[] p =
            {
                ma_vt,
                ma_kho,
                ngay_ct,
            };
            string app = "insd5.exe";

            // The inquiry program is started only if it exists in the application folder. It runs
            // on its own, and this method does not wait for it.
            if (Public.FileExists(Public.AppPath + app))
            {
                Process process = new Process();
                process.StartInfo.FileName = Public.AppPath + app;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                // The object array fills the three placeholders in order: item, warehouse, date.
                process.StartInfo.Arguments = string.Format("{0} {1} {2}", p);
                process.Start();
            }
            #endregion
        }

        public void ItemAvailabilityByWarehouse()
        {
            #region run insd
            int m_dong_hh = voucherlib.voucherlib.ListGridDetails[0].Row;
            DataRowView drH = voucherlib.voucherlib.ListGridDetails[0].Rows[m_dong_hh].DataSource as DataRowView;
            if (drH == null) return;
            if (voucherlib.voucherlib.drvPh == null) return;

            string ma_vt = Public.Get_String(drH["ma_vt"]);
            // Unlike ItemAvailabilityByPeriod, no warehouse is sent, so the program gets only the
            // item and the date.
            if (ma_vt == "") return;

            string ngay_ct = Public.Convert_to_en_US(voucherlib.voucherlib.drvPh["ngay_ct"]);
            // An unset header date becomes "#" so the date slot is never empty.
            if (ngay_ct == "1900-01-01") ngay_ct = "#";
            object[] p =
            {
                ma_vt,
                ngay_ct,
            };
            string app = "insd6.exe";
            if (Public.FileExists(Public.AppPath + app))
            {
                Process process = new Process();
                process.StartInfo.FileName = Public.AppPath + app;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                process.StartInfo.Arguments = string.Format("{0} {1}", p);
                process.Start();
            }
            #endregion
        }

        public void ItemPhysicalAvailabilityByWarehouse()
        {
            #region run [insd7] insd7
            string ma_vt = "";
            string dvt = "";
            string he_so = "";
            string ngay_ct = "";

            // Each detail row appends one entry to every list, and the header date is repeated per
            // row. The four lists therefore always have the same number of entries, and the i-th
            // entries belong together.
            foreach (DataRowView dr in voucherlib.voucherlib.ListDataViews[1])
            {
                ma_vt += Public.Get_String(dr["ma_vt"]) + ",";
                dvt += Public.Get_String(dr["dvt"]) + ",";
                he_so += Public.Get_String(dr["he_so"]) + ",";
                ngay_ct += Public.Convert_to_en_US(voucherlib.voucherlib.drvPh["ngay_ct"]) + ",";
            }
            // ma_vt stays empty only when there are no detail rows. Rows with blank item codes
            // still add a comma. Two rows with blank codes give ",,", which passes this test.
            if (ma_vt == "") return;
            // Each list ends with one extra comma, removed here. For example, rows A/PCS/1 and
            // B/BOX/12 give "A,B", "PCS,BOX" and "1,12".
            ma_vt = ma_vt.Substring(0, ma_vt.Length - 1);
            dvt = dvt.Substring(0, dvt.Length - 1);
            he_so = he_so.Substring(0, he_so.Length - 1);
            ngay_ct = ngay_ct.Substring(0, ngay_ct.Length - 1);

            object[] p =
            {
                ma_vt,
                dvt,
                he_so,
                ngay_ct
            };
            string app = "insd7.exe";
            if (Public.FileExists(Public.AppPath + app))
            {
                Process process = new Process();
                process.StartInfo.FileName = Public.AppPath + app;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                // The program receives four space-separated lists. Each list is comma-joined with
                // no spaces, provided the values themselves contain none.
                process.StartInfo.Arguments = string.Format("{0} {1} {2} {3}", p);
                process.Start();
            }
            #endregion
        }

        public void VoucherTransfer()
        {
            // Transfer works only on a voucher that is saved and open in mode 'U'. A new or
            // unsaved voucher has no id to pass.
            if (voucherlib.voucherlib.M_MODE != 'U' || voucherlib.voucherlib.curVoucherID == null || voucherlib.voucherlib.curVoucherID == "") return;

            bool isValidSource = false;
            string this_ws_id = Options.Str("M_WS_ID");

            DataSet ds = new DataSet();
            // The allowed source workstations for the header's unit are read from the system
            // connection, not the company connection.
            string sSQL = string.Format(" SELECT db_ws_id FROM vouchertranssource WHERE ma_dvcs = '{0}'", Public.Get_String(voucherlib.voucherlib.drvPh["ma_dvcs"]).Replace("'", "''"));
            Sql.SQLRetrieve(Public.syscn, sSQL, "vsourceid", ref ds);

            DataView dv = new DataView(ds.Tables["vsourceid"]);
            // The loop does not stop at the first match. Any matching row, checked against option
            // M_WS_ID, marks this database as an allowed source.
            for (int i = 0; i < dv.Count; i++)
            {
                string db_ws_id = Public.Get_String(dv[i]["db_ws_id"]);
                if (db_ws_id == this_ws_id) isValidSource = true;
            }
            if (!isValidSource)
            {
                Msg.Alert("Not allow tranfer from this database!");
                return;
            }

            object[] p =
            {
                voucherlib.voucherlib.curVoucherID,
                Public.Convert_to_en_US(voucherlib.voucherlib.drvPh["date2"]),
                Public.Get_String(voucherlib.voucherlib.drvPh["time2"])
            };
            // The voucher id, date2 and time2 from the header are passed in that order.
            string app = "smvouchertrans.exe";
            if (Public.FileExists(Public.AppPath + app))
            {
                Process process = new Process();
                process.StartInfo.FileName = Public.AppPath + app;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                process.StartInfo.Arguments = string.Format("{0} {1} {2}", p[0], p[1], p[2]);
                process.Start();
                // This call blocks the form until the transfer program exits, so nothing else runs
                // on this thread during the transfer.
                process.WaitForExit();
            }
        }

        private void ShowDetailSerial(object sender, EventArgs e)
        {
            // Opens the serial editor in view mode, and the outcome is ignored.
            AddSeriNumber(true);
        }

        /// <summary>
        /// Returns false when the dialog is cancelled, or when the item table still has opened
        /// lines after OK. Otherwise it returns true, including when MgSerial returns no dataset.
        /// </summary>
        private bool AddSeriNumber(bool v_mode)
        {
            DataView dvDetail = voucherlib.voucherlib.ListDataViews[1];
            DataTable dtSeri = voucherlib.voucherlib.dsVoucher.Tables["Ctserial"];
            DataView dvCt = new DataView(dtSeri);
            // The view holds only this voucher's existing serial rows. MgSerial uses them to
            // prefill the editor.
            dvCt.RowFilter = "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'";

            DataSet ds = MgSerial.MgSerial.GetItemSeris(voucherlib.voucherlib.Ma_Ct, dvDetail, dvCt, v_mode);
            // A null dataset means there is nothing to edit, so it counts as success.
            if (ds == null) return true;

            DataTable dtChild = ds.Tables["item"];
            DataTable dtGrandChild = ds.Tables["seri"];
            DataView dv = new DataView(dtChild);
            DataView dvGrandCt = new DataView(dtGrandChild);

            // The dialog's inputs are set as static members of frmDetail before the instance is
            // created, so they are in place when the form is built and shown.
            MgSerial.frmDetail.dv = dv;
            MgSerial.frmDetail.dvCt = dvGrandCt;
            MgSerial.frmDetail.ma_gd = Public.Get_Int(voucherlib.voucherlib.drvPh["ma_gd"]);
            MgSerial.frmDetail.gridid = "ItemSeri";
            MgSerial.frmDetail.grididCt = "ItemSeriCt";
            MgSerial.frmDetail.M_MODE = voucherlib.voucherlib.M_MODE;
            MgSerial.frmDetail frm1 = new MgSerial.frmDetail();
            frm1.StartPosition = FormStartPosition.CenterParent;
            // The dialog is sized to match the voucher form.
            frm1.Width = voucherlib.voucherlib.frmVoucher.Width;
            frm1.Height = voucherlib.voucherlib.frmVoucher.Height;
            frm1.ShowDialog();

            if (frm1.DialogResult == DialogResult.OK)
            {
                // On OK, all of this voucher's serial rows are removed first. The dialog's rows
                // then replace them completely, not merged.
                dvCt.RowFilter = "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'";
                try
                {
                    // An exception while deleting ends the deletion loop silently, and copying
                    // still goes ahead.
                    foreach (DataRowView dr2 in dvCt)
                    {
                        string stt_rec;
                        stt_rec = Public.Get_String(dr2["stt_rec"]);
                        if (stt_rec == voucherlib.voucherlib.curVoucherID)
                        {
                            dr2.Delete();
                        }
                    }
                }
                catch
                {
                }

                // Line numbers start at Int16.MinValue (-32768) and step by 4. Three kept serials
                // get -32768, -32764 and -32760, values that stay apart from positive line
                // numbers.
                int ln_seriesno = Int16.MinValue;

                dvGrandCt.RowFilter = "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'";
                DataRow[] drc = dvGrandCt.Table.Select("stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'");
                foreach (DataRow dr1 in drc)
                {
                    // Each serial becomes one row with quantity 1 and nxt 1. The document fields
                    // come from the header, and the item, unit and warehouse come from the dialog
                    // row.
                    DataRow drNew = voucherlib.voucherlib.dsVoucher.Tables["Ctserial"].NewRow();
                    drNew["stt_rec"] = voucherlib.voucherlib.curVoucherID;
                    drNew["ln_item"] = dr1["ln_item"];
                    drNew["ln"] = ln_seriesno;
                    drNew["nxt"] = 1;
                    drNew["ma_gd"] = voucherlib.voucherlib.drvPh["ma_gd"];
                    drNew["ma_dvcs"] = voucherlib.voucherlib.drvPh["ma_dvcs"];
                    drNew["ma_kh"] = voucherlib.voucherlib.drvPh["ma_kh"];
                    drNew["ma_ct"] = voucherlib.voucherlib.drvPh["ma_ct"];
                    drNew["so_ct"] = voucherlib.voucherlib.drvPh["so_ct"];
                    drNew["ngay_ct"] = voucherlib.voucherlib.drvPh["ngay_ct"];
                    drNew["so_luong"] = 1;
                    drNew["ma_vt"] = Public.Get_String(dr1["ma_vt"]);
                    drNew["dvt"] = Public.Get_String(dr1["dvt"]);
                    drNew["ma_kho"] = Public.Get_String(dr1["ma_kho"]);
                    string m_serial = Public.Get_String(dr1["so_seri_vt"]);
                    drNew["so_seri_vt"] = m_serial;

                    // Rows with an empty serial are built but not added, and they do not use up a
                    // line number.
                    if (string.Compare(m_serial, string.Empty) != 0)
                    {
                        voucherlib.voucherlib.dsVoucher.Tables["Ctserial"].Rows.Add(drNew);
                        ln_seriesno = ln_seriesno + 4;
                    }
                }
            }
            else
            {
                return false;
            }

            // t_opened is summed over every item row ("1=1" matches all). Any nonzero total means
            // the entry is treated as unfinished, and false is returned.
            if (Public.Get_Int(dtChild.Compute("SUM(t_opened)", "1=1")) != 0)
            {
                return false;
            }

            return true;
        }

        private bool CheckAddSeriNumber()
        {
            return true;
        }

        public void DeleteItemSeri(int pln_item)
        {
            // The view is unfiltered, so the loop itself limits deletion to this voucher and the
            // given detail line.
            DataView dv = new DataView(voucherlib.voucherlib.dsVoucher.Tables["Ctserial"]);
            foreach (DataRowView drv in dv)
            {
                int ln_item = Public.Get_Int(drv["ln_item"]);
                string stt_rec = Public.Get_String(drv["stt_rec"]);

                if (ln_item == pln_item && stt_rec == voucherlib.voucherlib.curVoucherID)
                {
                    drv.Delete();
                }
            }
        }

        private void ShowDetailBatch(object sender, EventArgs e)
        {
            // Opens the lot editor in view mode, and the result is discarded.
            AddBatchNo(true);
        }

        /// <summary>
        /// Works like AddSeriNumber, but for the Ctlo lot table. It also cleans up blank lot rows
        /// on both OK and cancel.
        /// </summary>
        private bool AddBatchNo(bool viewmode)
        {
            DataView dvDetail = voucherlib.voucherlib.ListDataViews[1];

            DataTable dtBatch = voucherlib.voucherlib.dsVoucher.Tables["Ctlo"];
            DataView dvCt = new DataView(dtBatch);
            dvCt.RowFilter = "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'";

            DataSet ds = MgBatch.MgBatch.GetItemBatch(voucherlib.voucherlib.Ma_Ct, dvDetail, dvCt, viewmode);
            if (ds == null) return true;

            DataTable dtChild = ds.Tables["item"];
            DataTable dtGrandChild = ds.Tables["batch"];
            DataView dv = new DataView(dtChild);
            DataView dvGrandCt = new DataView(dtGrandChild);

            MgBatch.frmDetail.dv = dv;
            MgBatch.frmDetail.dvCt = dvGrandCt;
            // Unlike the serial editor, no transaction code is passed to the lot dialog.
            MgBatch.frmDetail.gridid = "ItemLo";
            MgBatch.frmDetail.grididCt = "ItemLoCt";
            MgBatch.frmDetail.M_MODE = voucherlib.voucherlib.M_MODE;
            MgBatch.frmDetail frm1 = new MgBatch.frmDetail();
            frm1.StartPosition = FormStartPosition.CenterParent;
            frm1.Width = voucherlib.voucherlib.frmVoucher.Width;
            frm1.Height = voucherlib.voucherlib.frmVoucher.Height;
            frm1.ShowDialog();

            // In mode 'U' the dialog is only shown. Ctlo is left untouched and true is returned
            // whatever the user pressed.
            if (voucherlib.voucherlib.M_MODE == 'U') return true;

            if (frm1.DialogResult == DialogResult.OK)
            {
                // On OK, this voucher's lot rows are cleared, then rebuilt from the dialog's batch
                // table.
                dvCt.RowFilter = "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'";
                try
                {
                    // Any exception during deletion is swallowed, and rebuilding continues.
                    foreach (DataRowView dr2 in dvCt)
                    {
                        string stt_rec;
                        stt_rec = Public.Get_String(dr2["stt_rec"]);
                        if (stt_rec == voucherlib.voucherlib.curVoucherID)
                        {
                            dr2.Delete();


                        }
                    }
                }
                catch
                {
                }

                // Convert View Cthd -> Ctlo
                int ln_lo = Int16.MinValue;

                // Rows are picked from the batch table directly by voucher id. Every rebuilt row
                // gets this voucher's id.
                DataRow[] drc = dtGrandChild.Select("stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'");
                foreach (DataRow dr1 in drc)
                {
                    DataRow drNew = voucherlib.voucherlib.dsVoucher.Tables["Ctlo"].NewRow();
                    drNew["stt_rec"] = voucherlib.voucherlib.curVoucherID;
                    drNew["ln_item"] = dr1["ln_item"];
                    drNew["ln"] = ln_lo;
                    drNew["nxt"] = 1;
                    drNew["ma_kho"] = Public.Get_String(dr1["ma_kho"]);
                    string m_ma_vt = Public.Get_String(dr1["ma_vt"]);
                    drNew["ma_vt"] = m_ma_vt;
                    string m_ma_lo = Public.Get_String(dr1["ma_lo"]);
                    drNew["ma_lo"] = m_ma_lo;
                    drNew["po_khsx"] = dr1["po_khsx"];
                    drNew["dau_tuan"] = dr1["dau_tuan"];
                    drNew["dvt"] = dr1["dvt"];
                    drNew["he_so"] = dr1["he_so"];
                    // Quantity is read as a decimal so it can be tested for zero in the keep rule
                    // below.
                    decimal m_so_luong = Public.Get_Decimal(dr1["so_luong"]);
                    drNew["so_luong"] = m_so_luong;
                    drNew["gia_nt"] = dr1["gia_nt"];
                    drNew["gia"] = dr1["gia"];
                    drNew["tien_nt"] = dr1["tien_nt"];
                    drNew["tien"] = dr1["tien"];
                    drNew["ma_kh"] = voucherlib.voucherlib.drvPh["ma_kh"];
                    // The entry date of each lot row is the voucher date from the header, not a
                    // date from the dialog.
                    drNew["ngay_nhap"] = voucherlib.voucherlib.drvPh["ngay_ct"];
                    drNew["ngay_bdsd"] = dr1["ngay_bdsd"];
                    drNew["ngay_hhsd"] = dr1["ngay_hhsd"];
                    drNew["ngay_sx"] = dr1["ngay_sx"];
                    string m_ma_vi_tri = Public.Get_String(dr1["ma_vi_tri"]);
                    drNew["ma_vi_tri"] = m_ma_vi_tri;

                    // A lot row is kept only if it has an item, a lot or a location, and a nonzero
                    // quantity. For example, item X with no lot, no location and quantity 5 is
                    // dropped, and so is item X with lot L1 and quantity 0.
                    if (m_ma_vt != "" && (m_ma_lo != "" || m_ma_vi_tri != "") && m_so_luong != 0)
                    {
                        voucherlib.voucherlib.dsVoucher.Tables["Ctlo"].Rows.Add(drNew);
                        // The ln numbering is the same as for serials: it starts at -32768, goes
                        // up by 4, and advances only for rows that are kept.
                        ln_lo = ln_lo + 4;
                    }
                }

                // The cleanup runs over all of this voucher's Ctlo rows, not just the rebuilt
                // ones.
                DeleteBlankRows();
            }
            else
            {
                // On cancel, blank rows are removed before returning false, so no empty lot rows
                // stay behind.
                DeleteBlankRows();
                return false;
            }
            // If any item line is still flagged open, the lot entry is reported as incomplete.
            if (Public.Get_Int(dtChild.Compute("SUM(t_opened)", "1=1")) != 0) return false;

            return true;
        }

        public void DeleteBatchNo(int pln_item)
        {
            DataView dv = new DataView(voucherlib.voucherlib.dsVoucher.Tables["Ctlo"]);
            // The filter and the in-loop test both restrict deletion to this voucher. The loop
            // adds the detail-line match.
            dv.RowFilter = "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'";
            foreach (DataRowView drv in dv)
            {
                int ln_item = Public.Get_Int(drv["ln_item"]);
                string stt_rec = Public.Get_String(drv["stt_rec"]);

                if (ln_item == pln_item && stt_rec == voucherlib.voucherlib.curVoucherID)
                {
                    drv.Delete();
                }
            }
        }

        public void DeleteBatchNotInList()
        {
            string lstMaVt = "";
            // Collects the item codes of all current detail lines into one comma list. With no
            // detail lines the list stays empty.
            foreach (DataRowView dr in voucherlib.voucherlib.ListDataViews[1])
            {
                if (lstMaVt == "") lstMaVt = Public.Get_String(dr["ma_vt"]); else lstMaVt = lstMaVt + "," + Public.Get_String(dr["ma_vt"]);
            }
            DataView dv = new DataView(voucherlib.voucherlib.dsVoucher.Tables["Ctlo"]);
            dv.RowFilter = "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'";
            foreach (DataRowView dr in dv)
            {
                string stt_rec = Public.Get_String(dr["stt_rec"]);
                string ma_vt = Public.Get_String(dr["ma_vt"]);

                // Membership is decided by Strings.InList. Lot rows for items no longer on any
                // detail line are deleted.
                if (stt_rec == voucherlib.voucherlib.curVoucherID && !Strings.InList(lstMaVt, ma_vt))
                {
                    dr.Delete();
                }
            }
        }

        /// <summary>
        /// Deletes this voucher's lot rows that have neither a lot nor a location, or that have
        /// zero quantity. These are the same rows the keep rule in AddBatchNo refuses.
        /// </summary>
        void DeleteBlankRows()
        {
            DataView dv = new DataView(voucherlib.voucherlib.dsVoucher.Tables["Ctlo"]);
            dv.RowFilter = "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'";
            foreach (DataRowView drv in dv)
            {
                string stt_rec = Public.Get_String(drv["stt_rec"]);
                string ma_lo = Public.Get_String(drv["ma_lo"]);
                string ma_vi_tri = Public.Get_String(drv["ma_vi_tri"]);
                decimal so_luong = Public.Get_Decimal(drv["so_luong"]);

                if (stt_rec == voucherlib.voucherlib.curVoucherID && ((ma_lo == "" && ma_vi_tri == "") || so_luong == 0))
                {
                    drv.Delete();
                }
            }
        }

        /// <summary>
        /// Recomputes only the detail row whose stt_rec and ln match the arguments. The header
        /// flags below decide how tax base, discounts and tax feed into unit cost.
        /// </summary>
        private void ReCalAllOnRow(string pstt_rec, int pln)
        {
            #region Variables
            int cach_tinh_thue = Public.Get_Int(voucherlib.voucherlib.drvPh["cach_tinh_thue"]);
            int loai_gia = Public.Get_Int(voucherlib.voucherlib.drvPh["loai_gia"]);
            int cach_tinh_ck = Public.Get_Int(voucherlib.voucherlib.drvPh["cach_tinh_ck"]);
            int cach_tinh_gv = Public.Get_Int(voucherlib.voucherlib.drvPh["cach_tinh_gv"]);
            #endregion

            // Every detail row is visited, but only the matching one is changed.
            foreach (DataRowView dr in voucherlib.voucherlib.ListDataViews[1])
            {
                #region Variables
                string stt_rec = Public.Get_String(dr["stt_rec"]);
                int ln = Public.Get_Int(dr["ln"]);
                decimal so_luong = Public.Get_Decimal(dr["so_luong"]);
                decimal tien_mua_nt = Public.Get_Decimal(dr["tien_mua_nt"]);
                decimal tien_mua = Public.Get_Decimal(dr["tien_mua"]);
                decimal gia_nt0 = Public.Get_Decimal(dr["gia_nt0"]);
                decimal gia0 = Public.Get_Decimal(dr["gia0"]);
                decimal tien_nt0 = Public.Get_Decimal(dr["tien_nt0"]);
                decimal tien0 = Public.Get_Decimal(dr["tien0"]);
                decimal pt_ck = Public.Get_Decimal(dr["pt_ck"]);
                decimal ck_nt = Public.Get_Decimal(dr["ck_nt"]);
                decimal ck = Public.Get_Decimal(dr["ck"]);
                decimal ck_nt2 = Public.Get_Decimal(dr["ck_nt2"]);
                decimal ck2 = Public.Get_Decimal(dr["ck2"]);
                decimal ck_nt3 = Public.Get_Decimal(dr["ck_nt3"]);
                decimal ck3 = Public.Get_Decimal(dr["ck3"]);
                decimal thue_suat = Public.Get_Decimal(dr["thue_suat"]);
                decimal thue_nt = Public.Get_Decimal(dr["thue_nt"]);
                decimal thue = Public.Get_Decimal(dr["thue"]);
                decimal nk_nt = Public.Get_Decimal(dr["nk_nt"]);
                decimal nk = Public.Get_Decimal(dr["nk"]);
                decimal tienbh_nt = 0;
                decimal tienbh = 0;
                #endregion
                if (stt_rec == pstt_rec && ln == pln)
                {
                    #region Tinh ck
                    // Only the first discount is recomputed from the percentage, and ck2 and ck3
                    // are used as stored. For example, pt_ck 5 on tien_mua_nt 200 gives ck_nt 10.
                    if (pt_ck != 0)
                    {
                        ck_nt = FA.Global.Math.Round(pt_ck * tien_mua_nt / 100, Options.Int("M_ROUND_TIEN_NT"));
                        ck = FA.Global.Math.Round(pt_ck * tien_mua / 100, Options.Int("M_ROUND_TIEN"));

                        // When the voucher currency is the base currency (option M_MA_NT0), both
                        // amounts are computed from the foreign-currency figure with local
                        // rounding, so they come out equal.
                        if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                        {
                            ck_nt = ck = FA.Global.Math.Round(pt_ck * tien_mua_nt / 100, Options.Int("M_ROUND_TIEN"));
                        }
                        dr["ck_nt"] = ck_nt;
                        dr["ck"] = ck;
                    }
                    #endregion

                    tienbh_nt = tien_mua_nt;
                    tienbh = tien_mua;

                    // When cach_tinh_thue is 1, the tax base is the purchase amount minus all
                    // three discounts.
                    if (cach_tinh_thue == 1)
                    {
                        tienbh_nt = tien_mua_nt - (ck_nt + ck_nt2 + ck_nt3);
                        tienbh = tien_mua - (ck + ck2 + ck3);
                    }
                    if (loai_gia == 1)
                    {//Gia la gia da tinh thue
                        // When loai_gia is 1, prices include tax, so the base is divided back out:
                        // 1100 at 10% gives 1100 × 100/110 = 1000. The local amount is then
                        // rebuilt from the rate, which drops any separate local discount figure.
                        tienbh_nt = FA.Global.Math.Round(tienbh_nt * (100 / (100 + thue_suat)), Options.Int("M_ROUND_TIEN_NT"));
                        tienbh = FA.Global.Math.Round(tienbh_nt * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_TIEN"));
                    }
                    if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                    {
                        tienbh_nt = tienbh = FA.Global.Math.Round(tienbh_nt, Options.Int("M_ROUND_TIEN"));
                    }

                    tien_nt0 = tienbh_nt;
                    tien0 = tienbh;

                    // A zero quantity leaves the stored pre-tax unit prices as they were, which
                    // avoids dividing by zero.
                    if (so_luong != 0)
                    {
                        gia_nt0 = FA.Global.Math.Round(tien_nt0 / so_luong, Options.Int("M_ROUND_GIA_NT"));

                        gia0 = FA.Global.Math.Round(gia_nt0 * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_GIA"));
                    }
                    if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                    {
                        gia0 = gia_nt0 = FA.Global.Math.Round(gia_nt0, Options.Int("M_ROUND_GIA"));
                        tien0 = tien_nt0 = FA.Global.Math.Round(tien_nt0, Options.Int("M_ROUND_TIEN"));
                    }
                    dr["gia_nt0"] = gia_nt0;
                    dr["gia0"] = gia0;
                    dr["tien_nt0"] = tien_nt0;
                    dr["tien0"] = tien0;

                    // Tinh Thue Nhap Khau
                    decimal thue_suat_nk = Public.Get_Decimal(dr["thue_suat_nk"]);
                    // Import duty is the duty rate applied to the pre-tax amount. It is recomputed
                    // only when a duty rate is set, and otherwise the stored nk values are kept.
                    if (thue_suat_nk != 0)
                    {
                        dr["nk_nt"] = nk_nt = FA.Global.Math.Round(tien_nt0 * thue_suat_nk / 100, Options.Int("M_ROUND_TIEN_NT"));
                        dr["nk"] = nk = FA.Global.Math.Round(nk_nt * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_TIEN"));

                        if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                        {
                            dr["nk_nt"] = nk_nt = FA.Global.Math.Round(nk_nt, Options.Int("M_ROUND_TIEN"));
                            dr["nk"] = nk = nk_nt;
                        }
                    }

                    // Tinh thue
                    thue_nt = FA.Global.Math.Round((tienbh_nt + nk_nt) * thue_suat / 100, Options.Int("M_ROUND_TIEN_NT"));
                    thue = FA.Global.Math.Round(thue_nt * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_TIEN"));

                    if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                    {
                        thue = thue_nt = FA.Global.Math.Round(thue_nt, Options.Int("M_ROUND_TIEN"));
                    }
                    dr["thue_nt"] = thue_nt;
                    dr["thue"] = thue;
                    // With zero quantity the final price and amount fields are zeroed. continue
                    // skips the grid refresh for this row.
                    if (so_luong == 0)
                    {
                        dr["gia_nt"] = 0;
                        dr["gia"] = 0;
                        dr["tien_nt"] = 0;
                        dr["tien"] = 0;
                        continue;
                    }
                    decimal cp_nt = Public.Get_Decimal(dr["cp_nt"]);
                    decimal cp = Public.Get_Decimal(dr["cp"]);
                    // Landed cost is the pre-tax base plus import duty plus other charges (cp).
                    decimal tiennt = tienbh_nt + nk_nt + cp_nt;
                    decimal tien = tienbh + nk + cp;
              

                    // When cach_tinh_ck is 1, the three discounts are taken off the cost. When
                    // cach_tinh_gv is 1, tax is added to it.
                    if (cach_tinh_ck == 1)
                    {
                        tiennt = tiennt - (ck_nt + ck_nt2 + ck_nt3);
                        tien = tien - (ck + ck2 + ck3);
                    }
                    if (cach_tinh_gv == 1)
                    {
                        tiennt = tiennt + thue_nt;
                        tien = tien + thue;
                    }
                    // Unit cost is the total divided by quantity. For example, a base of 1000,
                    // duty of 50 and charges of 20 over 10 units give 107.
                    decimal gia_nt = FA.Global.Math.Round(tiennt / so_luong, Options.Int("M_ROUND_GIA_NT"));
                    decimal gia = FA.Global.Math.Round(tien / so_luong, Options.Int("M_ROUND_GIA"));
                    if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                    {
                        tien = tiennt = FA.Global.Math.Round(tiennt, Options.Int("M_ROUND_TIEN"));
                        gia = gia_nt = FA.Global.Math.Round(gia_nt, Options.Int("M_ROUND_GIA"));
                    }

                    dr["gia_nt"] = gia_nt;
                    dr["gia"] = gia;
                    dr["tien_nt"] = tiennt;
                    dr["tien"] = tien;
                }

                // The first detail grid is refreshed once per visited row, so edits show
                // immediately.
                voucherlib.voucherlib.ListGridDetails[0].Refresh();
            }
        }
        #endregion
    }
}
