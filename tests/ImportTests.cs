/*
 * Tests importing lines from earlier vouchers into a new receipt, one source per transaction code
 * written to the header's ma_gd (3, 2 and 1), and checks the lines that land in the detail table.
 * Import sets the code and queues a handler that ticks every row of ProcessData.dvImp and presses
 * the picker's AcceptButton. It then runs the form's retrieve method, and Lines checks and returns
 * the current voucher's lines. The purchase-order tests instead drive frmList: they tick its
 * header and detail views and click its menu. The constructor removes the VT01/KG conversion row
 * and Dispose puts it back, so every test here runs without that row.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using FA.Form;
using FA.Global;
using Processlib;
using Xunit;
using vl = voucherlib.voucherlib;

namespace tests
{
    // The imports of lines from earlier vouchers, on a new receipt of supplier NCC01 in the receipt
    // form as MainApp opens it; the picker is answered as a user does: all lines ticked, then OK.
    // VT01 in KG has no conversion entry here, so its factor is taken as 1.
    [Collection("db")]
    public class ImportTests : VoucherForm
    {
        /// <summary>
        /// One receipt form per test, opened by the constructor and disposed in Dispose.
        /// </summary>
        readonly global::voucher.voucher form;

        public ImportTests()
        {
            // With this row gone, VT01 lines in KG get he_so 1, which is what Lines checks
            // against.
            Public.cn.SQLExecuteNonQuery("DELETE FROM dmqddvt WHERE ma_vt = 'VT01' AND dvt = 'KG'");
            form = Open();
            // Starts the new receipt that the imports fill.
            Run(0);
            // The supplier is written straight to the header row, before any import is asked for.
            vl.drvPh["ma_kh"] = "NCC01";
        }

        public override void Dispose()
        {
            // The form is disposed only after Run(4). base.Dispose comes last, after the
            // conversion row has been restored.
            Run(4);
            form.Dispose();
            // Puts back the seeded row with factor 1, so later tests in the "db" collection see
            // the database as seeded.
            Public.cn.SQLExecuteNonQuery("INSERT INTO dmqddvt (ma_vt, dvt, he_so) VALUES ('VT01', 'KG', 1)");
            base.Dispose();
        }

        // Each imported line's base quantity is its quantity times its factor.
        static DataRow[] Lines()
        {
            // Only the current voucher's rows, in ln order. For example, 5 KG of VT01 with he_so 1
            // must show so_luong1 = 5.
            DataRow[] rows = vl.ListDataTables[1].Select("stt_rec = '" + vl.curVoucherID + "'", "ln");
            Assert.All(rows, r => Assert.Equal((decimal)r["so_luong"] * (decimal)r["he_so"], (decimal)r["so_luong1"]));
            return rows;
        }

        /// <summary>
        /// The handler must be queued before retrieve(), because the picker it answers is shown
        /// modally inside that call.
        /// </summary>
        DataRow[] Import(int ma_gd, Action retrieve)
        {
            vl.drvPh["ma_gd"] = ma_gd;
            When(f =>
            {
                // Every row of the picker's header view is ticked, so each offered source voucher
                // is taken.
                foreach (DataRow h in ProcessData.dvImp.Table.Rows)
                {
                    h["tag"] = 1;
                }
                f.AcceptButton.PerformClick();
            });
            retrieve();
            return Lines();
        }

        [Fact]
        public void Contract_lines_come_with_quantity_price_and_link()
        {
            // Transaction code 3 goes with the HDA retrieval.
            DataRow[] rows = Import(3, form.RetrieveItemsFromHDA);
            Assert.Equal(new[] { "VT01", "VT02" }, rows.Select(r => (string)r["ma_vt"]));
            Assert.All(rows, r => Assert.Equal("HDA0000000001", r["stt_rec_hda"]));
            Assert.Equal(24500m, rows[0]["gia_mua"]);
            Assert.True((decimal)rows[0]["so_luong"] > 0);
        }

        // A second issue of the supplier is ticked too: each issue brings its own lines once.
        [Fact]
        public void Issue_lines_come_with_warehouse_price_and_link()
        {
            // Adds a second issue of NCC01 with one VT02 line (5 × 12000). The finally block
            // deletes it whatever the outcome.
            Public.cn.SQLExecuteNonQuery("INSERT INTO ph86 (stt_rec, ma_ct, ma_dvcs, status, ma_gd, so_ct, ngay_ct, ma_kh, ma_nt, ty_gia)" +
                " VALUES ('PXC0000000002', 'PXC', 'CTY', '2', 2, lpad('2', 12), current_date, 'NCC01', 'VND', 1);" +
                "INSERT INTO ct86 (stt_rec, ln, ma_ct, ma_vt, dvt, he_so, ma_kho, so_luong, gia_nt, gia, tien_nt, tien, tk_vt)" +
                " VALUES ('PXC0000000002', 1, 'PXC', 'VT02', 'CAI', 1, 'K01', 5, 12000, 12000, 60000, 60000, '1561')");
            try
            {
                DataRow[] rows = Import(2, form.RetrieveItemsFromPXC);
                // Sorted, so the check counts links rather than order: two lines from the first
                // issue, one from the added one, none twice.
                Assert.Equal(new[] { "PXC0000000001", "PXC0000000001", "PXC0000000002" }, rows.Select(r => (string)r["stt_rec_pxc"]).OrderBy(s => s));
                // Prices in ln order: 25000 and 12000 from the first issue, then 12000 from the
                // added issue.
                Assert.Equal(new[] { 25000m, 12000m, 12000m }, rows.Select(r => (decimal)r["gia_mua"]));
                Assert.Equal("K01", rows[0]["ma_kho"]);
            }
            finally
            {
                Public.cn.SQLExecuteNonQuery("DELETE FROM ct86 WHERE stt_rec = 'PXC0000000002'; DELETE FROM ph86 WHERE stt_rec = 'PXC0000000002'");
            }
        }

        // The tax comes from the purchase-order line the transfer-order line names.
        [Fact]
        public void Transfer_order_lines_take_the_tax_of_their_order_line()
        {
            DataRow[] rows = Import(1, form.RetrieveItemsFromTO2);
            Assert.Equal(2, rows.Length);
            Assert.All(rows, r => Assert.Equal("TO20000000001", r["stt_rec_vc"]));
            Assert.All(rows, r => Assert.Equal("PO10000000001", r["stt_rec_po1"]));
            Assert.All(rows, r => Assert.Equal(10m, r["thue_suat"]));
        }

        [Fact]
        public void Quality_check_lines_are_priced_from_their_order_line()
        {
            DataRow[] rows = Import(1, form.RetrieveItemsFromQC1);
            Assert.Equal(2, rows.Length);
            Assert.All(rows, r => Assert.Equal("QC10000000001", r["stt_rec_qc1"]));
            Assert.Equal(new[] { 85000m, 25000m }, rows.Select(r => (decimal)r["gia_mua"]));
        }

        // The order number typed in the filter leaves only that order in the list; "Chọn" takes
        // its ticked lines.
        [Fact]
        public void Purchase_order_filter_by_number_lists_that_order_only()
        {
            vl.drvPh["ma_gd"] = 1;
            When(f =>
            {
                ((global::voucher.frmDataFilter)f).txtSo_phieu_yc.Value = "2";
                f.DialogResult = DialogResult.OK;
            });
            form.RetrieveItemsFromPO1();
            try
            {
                // so_ct is stored padded (see lpad in the inserts), so it is trimmed before
                // comparing with "2".
                Assert.Equal(new[] { "2" }, frmList.dv.Cast<DataRowView>().Select(r => ((string)r["so_ct"]).Trim()));
                // Both the order header and every line of the shared detail view must be ticked
                // for the lines to be taken.
                frmList.dv[0]["tag"] = 1;
                foreach (DataRowView r in global::voucher.voucher.ImportDetailView)
                {
                    r["tag"] = 1;
                }
                // Menu item 0 of menu 0 is "Chọn".
                frmList.FormList.Menu.MenuItems[0].MenuItems[0].PerformClick();
                DataRow[] rows = Lines();
                Assert.Equal(new[] { "VT02", "VT01" }, rows.Select(r => (string)r["ma_vt"]));
                Assert.All(rows, r => Assert.Equal("PO10000000002", r["stt_rec_po1"]));
            }
            finally
            {
                // Closed in finally, so a failed assert does not leave the list open for the next
                // test.
                frmList.FormList.Close();
            }
        }

        // Both orders are taken; the percentage discount of the second is taken on its own lines.
        [Fact]
        public void Purchase_order_discount_by_percent_is_taken_on_the_lines_of_its_order()
        {
            // Adds a 10% discount row (pt_ck 10) to the second order. The finally block deletes
            // it.
            Public.cn.SQLExecuteNonQuery("INSERT INTO ctck30 (stt_rec, ln, ma_ct, ma_loai_ck, loai_ck2, pt_ck) VALUES ('PO10000000002', 1, 'PO1', 'CKTM', 1, 10)");
            try
            {
                vl.drvPh["ma_gd"] = 1;
                Answer(DialogResult.OK);
                form.RetrieveItemsFromPO1();
                foreach (DataRow r in frmList.dv.Table.Rows)
                {
                    r["tag"] = 1;
                }
                foreach (DataRow r in global::voucher.voucher.ImportDetailView.Table.Rows)
                {
                    r["tag"] = 1;
                }
                frmList.FormList.Menu.MenuItems[0].MenuItems[0].PerformClick();
                DataRow[] rows = Lines().Where(r => (string)r["stt_rec_po1"] == "PO10000000002").ToArray();
                Assert.Equal(2, rows.Length);
                // The discount table (index 3) must hold one row for the voucher, equal to a tenth
                // of the order's purchase amounts. For example, lines of 100000 and 50000 give
                // 15000.
                Assert.Equal(rows.Sum(r => (decimal)r["tien_mua_nt"]) / 10, (decimal)vl.ListDataTables[3].Select("stt_rec = '" + vl.curVoucherID + "'").Single()["tien_ck_nt"]);
            }
            finally
            {
                frmList.FormList.Close();
                Public.cn.SQLExecuteNonQuery("DELETE FROM ctck30 WHERE stt_rec = 'PO10000000002'");
            }
        }

        // "Thoát ra" on the order list closes the list; the receipt stays with its lines.
        [Fact]
        public void Purchase_order_list_exit_closes_the_list_only()
        {
            DataRow[] rows = Import(3, form.RetrieveItemsFromHDA);
            vl.drvPh["ma_gd"] = 1;
            Answer(DialogResult.OK);
            form.RetrieveItemsFromPO1();
            // Menu item 2 of menu 0 is "Thoát ra".
            frmList.FormList.Menu.MenuItems[0].MenuItems[2].PerformClick();
            Assert.False(frmList.FormList.Visible);
            Assert.True(form.Visible);
            // DataRow equality is by reference, so this holds only if the same row objects remain,
            // in the same ln order.
            Assert.Equal(rows, vl.ListDataTables[1].Select("stt_rec = '" + vl.curVoucherID + "'", "ln"));
        }
    }
}
