/*
 * A data-entry form for vouchers: a header spread over tabs, totals fields, and detail grids that
 * voucherlib builds. When the form loads, it attaches its own handlers to three of those grids.
 * Deleting a row in the first grid runs two steps. First, before the row goes, it calls
 * DeleteItemSeri and DeleteBatchNo with the row's ln value. Then, after the row is gone, it
 * recalculates every row and refreshes the totals. Static fields hold defaults and import tables
 * that every instance of this form shares.
 */
using System.Data;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Forms;
using voucherlib;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using FA.Form.Control;
using FA.Global;
using FA.Form;
using polib;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Reflection.Emit;
using System.Security.Cryptography;

using auditamount;

namespace voucher
{
    public partial class voucher : FAForm
    {
        /// <summary>
        /// Static, so one copy is shared by every open voucher form; assigning it from one form
        /// changes what all the others see.
        /// </summary>
        public static solib.VoucherDefault Defaults;
        public static DataSet ImportDataSet;
        public static DataTable dtImp, ImportOrderTable, dtImp2, dtImp3;
        public static DataView ImportView, ImportDetailView, ImportDiscountView, ImportChargeView;
        public static FAGrid gridLookUpCt;
        public static frmList formMain;
        public static MultiColumnDictionary dvt_ck_map;

        FATabControl tabCt;

        private TabPage tabPageCt;

        private FATextBoxPadL txtSo_Ct;

        private FADateTime txtNgay_Lct;

        private FADateTime txtNgay_Ct;

        private FATextBox txtMa_Nt;

        private FANumericTyGia txtTy_Gia;

        private FAGroupBox grpGrid;

        private FATextBox txtOng_Ba;

        private FATextBox txtDien_Giai;

        private FATextBox txtMa_Nx;

        private FALabel txtTen_Nx;

        /// <summary>
        /// These initializers run when the form is constructed, before the constructor body. The
        /// options are therefore read once per form, and a later change to them is not seen by a
        /// form that is already open.
        /// </summary>
        private int static_cach_tinh_gv = Options.Int("M_THUE_GV");
        private int static_cach_tinh_ck = Options.Int("M_CK_GV");

        private TabPage tabPageCp;
        private FANumericTien txtT_Tien0;
        private FANumericTienNt txtT_Tien_Nt0;
        private FANumericTien txtT_Cp;
        private FANumericTienNt txtT_Cp_Nt;
        private FANumericTien txtT_Tt;
        private FANumericTienNt txtT_Tt_Nt;
        private FANumericSoLuong txtT_So_Luong;
        private FALabel faLabel12;
        private FALabel faLabel14;
        private FALabel faLabel16;
        public FATextBox txtMa_Kh;
        private FATabControl tabPh;
        private TabPage tabpagePh_page0;
        private FALabel faLabel24;
        private FALabel txtTen_nvbh;
        public FATextBox txtMa_nvbh;
        private FALabel faLabel19;
        private FATextBox txtDia_chi;
        private FALabel txtTen_Kh;
        private FALabel faLabel20;
        private FALabel faLabel21;
        private FALabel faLabel22;
        private FALabel faLabel23;
        private FALabel faLabel25;
        private FALabel faLabel26;
        private FALabel faLabel27;
        private FALabel faLabel28;
        private FALabel faLabel29;
        private FALabel faLabel30;
        private TabPage tabpagePh_page1;
        public FATextBox txtMa_kh2;
        private FATextBox txtDia_chi2;
        private FALabel faLabel31;
        private FATextBox txtMa_httt;
        private FALabel faLabel32;
        private FALabel faLabel33;
        private FALabel faLabel34;
        private FALabel faLabel35;
        private FADateTime txtNgay_tt_ck;
        private FALabel faLabel36;
        private FALabel txtTen_kh2;
        private FANumericHeSo txtPt_tt_ck;
        private FATextBox txtOng_ba2;
        private FALabel faLabel37;
        private FALabel faLabel38;
        private FADateTime txtNgay_tt;
        private FALabel faLabel39;
        private FATextBox txtMa_tt;
        private FATextBox txtMa_So_Thue2;
        private TabPage tabpagePh_page2;
        private FALabel faLabel40;
        private FADateTime txtNgay_Nh;
        private FADateTimeFormula txtThoi_gian_ch;
        private FALabel faLabel41;
        private FALabel faLabel42;
        private FADateTime txtNgay_de_nghi_nh;
        private FATextBox txtMa_kho;
        private FALabel faLabel43;
        private FALabel faLabel44;
        private FADateTime txtNgay_hua_nh;
        private FATextBox txtMa_htvc;
        private FALabel faLabel45;
        private FATextBox txtOng_ba3;
        private FALabel faLabel46;
        private FALabel faLabel47;
        private FATextBox txtDia_chi3;
        private FALabel lblT_Tien;
        private FANumericTien txtT_Tien;
        private FANumericTienNt txtT_Tien_Nt;
        private FANumericTien txtT_thue;
        private FANumericTienNt txtT_thue_nt;
        private FALabel faLabel5;
        private FALabel faLabel6;
        private FANumericTien txtT_ck;
        private FANumericTienNt txtT_ck_nt;
        private FALabel txtTen_gd;
        private FALabel faLabel3;
        private FACheckBox txbHide_col_yn;
        private FACheckBox txtCach_tinh_thue;
        private TabPage tabPageCk;
        private FACheckBox txtCach_tinh_ck;
        private FALabel faLabel4;
        private FATextBox txtDien_Giai2;

