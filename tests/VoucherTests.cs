/*
 * Drives the PR1 receipt form through its menu commands, typing into header boxes and item-grid
 * cells as a user would, then reads ph77 and ct77 by SQL to check what was stored. Each test opens
 * the form with Open or AddVoucher and queues each dialog answer before the command that shows
 * that dialog. Any dialog left without an answer is recorded and fails the test when the form is
 * disposed. Rows a test writes are removed through Drop, in a finally block where other rows are
 * also seeded. The voucherlib statics, such as M_MODE and curVoucherID, carry state from one call
 * to the next.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using FA.Form.Control;
using FA.Global;
using Xunit;
using V = voucherlib.voucherlib;

namespace tests
{
    /// <summary>
    /// Joining "db" runs TestDb's login once and keeps these tests serial, since every one of them
    /// works on the same voucherlib statics.
    /// </summary>
    [Collection("db")]
    public class VoucherTests : VoucherForm
    {
        // Types into a header field and leaves it, as a user does.
        static void Enter(voucher.voucher frm, FATextBox box, string text)
        {
            // Focus comes first so that the focus move below leaves this box, raising the same
            // leave and validation handlers a Tab would.
            box.Focus();
            box.Value = text;
            frm.SelectNextControl(box, true, true, true, true);
        }

        // Types text into a cell of the items grid, as a user ends an edit.
        static void Cell(int row, string column, string text)
        {
            FAGrid grid = V.ListGridDetails[0];
            DataGridView view = (DataGridView)grid.Controls[0];
            // Column 0 is skipped; when no column has the name, nothing is selected and the text
            // goes into the cell already current.
            for (int c = 1; c < grid.Cols.Count; c++)
            {
                if (grid.Cols[c].Name == column)
                {
                    grid.Select(row, c);
                }
            }
            // BeginEdit(true) selects the cell's text so the new text replaces it, and EndEdit
            // commits it as leaving the cell does.
            view.BeginEdit(true);
            view.EditingControl.Text = text;
            view.EndEdit();
        }

        // Down on the last line adds a line; the item and quantity are typed into it.
        static void Line(string ma_vt, string so_luong)
        {
            DataGridView view = (DataGridView)V.ListGridDetails[0].Controls[0];
            // OnKeyDown is protected, so it is called by reflection to feed the grid a Down key
            // press.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { new KeyEventArgs(Keys.Down) });
            // Grid rows count lines from 1, so the line just added sits at row Count: the first
            // Line call types into row 1 and the second into row 2.
            Cell(V.ListDataViews[1].Count, "ma_vt", ma_vt);
            Cell(V.ListDataViews[1].Count, "so_luong", so_luong);
        }

        // New, supplier NCC01, two lines (10 VT01 at 25,000 and 20 VT02 at 12,000 from price list 01), Save.
        static voucher.voucher AddVoucher()
        {
            // Expected totals: 10 × 25,000 + 20 × 12,000 = 490,000, and t_tt_nt is 539,000, which
            // is 490,000 plus 10%.
            voucher.voucher frm = Open();
            Run(0);
            Enter(frm, frm.txtMa_Kh, "NCC01");
            Line("VT01", "10");
            Line("VT02", "20");
            Run(3);
            // 'U' after Save means the form is back to viewing a stored voucher.
            Assert.Equal('U', V.M_MODE);
            return frm;
        }

        /// <summary>
        /// The LEFT JOIN still returns a header that has no lines, and null is returned only when
        /// no header exists; count comes back as a long, hence 2L below.
        /// </summary>
        static DataRow Stored(string stt_rec)
        {
            DataSet ds = null;
            Public.cn.SQLRetrieve("SELECT h.ma_kh, h.t_so_luong, h.t_tien_mua_nt, h.t_tien_mua, h.t_tt_nt, h.t_tt, sum(d.tien_mua_nt) AS lines, count(d.ln) AS n" +
                " FROM ph77 h LEFT JOIN ct77 d ON d.stt_rec = h.stt_rec WHERE h.stt_rec = '" + stt_rec + "' GROUP BY h.stt_rec", "ph", ref ds);
            return ds.Tables["ph"].Rows.Count == 0 ? null : ds.Tables["ph"].Rows[0];
        }

        static void Drop(string stt_rec)
        {
            // The lines are deleted before their header, and postpr is then run for the removed
            // voucher.
            Public.cn.SQLExecuteNonQuery("DELETE FROM ct77 WHERE stt_rec = '" + stt_rec + "'; DELETE FROM ph77 WHERE stt_rec = '" + stt_rec + "'; SELECT postpr('" + stt_rec + "')");
        }

        [Fact]
        public void NewVoucherWithTwoLinesIsSavedWithTotalsOfItsLines()
        {
            using (voucher.voucher frm = AddVoucher())
            {
                DataRow ph = Stored(V.curVoucherID);
                Assert.Equal(2L, ph["n"]);
                Assert.Equal(490000m, ph["t_tien_mua_nt"]);
                Assert.Equal(ph["lines"], ph["t_tien_mua_nt"]);
                Assert.Equal(539000m, ph["t_tt_nt"]);
                Drop(V.curVoucherID);
            }
        }

        [Fact]
        public void EditedQuantityIsSaved()
        {
            using (voucher.voucher frm = AddVoucher())
            {
                Run(2);
                Assert.Equal('E', V.M_MODE);
                // Row 1 is VT01: 15 × 25,000 + 240,000 = 615,000, the quantity becomes 15 + 20 =
                // 35, and 615,000 + 61,500 = 676,500.
                Cell(1, "so_luong", "15");
                Run(3);
                DataRow ph = Stored(V.curVoucherID);
                Assert.Equal(35m, ph["t_so_luong"]);
                Assert.Equal(615000m, ph["lines"]);
                Assert.Equal(676500m, ph["t_tt_nt"]);
                Drop(V.curVoucherID);
            }
        }

        [Fact]
        public void DeletedVoucherIsRemoved()
        {
            using (voucher.voucher frm = AddVoucher())
            {
                string stt_rec = V.curVoucherID;
                // The Yes is queued first because the delete command waits on a modal
                // confirmation.
                Answer(DialogResult.Yes);
                Run(5);
                Assert.Null(Stored(stt_rec));
                Assert.NotEqual(stt_rec, V.curVoucherID);
            }
        }

        // Stock is kept in the base unit: 1 TAN of VT01 is 1,000 KG. With 400 KG of the item left in
        // its warehouse (the rest issued elsewhere) the unchanged voucher is saved again, but it
        // cannot be deleted.
        [Fact]
        public void StockCheckCountsTheBaseUnitOnSaveAndGuardsADelete()
        {
            using (voucher.voucher frm = Open())
            {
                Run(0);
                Enter(frm, frm.txtMa_Kh, "NCC01");
                Line("VT01", "2");
                // One TAN here counts as 1,000 KG in the stock check, as the test's comment
                // explains.
                Cell(1, "ma_kho", "K01");
                Cell(1, "dvt", "TAN");
                Cell(1, "so_luong", "1");
                Run(3);
                string stt_rec = V.curVoucherID;
                // The issue row (nxt 2) takes the ct70 balance for this item and warehouse minus
                // 400, so 400 is left on hand.
                Public.cn.SQLExecuteNonQuery("INSERT INTO ct70 (stt_rec, ln, ngay_ct, ma_kho, ma_vt, nxt, so_luong) SELECT 'XK1', 1, current_date, d.ma_kho, d.ma_vt, 2," +
                    " (SELECT sum(CASE WHEN s.nxt = 1 THEN s.so_luong ELSE -s.so_luong END) FROM ct70 s WHERE s.ma_vt = d.ma_vt AND s.ma_kho = d.ma_kho) - 400" +
                    " FROM ct77 d WHERE d.stt_rec = '" + stt_rec + "'");
                try
                {
                    // The voucher is saved again unchanged, so it must not be refused by the stock
                    // check.
                    Run(2);
                    Run(3);
                    Assert.Equal('U', V.M_MODE);
                    Answer(DialogResult.Yes);
                    // Deleting would take back 1,000 KG against the 400 left, so the header must
                    // still be stored afterwards.
                    Run(5);
                    Assert.NotNull(Stored(stt_rec));
                }
                finally
                {
                    // The issue row goes first, then the voucher, even when an assertion above
                    // failed.
                    Public.cn.SQLExecuteNonQuery("DELETE FROM ct70 WHERE stt_rec = 'XK1'");
                    Drop(stt_rec);
                }
            }
        }

        [Fact]
        public void NextAndPreviousMoveBetweenVouchersAndTheLinesFollow()
        {
            using (voucher.voucher frm = Open())
            {
                // Relies on two stored vouchers, PR10000000001 and PR10000000002, in that order;
                // the same grid view is read after each move to show that the lines are rebound.
                Assert.Equal("PR10000000001", V.curVoucherID);
                Run(12);
                Assert.Equal("PR10000000002", V.curVoucherID);
                DataGridView view = (DataGridView)V.ListGridDetails[0].Controls[0];
                Assert.Equal(2, view.Rows.Count);
                Assert.Equal("VT03", ((DataRowView)view.Rows[1].DataBoundItem)["ma_vt"]);
                Assert.Equal("PR10000000002", ((DataRowView)view.Rows[1].DataBoundItem)["stt_rec"]);
                Run(11);
                Assert.Equal("PR10000000001", V.curVoucherID);
                Assert.Equal("VT02", ((DataRowView)view.Rows[1].DataBoundItem)["ma_vt"]);
            }
        }

        [Fact]
        public void UnknownSupplierOpensThePickerAndAKnownOneIsTakenAtOnce()
        {
            using (voucher.voucher frm = Open())
            {
                Run(0);
                // Cancel is meant for the supplier picker that an unknown code opens; its caption
                // ends up in dialog.
                Answer(DialogResult.Cancel);
                Enter(frm, frm.txtMa_Kh, "ZZZ");
                Assert.Equal("dmkh", dialog);
                Assert.Equal(DBNull.Value, V.drvPh["ten_kh"]);
                // No answer is queued, so a picker opened for NCC02 would fail the test when the
                // form is disposed.
                Enter(frm, frm.txtMa_Kh, "NCC02");
                Assert.Equal("Công ty TNHH Bao bì Sài Gòn", V.drvPh["ten_kh"]);
                Run(4);
            }
        }

        [Fact]
        public void SupplierRefusedOnAVoucherWithLinesIsNotSaved()
        {
            using (voucher.voucher frm = Open())
            {
                Run(0);
                Enter(frm, frm.txtMa_Kh, "NCC01");
                Line("VT01", "10");
                // OK answers the message shown when the supplier is changed on a voucher that
                // already has lines; the box then goes back to NCC01.
                Answer(DialogResult.OK);
                Enter(frm, frm.txtMa_Kh, "NCC02");
                Assert.Equal("NCC01", frm.txtMa_Kh.Value);
                Run(3);
                Assert.Equal("NCC01", Stored(V.curVoucherID)["ma_kh"]);
                Drop(V.curVoucherID);
            }
        }

        [Fact]
        public void TypedAmountOnAPricedLineGivesTheLocalAmountAndTotals()
        {
            using (voucher.voucher frm = Open())
            {
                Run(0);
                Enter(frm, frm.txtMa_Kh, "NCC01");
                Line("VT01", "10");
                // 260,000 replaces the priced 250,000, and the stored local amount shows the same
                // figure; t_tt is 260,000 + 26,000.
                Cell(1, "tien_mua_nt", "260000");
                Run(3);
                DataRow ph = Stored(V.curVoucherID);
                Assert.Equal(260000m, ph["t_tien_mua"]);
                Assert.Equal(286000m, ph["t_tt"]);
                Drop(V.curVoucherID);
            }
        }

        [Fact]
        public void VoucherOnlyViewedIsLeftAsItWasBySavingAnother()
        {
            using (voucher.voucher frm = Open())
            {
                // The viewed header and its lines, ordered by ln, are read as JSON text so the
                // whole voucher can be compared in one value.
                string viewed = V.curVoucherID, sql = "SELECT (SELECT row_to_json(h)::text FROM ph77 h WHERE stt_rec = '" + viewed +
                    "') || (SELECT json_agg(d ORDER BY ln)::text FROM ct77 d WHERE stt_rec = '" + viewed + "')";
                object before = Public.cn.SQLExecuteScalar(sql);
                // Focus passes through so_ct and ma_kh without typing, which raises their leave
                // handlers on the viewed voucher.
                foreach (Control box in new Control[] { frm.Controls.Find("txtSo_Ct", true)[0], frm.txtMa_Kh })
                {
                    box.Focus();
                    frm.SelectNextControl(box, true, true, true, true);
                }
                Run(0);
                Enter(frm, frm.txtMa_Kh, "NCC01");
                Line("VT01", "10");
                Run(3);
                Assert.Equal(before, Public.cn.SQLExecuteScalar(sql));
                Drop(V.curVoucherID);
            }
        }

        [Fact]
        public void VoucherWithoutLinesIsNotSavedAndCancelDropsIt()
        {
            using (voucher.voucher frm = Open())
            {
                int count = V.ListDataViews[0].Count;
                Run(0);
                Enter(frm, frm.txtMa_Kh, "NCC01");
                // OK answers the message Save shows for a voucher with no lines; the form stays in
                // add mode and nothing is written.
                Answer(DialogResult.OK);
                Run(3);
                Assert.Equal('A', V.M_MODE);
                Assert.Null(Stored(V.curVoucherID));
                // Cancel returns to 'U', and the unchanged header count shows that the unsaved
                // voucher left the view.
                Run(4);
                Assert.Equal('U', V.M_MODE);
                Assert.Equal(count, V.ListDataViews[0].Count);
            }
        }

        [Fact]
        public void VoucherTakenByAQualityCheckCannotBeEdited()
        {
            using (voucher.voucher frm = AddVoucher())
            {
                string stt_rec = V.curVoucherID;
                // The QC id swaps the first three characters for QCT, so PR10000000003 becomes
                // QCT0000000003, and its line points back to this voucher through stt_rec_pr1.
                Public.cn.SQLExecuteNonQuery("INSERT INTO phqc (stt_rec, status) VALUES ('QCT" + stt_rec.Substring(3) + "', '1');" +
                    "INSERT INTO ctqc (stt_rec, ln, stt_rec_pr1) VALUES ('QCT" + stt_rec.Substring(3) + "', 1, '" + stt_rec + "')");
                try
                {
                    // Edit shows a message, answered OK, and the mode stays 'U'.
                    Answer(DialogResult.OK);
                    Run(2);
                    Assert.Equal('U', V.M_MODE);
                }
                finally
                {
                    Public.cn.SQLExecuteNonQuery("DELETE FROM ctqc WHERE stt_rec_pr1 = '" + stt_rec + "'; DELETE FROM phqc WHERE stt_rec = 'QCT" + stt_rec.Substring(3) + "'");
                    Drop(stt_rec);
                }
            }
        }
    }
}
