/*
 * Tests serial numbers, lots and the stock and transfer tools on receipt forms opened per test.
 * NewVoucher types one line through Type. OnDialog queues an answer for the serial or lot dialog
 * that the next call shows modally. Results are read back from the database with Rows. Vouchers
 * the tests save are removed again by Forget. The tool tests read tools.log under AppPath, which
 * ClearTools deletes beforehand.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FA.Form.Control;
using FA.Global;
using Xunit;
using V = voucherlib.voucherlib;

namespace tests
{
    // Serial numbers, lots and the suite's other programs, through the receipt form set up as MainApp does.
    [Collection("db")]
    public class SerialTests : VoucherForm
    {
        // A new voucher of supplier NCC01 with one line typed into the lines grid.
        static void NewVoucher(string ma_vt, string ma_kho, string so_luong)
        {
            Run(0);
            voucher.voucher frm = (voucher.voucher)V.frmVoucher;
            // Focus goes to the supplier box first and then to the grid, so the box is left as a
            // user leaves it. The assert checks that the header row took the supplier.
            frm.txtMa_Kh.Focus();
            frm.txtMa_Kh.Value = "NCC01";
            FAGrid grid = V.ListGridDetails[0];
            grid.Focus();
            Assert.Equal("NCC01", V.drvPh["ma_kh"]);
            DataGridView view = (DataGridView)grid.Controls[0];
            // OnKeyDown is protected, so a Down key is raised on the inner grid through reflection
            // to give a line to type into.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { new KeyEventArgs(Keys.Down) });
            Type("ma_vt", ma_vt);
            Type("ma_kho", ma_kho);
            Type("so_luong", so_luong);
        }

        static void Type(string field, string text)
        {
            FAGrid grid = V.ListGridDetails[0];
            DataGridView view = (DataGridView)grid.Controls[0];
            // Matches the column name exactly, case included, on the grid's current row.
            grid.Select(grid.Row, Enumerable.Range(0, grid.Cols.Count).First(i => grid.Cols[i].Name == field));
            view.BeginEdit(true);
            // Assumes the cell is editable. Otherwise EditingControl is null and this line throws.
            view.EditingControl.Text = text;
            view.EndEdit();
        }

        static bool Save(voucher.voucher frm)
        {
            // Commits the pending line edit to its table before Save, so the last typed value is
            // included.
            frm.BindingContext[V.ListDataViews[1]].EndCurrentEdit();
            return frm.Save();
        }

        // Runs answer on the serial or lot dialog once it is shown (modally) by what follows.
        void OnDialog(Action<MgSerial.DetailForm, DataView> answer)
        {
            // A lot dialog takes its rows from MgBatch.frmDetail.dvCt, any other dialog from
            // MgSerial.frmDetail.dvCt. The cast requires both kinds to be MgSerial.DetailForm.
            When(f => answer((MgSerial.DetailForm)f, f is MgBatch.frmDetail ? MgBatch.frmDetail.dvCt : MgSerial.frmDetail.dvCt));
        }

        // Button 0 is OK, 1 Cancel.
        static void Press(Form f, int button)
        {
            ((Button)f.Controls.OfType<Panel>().First().Controls[button]).PerformClick();
        }

        static DataRow AddRow(DataView rows, string field, object value)
        {
            DataRow dr = rows.Table.NewRow();
            dr[field] = value;
            rows.Table.Rows.Add(dr);
            return dr;
        }

        static void Call(voucher.voucher frm, string name)
        {
            // Invokes a non-public handler of the form by name, with a null sender and empty event
            // arguments.
            typeof(voucher.voucher).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frm, new object[] { null, EventArgs.Empty });
        }

        static object[] Rows(string sql, string stt_rec)
        {
            DataTable dt = new DataTable();
            using (Npgsql.NpgsqlCommand cmd = new Npgsql.NpgsqlCommand(sql, Public.cn))
            {
                // A null stt_rec is sent as DBNull.
                cmd.Parameters.AddWithValue("stt_rec", (object)stt_rec ?? DBNull.Value);
                new Npgsql.NpgsqlDataAdapter(cmd).Fill(dt);
            }
            // Flattens every row's values into one array, row after row, so asserts list each
            // row's columns in turn.
            return dt.Rows.Cast<DataRow>().SelectMany(r => r.ItemArray).ToArray();
        }

        // Takes back a voucher a test saved, so the shared database stays as seeded for the other tests.
        static void Forget(string stt_rec)
        {
            foreach (string table in new string[] { "ph77", "ct77", "ctserial", "ctlo", "ct70" })
            {
                // Also used for statements that return no rows, giving an empty array.
                Rows("DELETE FROM " + table + " WHERE stt_rec = @stt_rec", stt_rec);
            }
            // Sets the PR1 number counter back to the highest number still in ph77.
            Rows("UPDATE dmct SET so_ct = (SELECT max(trim(so_ct)::int) FROM ph77 WHERE ma_ct = 'PR1') WHERE ma_ct = 'PR1'", null);
        }

        static string Tools()
        {
            string log = Path.Combine(Public.AppPath, "tools.log");
            return File.Exists(log) ? File.ReadAllText(log) : "";
        }

        static void ClearTools()
        {
            File.Delete(Path.Combine(Public.AppPath, "tools.log"));
        }

        [Fact]
        public void SerialNumbersTypedForASerialLineAreSavedAndShownAgain()
        {
            string stt_rec;
            using (voucher.voucher frm = Open())
            {
                NewVoucher("VT04", "K02", "2");
                // Two serial numbers for the quantity of 2, then OK.
                OnDialog((f, rows) => { AddRow(rows, "so_seri_vt", "SN-T1"); AddRow(rows, "so_seri_vt", "SN-T2"); Press(f, 0); });
                Call(frm, "ShowDetailSerial");
                Assert.True(Save(frm));
                stt_rec = V.curVoucherID;
            }
            // One row per serial, each with quantity 1, in ln order.
            Assert.Equal(new object[] { "SN-T1", "VT04", "K02", 1m, "SN-T2", "VT04", "K02", 1m },
                Rows("SELECT so_seri_vt, ma_vt, ma_kho, so_luong FROM ctserial WHERE stt_rec = @stt_rec ORDER BY ln", stt_rec));

            using (voucher.voucher frm = Open())
            {
                // Moves the header to the saved voucher by its stt_rec. First throws if the
                // voucher is not listed.
                V.cmPh.Position = Enumerable.Range(0, V.ListDataViews[0].Count).First(i => (string)V.ListDataViews[0][i]["stt_rec"] == stt_rec);
                string[] shown = null;
                OnDialog((f, rows) => { shown = rows.Cast<DataRowView>().Select(r => (string)r["so_seri_vt"]).ToArray(); Press(f, 1); });
                Call(frm, "ShowDetailSerial");
                Assert.Equal(new[] { "SN-T1", "SN-T2" }, shown);
            }
            Forget(stt_rec);
        }

        [Fact]
        public void SaveRefusesASerialLineWithoutItsSerialNumbers()
        {
            using (voucher.voucher frm = Open())
            {
                NewVoucher("VT04", "K02", "1");
                bool asked = false;
                OnDialog((f, rows) => { asked = true; Press(f, 1); });
                // Save must ask for the serials, fail once the dialog is cancelled, stay in mode
                // 'A' and write no header row.
                Assert.False(Save(frm));
                Assert.True(asked);
                Assert.Equal('A', V.M_MODE);
                Assert.Empty(Rows("SELECT 1 FROM ph77 WHERE stt_rec = @stt_rec", V.curVoucherID));
            }
        }

        [Fact]
        public void ALotLineGetsItsLotRowAndTheLotsEnteredAreSaved()
        {
            using (voucher.voucher frm = Open())
            {
                NewVoucher("VT05", "K01", "10");
                // The lot row already exists before saving and carries the line's item and its 10.
                DataRow[] lot = V.dsVoucher.Tables["ctlo"].Select("stt_rec = '" + V.curVoucherID + "'");
                Assert.Equal(new object[] { "VT05", 10m }, new[] { lot.Single()["ma_vt"], lot.Single()["so_luong"] });

                OnDialog((f, rows) =>
                {
                    rows[0]["ma_lo"] = "L-A";
                    rows[0]["so_luong"] = 6m;
                    AddRow(rows, "ma_lo", "L-B");
                    Press(f, 0);
                });
                Assert.True(Save(frm));
                // L-B gets the remaining 10 − 6 = 4, and both lots take the line's warehouse K01.
                Assert.Equal(new object[] { "L-A", 6m, "K01", "L-B", 4m, "K01" },
                    Rows("SELECT ma_lo, so_luong, ma_kho FROM ctlo WHERE stt_rec = @stt_rec ORDER BY ln", V.curVoucherID));
                Forget(V.curVoucherID);
            }
        }

        [Fact]
        public void AStockCommandStartsTheToolWithTheCurrentLinesItemWarehouseAndDate()
        {
            using (voucher.voucher frm = Open())
            {
                ClearTools();
                V.cmPh.Position = 0;
                // Grid row 2 is the second line, since line rows start at 1.
                V.ListGridDetails[0].Select(2, 1);
                DataRowView line = (DataRowView)V.ListGridDetails[0].Rows[2].DataSource;
                // The expected command line: item, warehouse, then the header date as yyyyMMdd.
                string expected = string.Format("insd5.exe {0} {1} {2:yyyyMMdd}", line["ma_vt"], line["ma_kho"], V.drvPh["ngay_ct"]);
                frm.ItemAvailabilityByPeriod();
                // Polls up to 100 times, 100 ms apart (about 10 s), for the tool's entry in the
                // log.
                for (int i = 0; i < 100 && !Tools().Contains(expected); i++) System.Threading.Thread.Sleep(100);
                Assert.Contains(expected, Tools());
            }
        }

        [Fact]
        public void TransferStartsTheTransferToolForTheSavedVoucherAndWaitsForIt()
        {
            using (voucher.voucher frm = Open())
            {
                ClearTools();
                V.cmPh.Position = 0;
                frm.VoucherTransfer();
                // Read at once, without polling. The trailing space requires further arguments
                // after the voucher ID.
                Assert.Contains("smvouchertrans.exe " + V.curVoucherID + " ", Tools());
            }
        }
    }
}