        /// <summary>
        /// Created in their initializers, so these two grids exist even when InitializeComponent is
        /// skipped.
        /// </summary>
        public FAGrid gridCharge = new FAGrid();
        public FAGrid gridImport = new FAGrid();
        // tien mua
        private FANumericTienNt txtT_tien_mua_nt;
        private FANumericTien txtT_tien_mua;
        private FALabel faLabel7;
        private FALabel faLabel8;
        private FACheckBox txtCach_tinh_gv;
        private FATextBox txtMa_dvcs;
        private FALabel faLabel15;
        private FALabel faLabel9;
        private FANumericTien txtT_Nk;
        private FANumericTienNt txtT_Nk_Nt;
        private FACheckBox txtLoai_gia;

        private FALabel txtTen_httt;
        private FALabel txtTen_tt;
        public FANumeric txtMa_Gd;
        public FACombo cboAction, txtStatus, txtMa_bang_gia;
        private System.ComponentModel.IContainer components = null;
        private TabPage tabpagePh_page3;
        private FALabel faLabel1;
        private FATextBox txtghi_chu_ncc;

        public voucher()
        {
            // When MainApp.IsInitComponent is true, the designer setup does not run. Every control
            // field stays null except those that have initializers.
            if (!MainApp.IsInitComponent)
            {
                this.InitializeComponent();
            }
        }

        /// <summary>
        /// Only refreshes the totals; unlike the first detail grid, no per-row recalculation is
        /// done here.
        /// </summary>
        void GridGt_AfterDeleteRow(object sender, RowColEventArgs e)
        {
            UpdateTotal();
        }

        void GridCt_BeforeDeleteRow(object sender, RowColEventArgs e)
        {
            try
            {
                // The row is still in the grid at this point, so its bound DataRowView can be
                // read. Any exception in this block is swallowed, so the row is still deleted if
                // the cleanup fails.
                FAGrid g = sender as FAGrid;
                DataRowView dr = g.Rows[e.Row].DataSource as DataRowView;
                // Public.Get_Int converts the row's ln value, and that one id is passed to both
                // cleanup calls so they act on the same line.
                int line_id = Public.Get_Int(dr["ln"]);
                DeleteItemSeri(line_id);
                DeleteBatchNo(line_id);
            }
            catch { }
        }

        void GridCt_AfterDeleteRow(object sender, RowColEventArgs e)
        {
            // Every row is recalculated first, so UpdateTotal then sums values that are already up
            // to date.
            ReCalAllOnRows();
            UpdateTotal();
        }

        /// <summary>
        /// The detail grids are made by voucherlib before the form is shown; their edit and
        /// delete events are joined to this form's handlers here.
        /// </summary>
        void voucher_Load(object sender, System.EventArgs e)
        {
            // Needs ListGridDetails to hold at least three grids; with fewer, indexing throws an
            // IndexOutOfRangeException.
            FAGrid[] grids = voucherlib.voucherlib.ListGridDetails;
            // Only the first grid gets both before and after handlers for editing and deleting.
            // The other two get only after handlers, so the ln-based cleanup runs only for deletes
            // in the first grid.
            grids[0].BeforeEdit += GridCt_BeforeEdit;
            grids[0].AfterEdit += GridCt_AfterEdit;
            grids[0].BeforeDeleteRow += GridCt_BeforeDeleteRow;
            grids[0].AfterDeleteRow += GridCt_AfterDeleteRow;
            // Edits or deletes in the second grid go to the GridCp handlers.
            grids[1].AfterEdit += GridCp_AfterEdit;
            grids[1].AfterDeleteRow += GridCp_AfterDeleteRow;
            // Edits or deletes in the third grid go to the GridCk handlers.
            grids[2].AfterEdit += GridCk_AfterEdit;
            grids[2].AfterDeleteRow += GridCk_AfterDeleteRow;
        }
    }
}
