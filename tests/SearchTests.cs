/*
 * Tests the search dialog, charge allocation, discounts, exchange rate and line-entry rules on a
 * receipt form opened by the constructor and disposed in Dispose. The helpers edit grid cells the
 * way a user does: they select the cell in the FAGrid and edit through its inner DataGridView.
 * They read results back through the shared voucherlib tables and views. Table 1 holds the lines,
 * table 2 the charges and table 3 the discounts, edited in grids 0, 1 and 2 respectively. Dialogs
 * are answered by When handlers queued before the call that shows them.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using FA.Form.Control;
using FA.Global;
using Xunit;
using vl = voucherlib.voucherlib;

namespace tests
{
    // The search dialog, charges, discounts, rate and the line-entry rules, through the receipt form
    // as MainApp opens it: its menu, toolbar, grids and check boxes.
    [Collection("db")]
    public class SearchTests : VoucherForm
    {
        readonly global::voucher.voucher form;

        public SearchTests()
        {
            form = Open();
        }

        public override void Dispose()
        {
            form.Dispose();
            base.Dispose();
        }

        static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants and takes the first match. If no control has the name,
            // indexing the empty array throws.
            return (T)parent.Controls.Find(name, true)[0];
        }

        // Types text into a cell of a detail grid as a user does (its tab shown first); row 0 is the
        // first line.
        static void Type(FAGrid grid, int row, string col, string text)
        {
            TabControl tabs = Find<TabControl>(vl.frmVoucher, "tabCt");
            foreach (TabPage page in tabs.TabPages)
            {
                // Contains looks through all descendants, so a grid nested inside the page's
                // panels is still found.
                if (page.Contains(grid))
                {
                    tabs.SelectedTab = page;
                }
            }
            // The column search starts at 1, so column 0 is never matched. A name that is not
            // present runs past the last column and throws.
            int c = 1;
            while (!string.Equals(grid.Cols[c].Name, col, StringComparison.OrdinalIgnoreCase))
            {
                c++;
            }
            // FAGrid rows for lines start at 1, hence row + 1.
            grid.Select(row + 1, c);
            DataGridView view = (DataGridView)grid.Controls[0];
            view.BeginEdit(true);
            // BeginEdit gives no editing control for a cell that cannot be edited. The edit then
            // ends without any text typed.
            if (view.EditingControl != null)
            {
                view.EditingControl.Text = text;
            }
            view.EndEdit();
        }

        static void NewRow(int table)
        {
            // A blank row is added to the table directly, and it shows in the bound view and grid.
            vl.ListDataTables[table].Rows.Add(vl.ListDataTables[table].NewRow());
        }

        // The form's own commands on the second menu: 0 allocate charges, 1 edit allocated charges.
        static void Command(int item)
        {
            vl.frmVoucher.Menu.MenuItems[1].MenuItems[item].PerformClick();
        }

        static decimal Line(int row, string field)
        {
            // Read through the view, so the row number follows the view's order rather than the
            // table's.
            return Public.Get_Decimal(vl.ListDataViews[1][row][field]);
        }

        static decimal Header(string field)
        {
            return Public.Get_Decimal(vl.drvPh[field]);
        }

        // A new voucher of NCC01 (the supplier typed and left, as a user does) with an empty line.
        void New()
        {
            Run(0);
            form.txtMa_Kh.Value = "NCC01";
            // Moving focus to the grid makes the supplier box lose focus, as a user leaving it
            // would.
            vl.ListGridDetails[0].Focus();
            NewRow(1);
        }

        // A new voucher with the lines VT01 1 x 100 and VT02 3 x 300.
        void NewVoucher()
        {
            New();
            // With the row New adds, there are two lines, numbered 0 and 1.
            NewRow(1);
            for (int i = 0; i < 2; i++)
            {
                Type(vl.ListGridDetails[0], i, "ma_vt", i == 0 ? "VT01" : "VT02");
                Type(vl.ListGridDetails[0], i, "so_luong", i == 0 ? "1" : "3");
                Type(vl.ListGridDetails[0], i, "gia_mua_nt", i == 0 ? "100" : "300");
            }
        }

        static void Charge(string ma_cp, string amount)
        {
            // A row is added only when there is none, so a second Charge call retypes row 0 rather
            // than adding a charge.
            if (vl.ListDataViews[2].Count == 0)
            {
                NewRow(2);
            }
            Type(vl.ListGridDetails[1], 0, "ma_cp", ma_cp);
            Type(vl.ListGridDetails[1], 0, "tien_cp_nt", amount);
        }

        static void Discount(string percent)
        {
            // Each call adds a row, but the typing always goes to row 0.
            NewRow(3);
            Type(vl.ListGridDetails[2], 0, "ma_loai_ck", "CKTM");
            Type(vl.ListGridDetails[2], 0, "pt_ck", percent);
        }

        // A user's click on a check box: it turns, then MouseClick is raised.
        static void Click(CheckBox box)
        {
            // Setting Checked alone raises no MouseClick. OnMouseClick is protected, so reflection
            // is used to raise it after the toggle.
            box.Checked = !box.Checked;
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(box, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
        }

        // Fills the search dialog (dates up to yesterday: before the vouchers other tests add) and
        // presses OK.
        static Action<Form> Filter(string so_ct, string ma_kh)
        {
            return f =>
            {
                Find<FATextBox>(f, "txtSo_ct").Value = so_ct;
                Find<FATextBox>(f, "txtMa_Kh").Value = ma_kh;
                // From 60 days back to yesterday, so vouchers other tests add today fall outside
                // the range.
                Find<FADateTime>(f, "txtNgay_Ct1").Value = DateTime.Today.AddDays(-60);
                Find<FADateTime>(f, "txtNgay_ct2").Value = DateTime.Today.AddDays(-1);
                Find<FAButton>(f, "cmdOk").PerformClick();
            };
        }

        [Fact]
        public void SearchFindsByNumberAndBySupplierAndSaysSoWhenNothingMatches()
        {
            When(Filter("1", ""));
            Run(6);
            Assert.Equal("PR10000000001", vl.curVoucherID);
            Assert.Equal(1, vl.cmPh.Count);
            When(Filter("", "NCC02"));
            Run(6);
            Assert.Equal("PR10000000002", vl.curVoucherID);
            string phWhere = vl.boVoucher.PhWhere, said = null;
            When(Filter("2", "NCC01"));
            // Queued after the filter handler, for the message box that follows an empty search.
            When(box => { said = box.Text; box.Close(); });
            Run(6);
            Assert.Equal(SysMessage.Str("122"), said);
            // After a search that finds nothing, the previous header filter must stay in force.
            Assert.Equal(phWhere, vl.boVoucher.PhWhere);
            // The transaction-type combo must read "*" after the search.
            Assert.Equal("*", Find<FACombo>(vl.frmSearch, "txtMa_gd").SelectedValue);
        }

        // A unit typed in the search keeps to the user's units: a unit whose code holds it, that the
        // user has no rights to, is left out.
        [Fact]
        public void SearchByUnitKeepsToTheUnitsOfTheUser()
        {
            // Adds a second unit and a voucher numbered 1 in it. The viewer login must still find
            // only the seeded one.
            Public.cn.SQLExecuteNonQuery("INSERT INTO dmdvcs (ma_dvcs, ten_dvcs) VALUES ('CTY2', 'Chi nhánh');" +
                "INSERT INTO ph77 (stt_rec, ma_ct, ma_dvcs, status, so_ct, ngay_ct, ma_kh) VALUES ('PR1CTY2000001', 'PR1', 'CTY2', '2', lpad('1', 12), current_date - 5, 'NCC01')");
            try
            {
                Security.Login("viewer", "viewer");
                When(Filter("1", ""));
                Run(6);
                Assert.Equal("PR10000000001", vl.curVoucherID);
                Assert.Equal(1, vl.cmPh.Count);
            }
            finally
            {
                // Logging back in as admin comes first in finally, so the clean-up and later tests
                // run as admin.
                Security.Login("admin", "admin");
                Public.cn.SQLExecuteNonQuery("DELETE FROM ph77 WHERE stt_rec = 'PR1CTY2000001'; DELETE FROM dmdvcs WHERE ma_dvcs = 'CTY2'");
            }
        }

        [Fact]
        public void FreightIsAllocatedByQuantityAndInsuranceByAmountPastABlankChargeRow()
        {
            NewVoucher();
            Charge("VC", "100");
            Assert.Equal(100m, Public.Get_Decimal(vl.ListDataViews[2][0]["tien_cp"]));
            // A blank second charge row, which allocation must pass over.
            NewRow(2);
            Command(0);
            // Freight of 100 split by quantities 1 and 3: 100 × 1/4 = 25 and 100 × 3/4 = 75.
            Assert.Equal(new[] { 25m, 75m }, new[] { Line(0, "cp"), Line(1, "cp") });
            // 3 × 300 = 900, plus the 75 of freight, gives 975.
            Assert.Equal(975m, Line(1, "tien"));
            // Row 0 now holds BH in place of VC, so cp below is the insurance alone.
            Charge("BH", "100");
            Command(0);
            // 100 split by amounts 100 and 900 of 1000 gives 10 and 90.
            Assert.Equal(new[] { 10m, 90m }, new[] { Line(0, "cp"), Line(1, "cp") });
        }

        [Fact]
        public void TheRoundingRemainderOfAChargeGoesToTheLargestLine()
        {
            NewVoucher();
            Type(vl.ListGridDetails[0], 1, "so_luong", "1");
            NewRow(1);
            Type(vl.ListGridDetails[0], 2, "ma_vt", "VT03");
            Type(vl.ListGridDetails[0], 2, "so_luong", "4");
            Charge("VC", "100");
            Command(0);
            // Quantities 1, 1 and 4 give 100/6 ≈ 16.67 per unit. The two small lines round to 17
            // each, and the largest takes the rest: 100 − 34 = 66.
            Assert.Equal(new[] { 17m, 17m, 66m }, new[] { Line(0, "cp_vc"), Line(1, "cp_vc"), Line(2, "cp_vc") });
        }

        [Fact]
        public void AChargeByWeightIsSpreadByTheWeightsOfTheTypedItemsAndTheVoucherSaves()
        {
            NewVoucher();
            Type(vl.ListGridDetails[0], 1, "so_luong", "1");
            Charge("VCTL", "20000");
            Command(0);
            // The two weight shares add up to exactly the 20000 of the charge.
            Assert.Equal(new[] { 13793m, 6207m }, new[] { Line(0, "cp"), Line(1, "cp") });
            Run(3);
            // After Run(3) the form must be in mode 'U'. Run(5) then asks a question, which is
            // answered Yes.
            Assert.Equal('U', vl.M_MODE);
            Answer(DialogResult.Yes);
            Run(5);
        }

        [Fact]
        public void EditedChargesAreKeptOnOkAndPutBackOnCancel()
        {
            NewVoucher();
            Charge("VC", "100");
            Command(0);
            When(f =>
            {
                // In the edit dialog the grid is control 0, button 1 keeps the edits and button 2
                // puts them back.
                Type((FAGrid)f.Controls[0], 0, "cp_vc_nt", "40");
                Type((FAGrid)f.Controls[0], 1, "cp_vc_nt", "60");
                ((Button)f.Controls[1]).PerformClick();
            });
            Command(1);
            Assert.Equal(new[] { 40m, 60m }, new[] { Line(0, "cp"), Line(1, "cp") });
            // The header total stays 100, the sum of 40 and 60.
            Assert.Equal(100m, Header("t_cp"));
            When(f =>
            {
                Type((FAGrid)f.Controls[0], 0, "cp_vc_nt", "99");
                ((Button)f.Controls[2]).PerformClick();
            });
            Command(1);
            // Cancel left the earlier 40 rather than 99.
            Assert.Equal(40m, Line(0, "cp_vc_nt"));
            Type(vl.ListGridDetails[0], 1, "so_luong", "4");
            // Quantities 1 and 4 give a header total of 5.
            Assert.Equal(5m, Header("t_so_luong"));
        }

        [Fact]
        public void AnOrderDiscountChosenByItsTypeIsSpreadOverTheLines()
        {
            NewVoucher();
            Discount("10");
            Assert.Equal("Chiết khấu thương mại", vl.ListDataViews[3][0]["ten_loai_ck"]);
            // 10% of the 1000 total is 100. Spread by amounts 100 and 900, that gives 10 and 90.
            Assert.Equal(100m, Public.Get_Decimal(vl.ListDataViews[3][0]["tien_ck_nt"]));
            Assert.Equal(new[] { 10m, 90m }, new[] { Line(0, "ck_nt3"), Line(1, "ck_nt3") });
            Assert.Equal(100m, Header("t_ck"));
        }

        [Fact]
        public void EachCalculationOptionRecomputesTheLines()
        {
            NewVoucher();
            Discount("10");
            Click(Find<CheckBox>(form, "txtCach_tinh_ck"));
            Assert.Equal(90m, Line(0, "tien"));
            Click(Find<CheckBox>(form, "txtCach_tinh_thue"));
            Assert.Equal(9m, Line(0, "thue"));
            Click(Find<CheckBox>(form, "txtLoai_gia"));
            Assert.Equal(82m, Line(0, "tien_nt0"));
            Click(Find<CheckBox>(form, "txbHide_col_yn"));
            // The hide box was clicked, and afterwards the gia_nt0 column is visible.
            Assert.True(vl.ListGridDetails[0].Cols["gia_nt0"].Visible);
        }

        [Fact]
        public void AForeignCurrencyShowsTheLocalColumnsAndANewRateReconvertsThem()
        {
            NewVoucher();
            vl.drvPh["ma_nt"] = "USD";
            Assert.True(vl.txtTy_Gia.Enabled);
            Assert.True(vl.ListGridDetails[0].Cols["tien0"].Visible);
            Assert.True(vl.ListGridDetails[2].Cols["tien_ck"].Visible);
            vl.txtTy_Gia.Value = 24000m;
            // Raises Validated through reflection, as leaving the rate box would, so the lines are
            // reconverted.
            typeof(Control).GetMethod("OnValidated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vl.txtTy_Gia, new object[] { EventArgs.Empty });
            // 1 × 100 × 24000 = 2,400,000 and 3 × 300 × 24000 = 21,600,000, which add up to the
            // 24,000,000 header total.
            Assert.Equal(new[] { 2400000m, 21600000m }, new[] { Line(0, "tien_mua"), Line(1, "tien_mua") });
            Assert.Equal(24000000m, Header("t_tien0"));
        }

        // A chosen item takes the tax code of its price, and a unit with no conversion entry counts
        // as 1 in the base quantity.
        [Fact]
        public void AChosenItemTakesTheTaxOfItsPriceAndItsBaseQuantity()
        {
            // VT02's price row gets tax code 05, and VT01 loses its KG conversion. The finally
            // block restores both.
            Public.cn.SQLExecuteNonQuery("UPDATE dmgiabanct SET ma_thue = '05' WHERE ma_vt = 'VT02' AND ma_nt = 'VND' AND ma_kh = '';" +
                "DELETE FROM dmqddvt WHERE ma_vt = 'VT01' AND dvt = 'KG'");
            try
            {
                NewVoucher();
                Type(vl.ListGridDetails[0], 0, "ma_vt", "VT02");
                Type(vl.ListGridDetails[0], 1, "ma_vt", "VT01");
                Assert.Equal("05", vl.ListDataViews[1][0]["ma_thue"]);
                Assert.Equal(5m, Line(0, "thue_suat"));
                Assert.Equal(3m, Line(1, "so_luong1"));
            }
            finally
            {
                Public.cn.SQLExecuteNonQuery("UPDATE dmgiabanct SET ma_thue = '10' WHERE ma_vt = 'VT02' AND ma_nt = 'VND' AND ma_kh = '';" +
                    "INSERT INTO dmqddvt (ma_vt, dvt, he_so) VALUES ('VT01', 'KG', 1)");
            }
        }

        // A rate typed for the second discount is taken on the amount after the first, the base the
        // line is then marked with.
        [Fact]
        public void ASecondDiscountRateIsTakenAfterTheFirstDiscount()
        {
            NewVoucher();
            Type(vl.ListGridDetails[0], 1, "ma_ck", "CK05");
            Type(vl.ListGridDetails[0], 1, "pt_ck4", "20");
            Assert.Equal(45m, Line(1, "ck_nt"));
            Assert.Equal(171m, Line(1, "ck_nt4"));
            Assert.Equal("2", vl.ListDataViews[1][1]["dvt_ck4"]);
        }

        [Fact]
        public void AScannedBarcodeFillsTheItem()
        {
            New();
            // The scanned code fills in both the item and its unit.
            Type(vl.ListGridDetails[0], 0, "part_no", "8934567000012");
            Assert.Equal("VT02", vl.ListDataViews[1][0]["ma_vt"]);
            Assert.Equal("CAI", vl.ListDataViews[1][0]["dvt"]);
        }

        [Fact]
        public void ALineOfAnOrderKeepsItsItemAndWarnsPastItsDeliveryPlan()
        {
            New();
            Type(vl.ListGridDetails[0], 0, "ma_vt", "VT01");
            DataRowView line = vl.ListDataViews[1][0];
            // These fields link the line to an order line, after which its item can no longer be
            // changed.
            line["stt_rec_po1"] = "PO10000000001";
            line["ln_po1"] = 1;
            line["ln_po12"] = 1;
            Type(vl.ListGridDetails[0], 0, "ma_vt", "VT03");
            Assert.Equal("VT01", line["ma_vt"]);
            Type(vl.ListGridDetails[0], 0, "so_luong", "400");
            string said = null;
            // The message handler is queued only before the quantity of 600.
            When(box => { said = box.Text; box.Close(); });
            Type(vl.ListGridDetails[0], 0, "so_luong", "600");
            Assert.NotNull(said);
        }
    }
}
