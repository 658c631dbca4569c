/*
 * Tests the printing side of the receipt form: reading amounts in words under both language
 * settings, the text preview, output of two copies to the print folder, and the price comparison
 * list. Each print call is preceded by a When handler that answers the print dialog it opens.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FA.Form;
using FA.Global;
using Xunit;
using vl = voucherlib.voucherlib;

namespace tests
{
    [Collection("db")]
    public class PrintTests : VoucherForm
    {
        [Fact]
        public void Num2Words_reads_amounts_in_Vietnamese_and_English()
        {
            // M_LAN is shared static state, so it is saved here and restored in finally.
            string lan = Public.M_LAN;
            try
            {
                Public.M_LAN = "V";
                Assert.Equal("Một triệu hai trăm năm mươi nghìn đồng", reportlib.Num2Words(1250000m));
                Assert.Equal("Mười lăm đồng", reportlib.Num2Words(15));
                Assert.Equal("Hai mươi mốt đồng", reportlib.Num2Words(21));
                Assert.Equal("Mười một đồng", reportlib.Num2Words(11));
                // A zero tens digit reads "linh", as in 105.
                Assert.Equal("Một trăm linh năm đồng", reportlib.Num2Words(105));
                // Zero hundreds inside a group read "không trăm", as in 2005000.
                Assert.Equal("Hai triệu không trăm linh năm nghìn đồng", reportlib.Num2Words(2005000));
                Assert.Equal("Một tỷ không trăm mười triệu đồng", reportlib.Num2Words(1010000000));
                // null reads as zero.
                Assert.Equal("Không đồng", reportlib.Num2Words(null));
                Public.M_LAN = "E";
                Assert.Equal("One million two hundred fifty thousand dong", reportlib.Num2Words(1250000m));
                // The decimal part is read digit by digit after "point": .05 becomes "zero five".
                Assert.Equal("Twenty-one point zero five dong", reportlib.Num2Words(21.05m));
            }
            finally
            {
                Public.M_LAN = lan;
            }
        }

        [Fact]
        public void Print_with_preview_shows_the_voucher_and_its_total_in_words()
        {
            using (voucher.voucher frm = Open())
            {
                DateTime ngay = (DateTime)vl.drvPh["ngay_ct"];
                // Answering Yes leads to the preview form below.
                When(p => ((print)p).DialogResult = DialogResult.Yes);
                frm.Print();
                // The preview is found by its form name among open forms, and its text is read
                // from its first control. It is closed before the asserts, so a failed assert does
                // not leave it open.
                Form preview = Application.OpenForms["TextReportPreview"];
                string text = preview.Controls[0].Text;
                preview.Close();
                Assert.Contains("title: PHIẾU NHẬP MUA HÀNG", text);
                Assert.Contains(string.Format("t_Date: Ngày {0} tháng {1} năm {2}", ngay.Day, ngay.Month, ngay.Year), text);
                // The number may be preceded by padding spaces, and the line may end with CRLF or
                // LF.
                Assert.Matches(@"t_Number: Số: +1\r?\n", text);
                Assert.Contains("f_ncc: NCC01 - Công ty CP Thép Việt", text);
                Assert.Contains("Thép tấm 2mm", text);
                Assert.Contains("Thùng carton 5 lớp", text);
                Assert.Contains("nTotal: 3,100,000", text);
                Assert.Contains("s_byword: Bằng chữ: Ba triệu một trăm nghìn đồng", text);
            }
        }

        [Fact]
        public void Print_with_two_copies_writes_two_copies()
        {
            using (voucher.voucher frm = Open())
            {
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "print");
                // Files from earlier runs are counted first, so the check is on exactly two new
                // files.
                int before = Directory.Exists(dir) ? Directory.GetFiles(dir).Length : 0;
                When(p =>
                {
                    ((print)p).txtSo_Lien.Value = 2;
                    p.DialogResult = DialogResult.OK;
                });
                frm.Print();
                // The two newest names are taken and then put back in ascending order, so
                // copies[0] is copy 1. This relies on file names sorting in the order they were
                // written.
                string[] copies = Directory.GetFiles(dir).OrderByDescending(f => f).Take(2).OrderBy(f => f).ToArray();
                Assert.Equal(before + 2, Directory.GetFiles(dir).Length);
                Assert.Contains("Liên 1/2", File.ReadAllText(copies[0]));
                Assert.Contains("Liên 2/2", File.ReadAllText(copies[1]));
                Assert.Contains("Thép tấm 2mm", File.ReadAllText(copies[1]));
            }
        }

        [Fact]
        public void Price_comparison_lists_each_line_with_its_prices_and_closes()
        {
            using (voucher.voucher frm = Open())
            {
                // The filter dialog is accepted through its "btnOk" button.
                When(f => ((Button)((voucher.frmDataFilter2)f).Controls["btnOk"]).PerformClick());
                frm.SoPriceCompare();
                DataRowView[] rows = frmList.dv.Cast<DataRowView>().ToArray();
                Assert.Equal(new[] { "VT01", "VT02" }, rows.Select(r => (string)r["ma_vt"]));
                Assert.Equal(new[] { 25000m, 12000m }, rows.Select(r => (decimal)r["gia_bang_gia"]));
                Assert.All(rows, r => Assert.Equal("01", r["ma_bang_gia"]));
                // A bare button with image index 5 is passed straight to the list's toolbar
                // handler. The test expects that to close the list.
                ToolBarButton close = new ToolBarButton { ImageIndex = 5 };
                frmList.toolbarButtonClickEventHandler(close, new ToolBarButtonClickEventArgs(close));
                Assert.False(frmList.FormList.Visible);
            }
        }
    }
}
