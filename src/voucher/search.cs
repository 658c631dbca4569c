/*
 * Lets the user filter the vouchers of the current voucher type and reloads the main voucher
 * screen with the result. search_Load fills defaults, lookups and combo lists and applies the
 * user's rights. cmdOk_Click turns each filled-in field into a SQL condition and runs the search
 * through the shared static state in voucherlib.voucherlib (boVoucher, dsVoucher, M_MODE), then
 * closes the form. Each condition comes from a template in the control's Tag, filled with the
 * entered value. Detail-line conditions are gathered separately and joined to the master filter as
 * an EXISTS subquery.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using FA.Form;
using FA.Form.Control;
using FA.Global;
using C1.Win.C1List;

namespace voucher
{
    public partial class search : FAForm
    {
        private FATabControl tabSearch;
        /// <summary>
        /// Both combos use "*" as the "no filter" choice; the OK handler skips a combo whose
        /// selected value is "*".
        /// </summary>
        private FACombo txtMa_gd, txtStatus;

        private TabPage pageDk;

        private FAButton cmdOk;

        private FAButton cmdCancel;

        private FAGroupBox faGroupBox3;

        private FAGroupBox faGroupBox2;

        private FAGroupBox faGroupBox1;

        private FATextBox txtMa_Vt;

        private FALabel faLabel7;

        private FATextBox txtMa_Kho;

        private FALabel faLabel6;

        private FALabel faLabel14;

        private FALabel faLabel13;

        private FATextBox txtMa_lo;

        private FATextBox txtTk_vt;

        private FALabel faLabel10;

        /// <summary>
        /// Holds "0" or "1" (Items "0|1", exact-list validation); "1" limits the search to vouchers
        /// of the current user.
        /// </summary>
        private FATextBox txtLoc_NSD;

        private FALabel faLabel9;

        private FATextBox txtSo_ct_qc1;

        private FALabel faLabel17;

        private FALabel faLabel16;

        private FATextBox txtMa_dvcs;

        private FALabel faLabel15;

        private FALabel lblTen_dvcs;

        private FALabel faLabel11;

        private FATextBox txtMa_Kh;

        private FALabel faLabel12;

        private FATextBox txtMa_Nt;

        private FALabel faLabel4;

        private FATextBox txtMa_Nx;

        private FANumericTien txtT_Tt2;

        private FANumericTien txtT_Tt1;

        private FALabel faLabel3;

        private FATextBox txtDien_Giai;

        private FADateTime txtNgay_ct2;

        private FADateTime txtNgay_Ct1;

        private FALabel faLabel5;

        private FALabel faLabel2;

        private FALabel faLabel8;

        private FATextBox txtSo_Ct2;

        private FATextBox txtSo_Ct1;

        private FALabel faLabel1;

        private FATextBox txtSo_ct_hda;

        private FATextBox txtSo_dh;

        private FATextBox txtSo_ct;

        private FALabel faLabel18;

        private FALabel faLabel19;

        private FATextBox txtSo_ct_pxc;

        private FALabel faLabel20;

        private FATextBox txtMa_nvbh;

        private FALabel faLabel21;

        /// <summary>
        /// Designer container, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public search()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Doubles every single quote so the value stays inside the quoted SQL literal it is
        /// formatted into; for example a'b becomes a''b. Null or non-string input goes through
        /// Public.Get_String first.
        /// </summary>
        private static string SqlText(object value)
        {
            return Public.Get_String(value).Replace("'", "''");
        }

        /// <summary>
        /// Builds the master filter step by step: fixed status and voucher-type terms, branch
        /// rights, then one condition per non-empty field. For each field, the SQL template is the
        /// second '#'-separated piece of the control's Tag, filled by string.Format. For example,
        /// txtSo_ct's Tag "Master# AND so_ct LIKE '%{0}%'#" with input 12 adds " AND so_ct LIKE
        /// '%12%'".
        /// </summary>
        private void cmdOk_Click(object sender, EventArgs e)
        {
            string lstBranch = SmRightsLib.VoucherRights.GetBranchRights();
            string masterWhere = string.Format("status <> '*'   AND ma_ct = '{0}'", voucherlib.voucherlib.Ma_Ct);

            if (Public.Get_String(txtMa_dvcs.Value) != "")
            {
                masterWhere += string.Format(Strings.GetWordNum(Public.Get_String(txtMa_dvcs.Tag), 2, '#'), SqlText(txtMa_dvcs.Value));
            }
            // With or without a unit entered, the search is limited to the units the user has
            // rights to, never to every unit.
            masterWhere += string.Format(" AND inlist(ma_dvcs,'{0}')", lstBranch);
            // A non-admin user without read rights always reaches this with "1", because
            // search_Load forces the value and disables the box.
            if (Public.Get_String(txtLoc_NSD.Value) == "1")
            {
                masterWhere += string.Format(" AND user_id0 = {0}", FA.Global.Session.CurrUserId);
            }

            // Combo ids are loaded as one-character strings but sent as an integer, matching the
            // unquoted "ma_gd = {0}" template.
            if (Public.Get_String(txtMa_gd.SelectedValue) != "*")
            {
                masterWhere += string.Format(Strings.GetWordNum(Public.Get_String(txtMa_gd.Tag), 2, '#'), Public.Get_Int(txtMa_gd.SelectedValue));
            }

            if (Public.Get_String(txtStatus.SelectedValue) != "*")
            {
                masterWhere += string.Format(Strings.GetWordNum(Public.Get_String(txtStatus.Tag), 2, '#'), Public.Get_String(txtStatus.SelectedValue));
            }

            // Width of the so_ct column, used by the from/to number templates. Both sides are
            // lpad-ed to this width so numbers compare right-aligned. With width 10, "99" and
            // "100" become "        99" and "       100", so 99 sorts below 100, while a plain
            // string comparison would put "99" above "100".
            int soCtLength = Public.Get_Int(Sql.GetValue(Public.cn, "columns", "length", "trim(column_name) = 'so_ct'"));
            if (Public.Get_String(txtSo_ct.Value) != "")
            {
                masterWhere += string.Format(Strings.GetWordNum(Public.Get_String(txtSo_ct.Tag), 2, '#'), SqlText(txtSo_ct.Value));
            }
            if (Public.Get_String(txtSo_Ct1.Value) != "")
            {
                // The lpad templates use two placeholders: {0} is soCtLength and {1} is the
                // escaped number.
                masterWhere += string.Format(Strings.GetWordNum(Public.Get_String(txtSo_Ct1.Tag), 2, '#'), soCtLength, SqlText(txtSo_Ct1.Value));
            }
            if (Public.Get_String(txtSo_Ct2.Value) != "")
            {
                masterWhere += string.Format(Strings.GetWordNum(Public.Get_String(txtSo_Ct2.Tag), 2, '#'), soCtLength, SqlText(txtSo_Ct2.Value));
            }
            // An empty date control yields Public.GetEmptyDate(), which means no bound. A set date
            // is formatted with Convert_to_en_US before it goes into the quoted template.
            if (Public.Get_DateTime(txtNgay_Ct1.Value) != Public.GetEmptyDate())
            {
                masterWhere += string.Format(Strings.GetWordNum(Public.Get_String(txtNgay_Ct1.Tag), 2, '#'), Public.Convert_to_en_US(txtNgay_Ct1.Value));
            }
            if (Public.Get_DateTime(txtNgay_ct2.Value) != Public.GetEmptyDate())
            {
                masterWhere += string.Format(Strings.GetWordNum(Public.Get_String(txtNgay_ct2.Tag), 2, '#'), Public.Convert_to_en_US(txtNgay_ct2.Value));
            }
            // Zero means "no bound", so an amount range cannot start or end at exactly 0.
            if (Public.Get_Decimal(txtT_Tt1.Value) != 0)
            {
                masterWhere += string.Format(Strings.GetWordNum(Public.Get_String(txtT_Tt1.Tag), 2, '#'), Public.Get_String(txtT_Tt1.Value));
            }
            if (Public.Get_Decimal(txtT_Tt2.Value) != 0)
            {
                masterWhere += string.Format(Strings.GetWordNum(Public.Get_String(txtT_Tt2.Tag), 2, '#'), Public.Get_String(txtT_Tt2.Value));
            }
            if (Public.Get_String(txtMa_Nt.Value) != "")
            {
                masterWhere += string.Format(Strings.GetWordNum(Public.Get_String(txtMa_Nt.Tag), 2, '#'), SqlText(txtMa_Nt.Value));
            }
            if (Public.Get_String(txtMa_Nx.Value) != "")
            {
                masterWhere += string.Format(Strings.GetWordNum(Public.Get_String(txtMa_Nx.Tag), 2, '#'), SqlText(txtMa_Nx.Value));
            }
            if (Public.Get_String(txtMa_Kh.Value) != "")
            {
                masterWhere += string.Format(Strings.GetWordNum(Public.Get_String(txtMa_Kh.Tag), 2, '#'), SqlText(txtMa_Kh.Value));
            }
            if (Public.Get_String(txtMa_nvbh.Value) != "")
            {
                masterWhere += string.Format(Strings.GetWordNum(Public.Get_String(txtMa_nvbh.Tag), 2, '#'), SqlText(txtMa_nvbh.Value));
            }
            if (Public.Get_String(txtDien_Giai.Value) != "")
            {
                masterWhere += string.Format(Strings.GetWordNum(Public.Get_String(txtDien_Giai.Tag), 2, '#'), SqlText(txtDien_Giai.Value));
            }

            // "1=1" is a neutral seed that detail conditions append " AND ..." to. The check below
            // compares against it to tell whether any detail field was filled.
            string detailWhere = "1=1";
            if (Public.Get_String(txtMa_Vt.Value) != "")
            {
                detailWhere += string.Format(Strings.GetWordNum(Public.Get_String(txtMa_Vt.Tag), 2, '#'), SqlText(txtMa_Vt.Value));
            }
            if (Public.Get_String(txtTk_vt.Value) != "")
            {
                detailWhere += string.Format(Strings.GetWordNum(Public.Get_String(txtTk_vt.Tag), 2, '#'), SqlText(txtTk_vt.Value));
            }
            if (Public.Get_String(txtMa_lo.Value) != "")
            {
                detailWhere += string.Format(Strings.GetWordNum(Public.Get_String(txtMa_lo.Tag), 2, '#'), SqlText(txtMa_lo.Value));
            }
            if (Public.Get_String(txtMa_Kho.Value) != "")
            {
                detailWhere += string.Format(Strings.GetWordNum(Public.Get_String(txtMa_Kho.Tag), 2, '#'), SqlText(txtMa_Kho.Value));
            }
            if (Public.Get_String(txtSo_ct_qc1.Value) != "")
            {
                detailWhere += string.Format(Strings.GetWordNum(Public.Get_String(txtSo_ct_qc1.Tag), 2, '#'), SqlText(txtSo_ct_qc1.Value));
            }
            if (Public.Get_String(txtSo_ct_pxc.Value) != "")
            {
                detailWhere += string.Format(Strings.GetWordNum(Public.Get_String(txtSo_ct_pxc.Tag), 2, '#'), SqlText(txtSo_ct_pxc.Value));
            }
            if (Public.Get_String(txtSo_dh.Value) != "")
            {
                detailWhere += string.Format(Strings.GetWordNum(Public.Get_String(txtSo_dh.Tag), 2, '#'), SqlText(txtSo_dh.Value));
            }
            if (Public.Get_String(txtSo_ct_hda.Value) != "")
            {
                detailWhere += string.Format(Strings.GetWordNum(Public.Get_String(txtSo_ct_hda.Tag), 2, '#'), SqlText(txtSo_ct_hda.Value));
            }
            // Detail filters restrict master rows through an EXISTS on the detail table M_Ct,
            // joined by stt_rec to the master table M_Ph. Without any detail filter, the subquery
            // is left out entirely.
            if (detailWhere.Trim() != "1=1")
            {
                masterWhere += string.Format(" AND exists (select 1 from {0} where stt_rec = {1}.stt_rec and {2})", voucherlib.voucherlib.boDmct.M_Ct, voucherlib.voucherlib.boDmct.M_Ph, detailWhere);
            }

            // The current filter and First are saved before the new values are applied, so a
            // search that finds nothing can put back the previous state.
            string phWhere = voucherlib.voucherlib.boVoucher.PhWhere;
            int first = voucherlib.voucherlib.boVoucher.First;
            string ctWhere = voucherlib.voucherlib.boVoucher.CtWhere;
            voucherlib.voucherlib.boVoucher.PhWhere = voucherlib.voucherlib.GetPhWhere(masterWhere);
            // First is set to -1 only for this read; it is restored on an empty result and
            // otherwise left at -1.
            voucherlib.voucherlib.boVoucher.First = -1;
            voucherlib.voucherlib.boVoucher.CtWhere = detailWhere;
            DataSet dataSet = voucherlib.voucherlib.boVoucher.ReadData();
            // With no matching rows, the message is shown and the old PhWhere, First and CtWhere
            // are restored. The previous dataset in dsVoucher is kept untouched.
            if (voucherlib.voucherlib.boVoucher.AffectedRecords < 1L)
            {
                Msg.Alert(SysMessage.Str("017"), Text);
                voucherlib.voucherlib.boVoucher.PhWhere = phWhere;
                voucherlib.voucherlib.boVoucher.First = first;
                voucherlib.voucherlib.boVoucher.CtWhere = ctWhere;
            }
            else
            {
                // The new dataset replaces the shared one. It must be initialised and rebound
                // before the list count is read on the next lines.
                voucherlib.voucherlib.dsVoucher = dataSet;
                voucherlib.voucherlib.VoucherInit(false);
                voucherlib.voucherlib.SetDBindings();
                // With several master rows, View() is called. With a single row, the
                // position-changed handler is invoked directly with null arguments to show that
                // voucher.
                if (voucherlib.voucherlib.ListDataViews[0].Count > 1)
                {
                    voucherlib.voucherlib.View();
                }
                else
                {
                    voucherlib.voucherlib.cmPh_PositionChanged(null, null);
                }
            }
            // The mode is set to 'U' and the form is closed whether or not anything was found.
            voucherlib.voucherlib.M_MODE = 'U';
            Close();
        }

        /// <summary>
        /// Runs before the user can press OK. It sets the default unit and the current month as the
        /// date range, and limits the unit lookup to units the user has branch rights for. The two
        /// combos are filled from system tables in the session language: "V" reads
        /// ten_gd/statusname, "E" reads ten_gd2/statusname2. For any other language, the designer's
        /// single-entry lists stay in place. Users with neither read rights nor admin status are
        /// locked to their own vouchers.
        /// </summary>
        private void search_Load(object sender, EventArgs e)
        {
            txtMa_dvcs.Value = FA.Global.Session.DfUnit;
            string lstBranch = SmRightsLib.VoucherRights.GetBranchRights();
            string branchWhere = string.Format("inlist(ma_dvcs,'{0}')", lstBranch);
            new LookUpLib(txtMa_dvcs, lblTen_dvcs, false, true, branchWhere, "dmdvcs");
            new LookUpLib(txtMa_Nt, null, false, true, "dmnt");
            new LookUpLib(txtMa_Kh, null, false, true, "dmkh");
            new LookUpLib(txtMa_Nx, null, false, true, "dmtk");
            new LookUpLib(txtMa_Vt, null, false, true, "dmvt");
            new LookUpLib(txtTk_vt, null, false, true, "dmtk");
            new LookUpLib(txtMa_lo, null, false, true, "dmlo");
            new LookUpLib(txtMa_Kho, null, false, true, "dmkho2");
            new LookUpLib(txtMa_nvbh, null, false, true, "dmnvbh");
            txtNgay_Ct1.Value = GetFirstDayOfMonth(DateTime.Now);
            txtNgay_ct2.Value = GetLastDayOfMonth(DateTime.Now);

            string mLAN = Public.M_LAN;
            if (mLAN != null)
            {
                if (mLAN == "V")
                {
                    SoreportLib.Control.Init_Combobox(txtMa_gd, Public.syscn, "dmmagd", "select ma_gd::character varying(1) as id, ten_gd as name from dmmagd where ma_ct = '" + voucherlib.voucherlib.Ma_Ct + "' AND status = '1' ORDER BY ma_gd", "*");
                    SoreportLib.Control.Init_Combobox(txtStatus, Public.syscn, "dmttct", "select status as id, statusname as name from dmttct where ma_ct = '" + voucherlib.voucherlib.Ma_Ct + "' ORDER BY status", "*");

                }

                else if (mLAN == "E")
                {
                    SoreportLib.Control.Init_Combobox(txtMa_gd, Public.syscn, "dmmagd", "select ma_gd::character varying(1) as id, ten_gd2 as name from dmmagd where ma_ct = '" + voucherlib.voucherlib.Ma_Ct + "' AND status = '1' ORDER BY ma_gd", "*");
                    SoreportLib.Control.Init_Combobox(txtStatus, Public.syscn, "dmttct", "select status as id, statusname2 as name from dmttct where ma_ct = '" + voucherlib.voucherlib.Ma_Ct + "' ORDER BY status", "*");   
                }
            }

            if (FA.Global.Security.CheckRights("read") || FA.Global.Session.Is_Admin)
            {
                txtLoc_NSD.Enabled = true;
                return;
            }
            txtLoc_NSD.Value = "1";
            txtLoc_NSD.Enabled = false;
        }

        /// <summary>
        /// Moves one month forward, then back by the new day number. For Jan 31, AddMonths gives
        /// Feb 28 (or 29), minus 28 days gives Jan 31. For Mar 15, it goes Apr 15 then Mar 31. The
        /// time of day of the input is kept.
        /// </summary>
        public static DateTime GetLastDayOfMonth(DateTime dtInput)
        {
            DateTime result = dtInput;
            result = result.AddMonths(1);
            result = result.AddDays(-result.Day);
            return result;
        }

        /// <summary>
        /// Subtracts day-1 days, so the 15th minus 14 days is the 1st of the same month. The time
        /// of day is kept.
        /// </summary>
        public static DateTime GetFirstDayOfMonth(DateTime dtInput)
        {
            DateTime result = dtInput;
            result = result.AddDays(-result.Day + 1);
            return result;
        }

        /// <summary>
        /// Releases designer components when called with disposing true; the base form disposes the
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out three group boxes: header filters, detail-line filters, and user/status. Each
        /// filter control's Tag holds a "Master#...#" or "Detail#...#" template read by
        /// cmdOk_Click; the handler, not the prefix, decides which filter a field joins. Some
        /// fields are hidden here and are only added when they hold a value. Cancel uses
        /// DialogResult.Cancel and is the form's CancelButton. The Load handler is wired here.
        /// </summary>
        private void InitializeComponent()
        {
            FA.Form.Control.FAList fAList = new FA.Form.Control.FAList();
            FA.Form.Control.FAList fAList2 = new FA.Form.Control.FAList();
            FA.Form.Control.FAList fAList3 = new FA.Form.Control.FAList();
            FA.Form.Control.FAList fAList4 = new FA.Form.Control.FAList();
            C1.Win.C1List.Style style1 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style2 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style3 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style4 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style5 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style6 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style7 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style8 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style9 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style10 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style11 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style12 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style13 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style14 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style15 = new C1.Win.C1List.Style();
            C1.Win.C1List.Style style16 = new C1.Win.C1List.Style();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(search));
            tabSearch = new FA.Form.Control.FATabControl();
            pageDk = new System.Windows.Forms.TabPage();
            faGroupBox3 = new FA.Form.Control.FAGroupBox();
            txtLoc_NSD = new FA.Form.Control.FATextBox();
            faLabel9 = new FA.Form.Control.FALabel();
            faLabel10 = new FA.Form.Control.FALabel();
            txtStatus = new FA.Form.Control.FACombo();
            faGroupBox2 = new FA.Form.Control.FAGroupBox();
            txtSo_ct_pxc = new FA.Form.Control.FATextBox();
            faLabel20 = new FA.Form.Control.FALabel();
            txtSo_ct_hda = new FA.Form.Control.FATextBox();
            txtSo_dh = new FA.Form.Control.FATextBox();
            faLabel16 = new FA.Form.Control.FALabel();
            txtSo_ct_qc1 = new FA.Form.Control.FATextBox();
            faLabel17 = new FA.Form.Control.FALabel();
            txtMa_Vt = new FA.Form.Control.FATextBox();
            txtTk_vt = new FA.Form.Control.FATextBox();
            txtMa_lo = new FA.Form.Control.FATextBox();
            faLabel13 = new FA.Form.Control.FALabel();
            faLabel11 = new FA.Form.Control.FALabel();
            faLabel14 = new FA.Form.Control.FALabel();
            faLabel6 = new FA.Form.Control.FALabel();
            txtMa_Kho = new FA.Form.Control.FATextBox();
            faLabel7 = new FA.Form.Control.FALabel();
            faGroupBox1 = new FA.Form.Control.FAGroupBox();
            txtMa_nvbh = new FA.Form.Control.FATextBox();
            faLabel21 = new FA.Form.Control.FALabel();
            faLabel19 = new FA.Form.Control.FALabel();
            txtMa_gd = new FA.Form.Control.FACombo();
            txtSo_ct = new FA.Form.Control.FATextBox();
            faLabel18 = new FA.Form.Control.FALabel();
            txtMa_dvcs = new FA.Form.Control.FATextBox();
            faLabel15 = new FA.Form.Control.FALabel();
            lblTen_dvcs = new FA.Form.Control.FALabel();
            txtMa_Kh = new FA.Form.Control.FATextBox();
            faLabel12 = new FA.Form.Control.FALabel();
            txtMa_Nt = new FA.Form.Control.FATextBox();
            faLabel4 = new FA.Form.Control.FALabel();
            txtMa_Nx = new FA.Form.Control.FATextBox();
            txtT_Tt2 = new FA.Form.Control.FANumericTien();
            txtT_Tt1 = new FA.Form.Control.FANumericTien();
            faLabel3 = new FA.Form.Control.FALabel();
            txtDien_Giai = new FA.Form.Control.FATextBox();
            txtNgay_ct2 = new FA.Form.Control.FADateTime();
            txtNgay_Ct1 = new FA.Form.Control.FADateTime();
            faLabel5 = new FA.Form.Control.FALabel();
            faLabel2 = new FA.Form.Control.FALabel();
            faLabel8 = new FA.Form.Control.FALabel();
            txtSo_Ct2 = new FA.Form.Control.FATextBox();
            txtSo_Ct1 = new FA.Form.Control.FATextBox();
            faLabel1 = new FA.Form.Control.FALabel();
            cmdOk = new FA.Form.Control.FAButton();
            cmdCancel = new FA.Form.Control.FAButton();
            tabSearch.SuspendLayout();
            pageDk.SuspendLayout();
            faGroupBox3.SuspendLayout();
            ((ISupportInitialize)txtLoc_NSD).BeginInit();
            ((ISupportInitialize)faLabel9).BeginInit();
            ((ISupportInitialize)faLabel10).BeginInit();
            ((ISupportInitialize)txtStatus).BeginInit();
            faGroupBox2.SuspendLayout();
            ((ISupportInitialize)txtSo_ct_pxc).BeginInit();
            ((ISupportInitialize)faLabel20).BeginInit();
            ((ISupportInitialize)txtSo_ct_hda).BeginInit();
            ((ISupportInitialize)txtSo_dh).BeginInit();
            ((ISupportInitialize)faLabel16).BeginInit();
            ((ISupportInitialize)txtSo_ct_qc1).BeginInit();
            ((ISupportInitialize)faLabel17).BeginInit();
            ((ISupportInitialize)txtMa_Vt).BeginInit();
            ((ISupportInitialize)txtTk_vt).BeginInit();
            ((ISupportInitialize)txtMa_lo).BeginInit();
            ((ISupportInitialize)faLabel13).BeginInit();
            ((ISupportInitialize)faLabel11).BeginInit();
            ((ISupportInitialize)faLabel14).BeginInit();
            ((ISupportInitialize)faLabel6).BeginInit();
            ((ISupportInitialize)txtMa_Kho).BeginInit();
            ((ISupportInitialize)faLabel7).BeginInit();
            faGroupBox1.SuspendLayout();
            ((ISupportInitialize)txtMa_nvbh).BeginInit();
            ((ISupportInitialize)faLabel21).BeginInit();
            ((ISupportInitialize)faLabel19).BeginInit();
            ((ISupportInitialize)txtMa_gd).BeginInit();
            ((ISupportInitialize)txtSo_ct).BeginInit();
            ((ISupportInitialize)faLabel18).BeginInit();
            ((ISupportInitialize)txtMa_dvcs).BeginInit();
            ((ISupportInitialize)faLabel15).BeginInit();
            ((ISupportInitialize)lblTen_dvcs).BeginInit();
            ((ISupportInitialize)txtMa_Kh).BeginInit();
            ((ISupportInitialize)faLabel12).BeginInit();
            ((ISupportInitialize)txtMa_Nt).BeginInit();
            ((ISupportInitialize)faLabel4).BeginInit();
            ((ISupportInitialize)txtMa_Nx).BeginInit();
            ((ISupportInitialize)txtT_Tt2).BeginInit();
            ((ISupportInitialize)txtT_Tt1).BeginInit();
            ((ISupportInitialize)faLabel3).BeginInit();
            ((ISupportInitialize)txtDien_Giai).BeginInit();
            ((ISupportInitialize)txtNgay_ct2).BeginInit();
            ((ISupportInitialize)txtNgay_Ct1).BeginInit();
            ((ISupportInitialize)faLabel5).BeginInit();
            ((ISupportInitialize)faLabel2).BeginInit();
            ((ISupportInitialize)faLabel8).BeginInit();
            ((ISupportInitialize)txtSo_Ct2).BeginInit();
            ((ISupportInitialize)txtSo_Ct1).BeginInit();
            ((ISupportInitialize)faLabel1).BeginInit();
            base.SuspendLayout();
            tabSearch.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tabSearch.Controls.Add(pageDk);
            tabSearch.Location = new System.Drawing.Point(0, 0);
            tabSearch.Name = "tabSearch";
            tabSearch.SelectedIndex = 0;
            tabSearch.Size = new System.Drawing.Size(526, 472);
            tabSearch.TabIndex = 0;
            pageDk.Controls.Add(faGroupBox3);
            pageDk.Controls.Add(faGroupBox2);
            pageDk.Controls.Add(faGroupBox1);
            pageDk.Location = new System.Drawing.Point(4, 22);
            pageDk.Name = "pageDk";
            pageDk.Padding = new System.Windows.Forms.Padding(3);
            pageDk.Size = new System.Drawing.Size(518, 446);
            pageDk.TabIndex = 0;
            pageDk.Tag = "#L=122#";
            pageDk.Text = "Dieu kien loc";
            pageDk.UseVisualStyleBackColor = true;
            faGroupBox3.Controls.Add(txtLoc_NSD);
            faGroupBox3.Controls.Add(faLabel9);
            faGroupBox3.Controls.Add(faLabel10);
            faGroupBox3.Controls.Add(txtStatus);
            faGroupBox3.Location = new System.Drawing.Point(6, 398);
            faGroupBox3.Name = "faGroupBox3";
            faGroupBox3.Size = new System.Drawing.Size(504, 42);
            faGroupBox3.TabIndex = 2;
            faGroupBox3.TabStop = false;
            txtLoc_NSD.AttachInGrid = false;
            txtLoc_NSD.BorderColor = System.Drawing.Color.Gray;
            txtLoc_NSD.Items = "0|1";
            txtLoc_NSD.Location = new System.Drawing.Point(121, 14);
            txtLoc_NSD.MaxLength = 1;
            txtLoc_NSD.Name = "txtLoc_NSD";
            txtLoc_NSD.OldValue = null;
            txtLoc_NSD.PostValidation.Validation = C1.Win.C1Input.PostValidationTypeEnum.PreValidation;
            txtLoc_NSD.PreValidation.Inherit = (C1.Win.C1Input.PreValidationInheritFlags)224;
            txtLoc_NSD.PreValidation.Validation = C1.Win.C1Input.PreValidationTypeEnum.ExactList;
            txtLoc_NSD.Size = new System.Drawing.Size(36, 20);
            txtLoc_NSD.TabIndex = 0;
            txtLoc_NSD.TabStop = false;
            txtLoc_NSD.Tag = null;
            txtLoc_NSD.Value = "0";
            faLabel9.AutoSize = true;
            faLabel9.Location = new System.Drawing.Point(13, 18);
            faLabel9.Name = "faLabel9";
            faLabel9.Size = new System.Drawing.Size(55, 15);
            faLabel9.TabIndex = 31;
            faLabel9.Tag = "#L=114#";
            faLabel9.Value = "Loc theo NSD (0/1)";
            faLabel10.AutoSize = true;
            faLabel10.Location = new System.Drawing.Point(181, 18);
            faLabel10.Name = "faLabel10";
            faLabel10.Size = new System.Drawing.Size(62, 15);
            faLabel10.TabIndex = 32;
            faLabel10.Tag = "#L=115#";
            faLabel10.Value = "Trang thai";
            txtStatus.AddItemSeparator = ';';
            txtStatus.Caption = "";
            txtStatus.CaptionHeight = 17;
            txtStatus.CaptionStyle = style1;
            txtStatus.CharacterCasing = CharacterCasing.Normal;
            txtStatus.ColumnCaptionHeight = 17;
            txtStatus.ColumnFooterHeight = 17;
            txtStatus.ComboStyle = ComboStyleEnum.DropdownList;
            txtStatus.ContentHeight = 18;
            txtStatus.DeadAreaBackColor = System.Drawing.Color.Empty;
            txtStatus.EditorBackColor = System.Drawing.SystemColors.Window;
            txtStatus.EditorFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtStatus.EditorForeColor = System.Drawing.SystemColors.WindowText;
            txtStatus.EditorHeight = 18;
            txtStatus.EvenRowStyle = style2;
            txtStatus.FooterStyle = style3;
            txtStatus.HeadingStyle = style4;
            txtStatus.HighLightRowStyle = style5;
            txtStatus.Images.Add((System.Drawing.Image)resources.GetObject("txtStatus.Images"));
            txtStatus.ItemHeight = 15;
            txtStatus.ItemsString = null;
            fAList.Display = "Sử dụng";
            fAList.Value = "1";
            txtStatus.List = new FAList[]
            {
                fAList
            };
            txtStatus.Location = new System.Drawing.Point(294, 14);
            txtStatus.MatchEntryTimeout = 2000L;
            txtStatus.MaxDropDownItems = 5;
            txtStatus.MaxLength = 32767;
            txtStatus.MouseCursor = Cursors.Default;
            txtStatus.Name = "txtStatus";
            txtStatus.OddRowStyle = style6;
            txtStatus.OldValue = null;
            txtStatus.RowDivider.Color = System.Drawing.Color.DarkGray;
            txtStatus.RowDivider.Style = LineStyleEnum.None;
            txtStatus.RowSubDividerColor = System.Drawing.Color.DarkGray;
            fAList2.Display = "Sử dụng";
            fAList2.Value = "1";
            txtStatus.select = fAList2;
            txtStatus.SelectedStyle = style7;
            txtStatus.Size = new System.Drawing.Size(186, 24);
            txtStatus.Style = style8;
            txtStatus.TabIndex = 1;
            txtStatus.Tag = "Master# AND status = '{0}'#";
            txtStatus.Text = "faCombo1";
            txtStatus.PropBag = resources.GetString("txtStatus.PropBag");
            faGroupBox2.Controls.Add(txtSo_ct_pxc);
            faGroupBox2.Controls.Add(faLabel20);
            faGroupBox2.Controls.Add(txtSo_ct_hda);
            faGroupBox2.Controls.Add(txtSo_dh);
            faGroupBox2.Controls.Add(faLabel16);
            faGroupBox2.Controls.Add(txtMa_Vt);
            faGroupBox2.Controls.Add(faLabel17);
            faGroupBox2.Controls.Add(txtTk_vt);
            faGroupBox2.Controls.Add(txtSo_ct_qc1);
            faGroupBox2.Controls.Add(txtMa_lo);
            faGroupBox2.Controls.Add(faLabel13);
            faGroupBox2.Controls.Add(faLabel11);
            faGroupBox2.Controls.Add(faLabel14);
            faGroupBox2.Controls.Add(faLabel6);
            faGroupBox2.Controls.Add(txtMa_Kho);
            faGroupBox2.Controls.Add(faLabel7);
            faGroupBox2.Location = new System.Drawing.Point(6, 275);
            faGroupBox2.Name = "faGroupBox2";
            faGroupBox2.Size = new System.Drawing.Size(504, 119);
            faGroupBox2.TabIndex = 1;
            faGroupBox2.TabStop = false;
            txtSo_ct_pxc.AttachInGrid = false;
            txtSo_ct_pxc.BorderColor = System.Drawing.Color.Gray;
            txtSo_ct_pxc.Items = null;
            txtSo_ct_pxc.Location = new System.Drawing.Point(405, 39);
            txtSo_ct_pxc.MaxLength = 0;
            txtSo_ct_pxc.Name = "txtSo_ct_pxc";
            txtSo_ct_pxc.OldValue = null;
            txtSo_ct_pxc.PostValidation.Validation = C1.Win.C1Input.PostValidationTypeEnum.PreValidation;
            txtSo_ct_pxc.PreValidation.Inherit = (C1.Win.C1Input.PreValidationInheritFlags)224;
            txtSo_ct_pxc.PreValidation.Validation = C1.Win.C1Input.PreValidationTypeEnum.ExactList;
            txtSo_ct_pxc.Size = new System.Drawing.Size(90, 20);
            txtSo_ct_pxc.TabIndex = 7;
            txtSo_ct_pxc.Tag = "Detail# AND so_ct_pxc LIKE '%{0}%'#";
            faLabel20.AutoSize = true;
            faLabel20.Location = new System.Drawing.Point(291, 43);
            faLabel20.Name = "faLabel20";
            faLabel20.Size = new System.Drawing.Size(62, 15);
            faLabel20.TabIndex = 196;
            faLabel20.Tag = "#L=127#";
            faLabel20.Value = "Mã kho";
            txtSo_ct_hda.AttachInGrid = false;
            txtSo_ct_hda.BorderColor = System.Drawing.Color.Gray;
            txtSo_ct_hda.Items = null;
            txtSo_ct_hda.Location = new System.Drawing.Point(405, 63);
            txtSo_ct_hda.MaxLength = 0;
            txtSo_ct_hda.Name = "txtSo_ct_hda";
            txtSo_ct_hda.OldValue = null;
            txtSo_ct_hda.PostValidation.Validation = C1.Win.C1Input.PostValidationTypeEnum.PreValidation;
            txtSo_ct_hda.PreValidation.Inherit = (C1.Win.C1Input.PreValidationInheritFlags)224;
            txtSo_ct_hda.PreValidation.Validation = C1.Win.C1Input.PreValidationTypeEnum.ExactList;
            txtSo_ct_hda.Size = new System.Drawing.Size(90, 20);
            txtSo_ct_hda.TabIndex = 5;
            txtSo_ct_hda.Tag = "Detail# AND so_ct_hda LIKE '%{0}%'#";
            txtSo_ct_hda.Visible = false;
            txtSo_dh.AttachInGrid = false;
            txtSo_dh.BorderColor = System.Drawing.Color.Gray;
            txtSo_dh.Items = null;
            txtSo_dh.Location = new System.Drawing.Point(405, 15);
            txtSo_dh.MaxLength = 0;
            txtSo_dh.Name = "txtSo_dh";
            txtSo_dh.OldValue = null;
            txtSo_dh.PostValidation.Validation = C1.Win.C1Input.PostValidationTypeEnum.PreValidation;
            txtSo_dh.PreValidation.Inherit = (C1.Win.C1Input.PreValidationInheritFlags)224;
            txtSo_dh.PreValidation.Validation = C1.Win.C1Input.PreValidationTypeEnum.ExactList;
            txtSo_dh.Size = new System.Drawing.Size(90, 20);
            txtSo_dh.TabIndex = 4;
            txtSo_dh.Tag = "Detail# AND so_dh LIKE '%{0}%'#";
            faLabel16.AutoSize = true;
            faLabel16.Location = new System.Drawing.Point(291, 67);
            faLabel16.Name = "faLabel16";
            faLabel16.Size = new System.Drawing.Size(62, 15);
            faLabel16.TabIndex = 194;
            faLabel16.Tag = "#L=951#";
            faLabel16.Value = "Số phiếu xuất NB";
            faLabel16.Visible = false;
            txtSo_ct_qc1.AttachInGrid = false;
            txtSo_ct_qc1.BorderColor = System.Drawing.Color.Gray;
            txtSo_ct_qc1.Items = null;
            txtSo_ct_qc1.Location = new System.Drawing.Point(405, 87);
            txtSo_ct_qc1.MaxLength = 0;
            txtSo_ct_qc1.Name = "txtSo_ct_qc1";
            txtSo_ct_qc1.OldValue = null;
            txtSo_ct_qc1.PostValidation.Validation = C1.Win.C1Input.PostValidationTypeEnum.PreValidation;
            txtSo_ct_qc1.PreValidation.Inherit = (C1.Win.C1Input.PreValidationInheritFlags)224;
            txtSo_ct_qc1.PreValidation.Validation = C1.Win.C1Input.PreValidationTypeEnum.ExactList;
            txtSo_ct_qc1.Size = new System.Drawing.Size(90, 20);
            txtSo_ct_qc1.TabIndex = 6;
            txtSo_ct_qc1.Tag = "Detail# AND so_ct_qc1 LIKE '%{0}%'#";
            txtSo_ct_qc1.Visible = false;
            faLabel17.AutoSize = true;
            faLabel17.Location = new System.Drawing.Point(291, 91);
            faLabel17.Name = "faLabel17";
            faLabel17.Size = new System.Drawing.Size(62, 15);
            faLabel17.TabIndex = 38;
            faLabel17.Tag = "#L=126#";
            faLabel17.Value = "Mã kho";
            faLabel17.Visible = false;
            txtMa_Vt.AttachInGrid = false;
            txtMa_Vt.BorderColor = System.Drawing.Color.Gray;
            txtMa_Vt.Items = null;
            txtMa_Vt.Location = new System.Drawing.Point(123, 14);
            txtMa_Vt.MaxLength = 0;
            txtMa_Vt.Name = "txtMa_Vt";
            txtMa_Vt.OldValue = null;
            txtMa_Vt.PostValidation.Validation = C1.Win.C1Input.PostValidationTypeEnum.PreValidation;
            txtMa_Vt.PreValidation.Inherit = (C1.Win.C1Input.PreValidationInheritFlags)224;
            txtMa_Vt.PreValidation.Validation = C1.Win.C1Input.PreValidationTypeEnum.ExactList;
            txtMa_Vt.Size = new System.Drawing.Size(90, 20);
            txtMa_Vt.TabIndex = 0;
            txtMa_Vt.Tag = "Detail# AND ma_vt LIKE '{0}%'#";
            txtTk_vt.AttachInGrid = false;
            txtTk_vt.BorderColor = System.Drawing.Color.Gray;
            txtTk_vt.Items = null;
            txtTk_vt.Location = new System.Drawing.Point(123, 38);
            txtTk_vt.MaxLength = 0;
            txtTk_vt.Name = "txtTk_vt";
            txtTk_vt.OldValue = null;
            txtTk_vt.PostValidation.Validation = C1.Win.C1Input.PostValidationTypeEnum.PreValidation;
            txtTk_vt.PreValidation.Inherit = (C1.Win.C1Input.PreValidationInheritFlags)224;
            txtTk_vt.PreValidation.Validation = C1.Win.C1Input.PreValidationTypeEnum.ExactList;
            txtTk_vt.Size = new System.Drawing.Size(90, 20);
            txtTk_vt.TabIndex = 1;
            txtTk_vt.Tag = "Detail# AND tk_vt LIKE '{0}%'#";
            txtMa_lo.AttachInGrid = false;
            txtMa_lo.BorderColor = System.Drawing.Color.Gray;
            txtMa_lo.Items = null;
            txtMa_lo.Location = new System.Drawing.Point(123, 62);
            txtMa_lo.MaxLength = 0;
            txtMa_lo.Name = "txtMa_lo";
            txtMa_lo.OldValue = null;
            txtMa_lo.PostValidation.Validation = C1.Win.C1Input.PostValidationTypeEnum.PreValidation;
            txtMa_lo.PreValidation.Inherit = (C1.Win.C1Input.PreValidationInheritFlags)224;
            txtMa_lo.PreValidation.Validation = C1.Win.C1Input.PreValidationTypeEnum.ExactList;
            txtMa_lo.Size = new System.Drawing.Size(90, 20);
            txtMa_lo.TabIndex = 2;
            txtMa_lo.Tag = "Detail# AND ma_lo LIKE '{0}%'#";
            faLabel13.AutoSize = true;
            faLabel13.Location = new System.Drawing.Point(7, 18);
            faLabel13.Name = "faLabel13";
            faLabel13.Size = new System.Drawing.Size(62, 15);
            faLabel13.TabIndex = 39;
            faLabel13.Tag = "#L=952#";
            faLabel13.Value = "Mã vt";
            faLabel11.AutoSize = true;
            faLabel11.Location = new System.Drawing.Point(291, 19);
            faLabel11.Name = "faLabel11";
            faLabel11.Size = new System.Drawing.Size(62, 15);
            faLabel11.TabIndex = 191;
            faLabel11.Tag = "#L=947#";
            faLabel11.Value = "Số đh mua";
            faLabel14.AutoSize = true;
            faLabel14.Location = new System.Drawing.Point(7, 66);
            faLabel14.Name = "faLabel14";
            faLabel14.Size = new System.Drawing.Size(62, 15);
            faLabel14.TabIndex = 41;
            faLabel14.Tag = "#L=954#";
            faLabel14.Value = "Mã lô";
            faLabel6.AutoSize = true;
            faLabel6.Location = new System.Drawing.Point(7, 90);
            faLabel6.Name = "faLabel6";
            faLabel6.Size = new System.Drawing.Size(55, 15);
            faLabel6.TabIndex = 36;
            faLabel6.Tag = "#L=955#";
            faLabel6.Value = "Mã kho";
            txtMa_Kho.AttachInGrid = false;
            txtMa_Kho.BorderColor = System.Drawing.Color.Gray;
            txtMa_Kho.Items = null;
            txtMa_Kho.Location = new System.Drawing.Point(123, 86);
            txtMa_Kho.MaxLength = 0;
            txtMa_Kho.Name = "txtMa_Kho";
            txtMa_Kho.OldValue = null;
            txtMa_Kho.PostValidation.Validation = C1.Win.C1Input.PostValidationTypeEnum.PreValidation;
            txtMa_Kho.PreValidation.Inherit = (C1.Win.C1Input.PreValidationInheritFlags)224;
            txtMa_Kho.PreValidation.Validation = C1.Win.C1Input.PreValidationTypeEnum.ExactList;
            txtMa_Kho.Size = new System.Drawing.Size(90, 20);
            txtMa_Kho.TabIndex = 3;
            txtMa_Kho.Tag = "Detail# AND ma_kho LIKE '{0}%'#";
            faLabel7.AutoSize = true;
            faLabel7.Location = new System.Drawing.Point(7, 42);
            faLabel7.Name = "faLabel7";
            faLabel7.Size = new System.Drawing.Size(55, 15);
            faLabel7.TabIndex = 37;
            faLabel7.Tag = "#L=953#";
            faLabel7.Value = "Tk vật tư";
            faGroupBox1.Controls.Add(txtMa_nvbh);
            faGroupBox1.Controls.Add(faLabel21);
            faGroupBox1.Controls.Add(faLabel19);
            faGroupBox1.Controls.Add(txtMa_gd);
            faGroupBox1.Controls.Add(txtSo_ct);
            faGroupBox1.Controls.Add(faLabel18);
            faGroupBox1.Controls.Add(txtMa_dvcs);
            faGroupBox1.Controls.Add(faLabel15);
            faGroupBox1.Controls.Add(lblTen_dvcs);
            faGroupBox1.Controls.Add(txtMa_Kh);
            faGroupBox1.Controls.Add(faLabel12);
            faGroupBox1.Controls.Add(txtMa_Nt);
            faGroupBox1.Controls.Add(faLabel4);
            faGroupBox1.Controls.Add(txtMa_Nx);
            faGroupBox1.Controls.Add(txtT_Tt2);
            faGroupBox1.Controls.Add(txtT_Tt1);
            faGroupBox1.Controls.Add(faLabel3);
            faGroupBox1.Controls.Add(txtDien_Giai);
            faGroupBox1.Controls.Add(txtNgay_ct2);
            faGroupBox1.Controls.Add(txtNgay_Ct1);
            faGroupBox1.Controls.Add(faLabel5);
            faGroupBox1.Controls.Add(faLabel2);
            faGroupBox1.Controls.Add(faLabel8);
            faGroupBox1.Controls.Add(txtSo_Ct2);
            faGroupBox1.Controls.Add(txtSo_Ct1);
            faGroupBox1.Controls.Add(faLabel1);
            faGroupBox1.Location = new System.Drawing.Point(6, 0);
            faGroupBox1.Name = "faGroupBox1";
            faGroupBox1.Size = new System.Drawing.Size(504, 269);
            faGroupBox1.TabIndex = 0;
            faGroupBox1.TabStop = false;
            txtMa_nvbh.AttachInGrid = false;
            txtMa_nvbh.BorderColor = System.Drawing.Color.Gray;
            txtMa_nvbh.Items = null;
            txtMa_nvbh.Location = new System.Drawing.Point(378, 182);
            txtMa_nvbh.MaxLength = 0;
            txtMa_nvbh.Name = "txtMa_nvbh";
            txtMa_nvbh.OldValue = null;
            txtMa_nvbh.PostValidation.Validation = C1.Win.C1Input.PostValidationTypeEnum.PreValidation;
            txtMa_nvbh.PreValidation.Inherit = (C1.Win.C1Input.PreValidationInheritFlags)224;
            txtMa_nvbh.PreValidation.Validation = C1.Win.C1Input.PreValidationTypeEnum.ExactList;
            txtMa_nvbh.Size = new System.Drawing.Size(90, 20);
            txtMa_nvbh.TabIndex = 11;
            txtMa_nvbh.Tag = "Master# AND ma_nvbh LIKE '{0}%'#";
            txtMa_nvbh.Visible = false;
            faLabel21.AutoSize = true;
            faLabel21.Location = new System.Drawing.Point(264, 187);
            faLabel21.Name = "faLabel21";
            faLabel21.Size = new System.Drawing.Size(62, 15);
            faLabel21.TabIndex = 199;
            faLabel21.Tag = "#L=607#";
            faLabel21.Value = "Tai khoan co";
            faLabel21.Visible = false;
            faLabel19.AutoSize = true;
            faLabel19.Location = new System.Drawing.Point(9, 234);
            faLabel19.Name = "faLabel19";
            faLabel19.Size = new System.Drawing.Size(62, 15);
            faLabel19.TabIndex = 197;
            faLabel19.Tag = "#L=932#";
            faLabel19.Value = "Dien giai chua";
            txtMa_gd.AddItemSeparator = ';';
            txtMa_gd.Caption = "";
            txtMa_gd.CaptionHeight = 17;
            txtMa_gd.CaptionStyle = style9;
            txtMa_gd.CharacterCasing = CharacterCasing.Normal;
            txtMa_gd.ColumnCaptionHeight = 17;
            txtMa_gd.ColumnFooterHeight = 17;
            txtMa_gd.ComboStyle = ComboStyleEnum.DropdownList;
            txtMa_gd.ContentHeight = 18;
            txtMa_gd.DeadAreaBackColor = System.Drawing.Color.Empty;
            txtMa_gd.EditorBackColor = System.Drawing.SystemColors.Window;
            txtMa_gd.EditorFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtMa_gd.EditorForeColor = System.Drawing.SystemColors.WindowText;
            txtMa_gd.EditorHeight = 18;
            txtMa_gd.EvenRowStyle = style10;
            txtMa_gd.FooterStyle = style11;
            txtMa_gd.HeadingStyle = style12;
            txtMa_gd.HighLightRowStyle = style13;
            txtMa_gd.Images.Add((System.Drawing.Image)resources.GetObject("txtMa_gd.Images"));
            txtMa_gd.ItemHeight = 15;
            txtMa_gd.ItemsString = null;
            fAList3.Display = "Sử dụng";
            fAList3.Value = "1";
            txtMa_gd.List = new FAList[]
            {
                fAList3
            };
            txtMa_gd.Location = new System.Drawing.Point(123, 230);
            txtMa_gd.MatchEntryTimeout = 2000L;
            txtMa_gd.MaxDropDownItems = 5;
            txtMa_gd.MaxLength = 32767;
            txtMa_gd.MouseCursor = Cursors.Default;
            txtMa_gd.Name = "txtMa_gd";
            txtMa_gd.OddRowStyle = style14;
            txtMa_gd.OldValue = null;
            txtMa_gd.RowDivider.Color = System.Drawing.Color.DarkGray;
            txtMa_gd.RowDivider.Style = LineStyleEnum.None;
            txtMa_gd.RowSubDividerColor = System.Drawing.Color.DarkGray;
            fAList4.Display = "Sử dụng";
            fAList4.Value = "1";
            txtMa_gd.select = fAList4;
            txtMa_gd.SelectedStyle = style15;
            txtMa_gd.Size = new System.Drawing.Size(186, 24);
            txtMa_gd.Style = style16;
            txtMa_gd.TabIndex = 13;
            txtMa_gd.Tag = "Master# AND ma_gd = {0}#";
            txtMa_gd.Text = "faCombo1";
            txtMa_gd.PropBag = resources.GetString("txtMa_gd.PropBag");
            txtSo_ct.AttachInGrid = false;
            txtSo_ct.BorderColor = System.Drawing.Color.Gray;
            txtSo_ct.Items = null;
            txtSo_ct.Location = new System.Drawing.Point(123, 38);
            txtSo_ct.MaxLength = 0;
            txtSo_ct.Name = "txtSo_ct";
            txtSo_ct.OldValue = null;
            txtSo_ct.PostValidation.Validation = C1.Win.C1Input.PostValidationTypeEnum.PreValidation;
            txtSo_ct.PreValidation.Inherit = (C1.Win.C1Input.PreValidationInheritFlags)224;
            txtSo_ct.PreValidation.Validation = C1.Win.C1Input.PreValidationTypeEnum.ExactList;
            txtSo_ct.Size = new System.Drawing.Size(90, 20);
            txtSo_ct.TabIndex = 1;
            txtSo_ct.Tag = "Master# AND so_ct LIKE '%{0}%'#";
            faLabel18.AutoSize = true;
            faLabel18.Location = new System.Drawing.Point(9, 43);
            faLabel18.Name = "faLabel18";
            faLabel18.Size = new System.Drawing.Size(62, 15);
            faLabel18.TabIndex = 195;
            faLabel18.Tag = "#L=609#";
            faLabel18.Value = "Ma khach hang";
            txtMa_dvcs.AttachInGrid = false;
            txtMa_dvcs.BackColor = System.Drawing.Color.White;
            txtMa_dvcs.BorderColor = System.Drawing.Color.Gray;
            txtMa_dvcs.Items = null;
            txtMa_dvcs.Location = new System.Drawing.Point(123, 14);
            txtMa_dvcs.MaxLength = 0;
            txtMa_dvcs.Name = "txtMa_dvcs";
            txtMa_dvcs.OldValue = null;
            txtMa_dvcs.PostValidation.Validation = C1.Win.C1Input.PostValidationTypeEnum.PreValidation;
            txtMa_dvcs.PreValidation.Inherit = (C1.Win.C1Input.PreValidationInheritFlags)224;
            txtMa_dvcs.PreValidation.Validation = C1.Win.C1Input.PreValidationTypeEnum.ExactList;
            txtMa_dvcs.Size = new System.Drawing.Size(90, 20);
            txtMa_dvcs.TabIndex = 0;
            txtMa_dvcs.Tag = "Master# AND ma_dvcs LIKE '%{0}%'#";
            faLabel15.AutoSize = true;
            faLabel15.Location = new System.Drawing.Point(9, 19);
            faLabel15.Name = "faLabel15";
            faLabel15.Size = new System.Drawing.Size(62, 15);
            faLabel15.TabIndex = 193;
            faLabel15.Tag = "#L=917#";
            faLabel15.Value = "Mã đvcs";
            lblTen_dvcs.AutoSize = true;
            lblTen_dvcs.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            lblTen_dvcs.Location = new System.Drawing.Point(219, 19);
            lblTen_dvcs.Name = "lblTen_dvcs";
            lblTen_dvcs.Size = new System.Drawing.Size(72, 15);
            lblTen_dvcs.TabIndex = 192;
            lblTen_dvcs.Tag = null;
            lblTen_dvcs.Value = "faLabel11";
            txtMa_Kh.AttachInGrid = false;
            txtMa_Kh.BorderColor = System.Drawing.Color.Gray;
            txtMa_Kh.Items = null;
            txtMa_Kh.Location = new System.Drawing.Point(123, 158);
            txtMa_Kh.MaxLength = 0;
            txtMa_Kh.Name = "txtMa_Kh";
            txtMa_Kh.OldValue = null;
            txtMa_Kh.PostValidation.Validation = C1.Win.C1Input.PostValidationTypeEnum.PreValidation;
            txtMa_Kh.PreValidation.Inherit = (C1.Win.C1Input.PreValidationInheritFlags)224;
            txtMa_Kh.PreValidation.Validation = C1.Win.C1Input.PreValidationTypeEnum.ExactList;
            txtMa_Kh.Size = new System.Drawing.Size(90, 20);
            txtMa_Kh.TabIndex = 9;
            txtMa_Kh.Tag = "Master# AND ma_kh LIKE '{0}%'#";
            faLabel12.AutoSize = true;
            faLabel12.Location = new System.Drawing.Point(9, 161);
            faLabel12.Name = "faLabel12";
            faLabel12.Size = new System.Drawing.Size(62, 15);
            faLabel12.TabIndex = 190;
            faLabel12.Tag = "#L=105#";
            faLabel12.Value = "Ma khach hang";
            txtMa_Nt.AttachInGrid = false;
            txtMa_Nt.BorderColor = System.Drawing.Color.Gray;
            txtMa_Nt.Items = null;
            txtMa_Nt.Location = new System.Drawing.Point(123, 134);
            txtMa_Nt.MaxLength = 0;
            txtMa_Nt.Name = "txtMa_Nt";
            txtMa_Nt.OldValue = null;
            txtMa_Nt.PostValidation.Validation = C1.Win.C1Input.PostValidationTypeEnum.PreValidation;
            txtMa_Nt.PreValidation.Inherit = (C1.Win.C1Input.PreValidationInheritFlags)224;
            txtMa_Nt.PreValidation.Validation = C1.Win.C1Input.PreValidationTypeEnum.ExactList;
            txtMa_Nt.Size = new System.Drawing.Size(90, 20);
            txtMa_Nt.TabIndex = 8;
            txtMa_Nt.Tag = "Master# AND ma_nt LIKE '{0}%'#";
            faLabel4.AutoSize = true;
            faLabel4.Location = new System.Drawing.Point(9, 139);
            faLabel4.Name = "faLabel4";
            faLabel4.Size = new System.Drawing.Size(55, 15);
            faLabel4.TabIndex = 189;
            faLabel4.Tag = "#L=118#";
            faLabel4.Value = "Ma ngoai te";
            txtMa_Nx.AttachInGrid = false;
            txtMa_Nx.BorderColor = System.Drawing.Color.Gray;
            txtMa_Nx.Items = null;
            txtMa_Nx.Location = new System.Drawing.Point(123, 182);
            txtMa_Nx.MaxLength = 0;
            txtMa_Nx.Name = "txtMa_Nx";
            txtMa_Nx.OldValue = null;
            txtMa_Nx.PostValidation.Validation = C1.Win.C1Input.PostValidationTypeEnum.PreValidation;
            txtMa_Nx.PreValidation.Inherit = (C1.Win.C1Input.PreValidationInheritFlags)224;
            txtMa_Nx.PreValidation.Validation = C1.Win.C1Input.PreValidationTypeEnum.ExactList;
            txtMa_Nx.Size = new System.Drawing.Size(90, 20);
            txtMa_Nx.TabIndex = 10;
            txtMa_Nx.Tag = "Master# AND ma_nx LIKE '{0}%'#";
            txtT_Tt2.FormatType = C1.Win.C1Input.FormatTypeEnum.NumericEditFixedPoint;
            txtT_Tt2.Location = new System.Drawing.Point(219, 110);
            txtT_Tt2.Name = "txtT_Tt2";
            txtT_Tt2.OldValue = null;
            txtT_Tt2.Size = new System.Drawing.Size(90, 20);
            txtT_Tt2.TabIndex = 7;
            txtT_Tt2.Tag = "Master# AND t_tt<={0}#";
            txtT_Tt2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            txtT_Tt2.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            txtT_Tt1.FormatType = C1.Win.C1Input.FormatTypeEnum.NumericEditFixedPoint;
            txtT_Tt1.Location = new System.Drawing.Point(123, 110);
            txtT_Tt1.Name = "txtT_Tt1";
            txtT_Tt1.OldValue = null;
            txtT_Tt1.Size = new System.Drawing.Size(90, 20);
            txtT_Tt1.TabIndex = 6;
            txtT_Tt1.Tag = "Master# AND t_tt>={0}#";
            txtT_Tt1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            txtT_Tt1.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            faLabel3.AutoSize = true;
            faLabel3.Location = new System.Drawing.Point(9, 115);
            faLabel3.Name = "faLabel3";
            faLabel3.Size = new System.Drawing.Size(55, 15);
            faLabel3.TabIndex = 187;
            faLabel3.Tag = "#L=103#";
            faLabel3.Value = "So tien tu/den";
            txtDien_Giai.AttachInGrid = false;
            txtDien_Giai.BorderColor = System.Drawing.Color.Gray;
            txtDien_Giai.Items = null;
            txtDien_Giai.Location = new System.Drawing.Point(123, 206);
            txtDien_Giai.MaxLength = 0;
            txtDien_Giai.Name = "txtDien_Giai";
            txtDien_Giai.OldValue = null;
            txtDien_Giai.PostValidation.Validation = C1.Win.C1Input.PostValidationTypeEnum.PreValidation;
            txtDien_Giai.PreValidation.Inherit = (C1.Win.C1Input.PreValidationInheritFlags)224;
            txtDien_Giai.PreValidation.Validation = C1.Win.C1Input.PreValidationTypeEnum.ExactList;
            txtDien_Giai.Size = new System.Drawing.Size(372, 20);
            txtDien_Giai.TabIndex = 12;
            txtDien_Giai.Tag = "Detail# AND dien_giai LIKE '%{0}%'#";
            txtNgay_ct2.AttachInGrid = false;
            txtNgay_ct2.EmptyAsNull = true;
            txtNgay_ct2.FormatType = (C1.Win.C1Input.FormatTypeEnum)18;
            txtNgay_ct2.Location = new System.Drawing.Point(219, 86);
            txtNgay_ct2.Name = "txtNgay_ct2";
            txtNgay_ct2.OldValue = null;
            txtNgay_ct2.Size = new System.Drawing.Size(90, 20);
            txtNgay_ct2.TabIndex = 5;
            txtNgay_ct2.Tag = "Master# AND ngay_ct<='{0}'#";
            txtNgay_ct2.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            txtNgay_Ct1.AttachInGrid = false;
            txtNgay_Ct1.EmptyAsNull = true;
            txtNgay_Ct1.FormatType = (C1.Win.C1Input.FormatTypeEnum)18;
            txtNgay_Ct1.Location = new System.Drawing.Point(123, 86);
            txtNgay_Ct1.Name = "txtNgay_Ct1";
            txtNgay_Ct1.OldValue = null;
            txtNgay_Ct1.Size = new System.Drawing.Size(90, 20);
            txtNgay_Ct1.TabIndex = 4;
            txtNgay_Ct1.Tag = "Master# AND ngay_ct>='{0}'#";
            txtNgay_Ct1.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            faLabel5.AutoSize = true;
            faLabel5.Location = new System.Drawing.Point(9, 211);
            faLabel5.Name = "faLabel5";
            faLabel5.Size = new System.Drawing.Size(55, 15);
            faLabel5.TabIndex = 188;
            faLabel5.Tag = "#L=110#";
            faLabel5.Value = "Dien giai chua";
            faLabel2.AutoSize = true;
            faLabel2.Location = new System.Drawing.Point(9, 91);
            faLabel2.Name = "faLabel2";
            faLabel2.Size = new System.Drawing.Size(55, 15);
            faLabel2.TabIndex = 186;
            faLabel2.Tag = "#L=102#";
            faLabel2.Value = "Ngay chung tu/den";
            faLabel8.AutoSize = true;
            faLabel8.Location = new System.Drawing.Point(9, 187);
            faLabel8.Name = "faLabel8";
            faLabel8.Size = new System.Drawing.Size(55, 15);
            faLabel8.TabIndex = 180;
            faLabel8.Tag = "#L=106#";
            faLabel8.Value = "Tai khoan co";
            txtSo_Ct2.AttachInGrid = false;
            txtSo_Ct2.BorderColor = System.Drawing.Color.Gray;
            txtSo_Ct2.Items = null;
            txtSo_Ct2.Location = new System.Drawing.Point(219, 62);
            txtSo_Ct2.MaxLength = 0;
            txtSo_Ct2.Name = "txtSo_Ct2";
            txtSo_Ct2.OldValue = null;
            txtSo_Ct2.PostValidation.Validation = C1.Win.C1Input.PostValidationTypeEnum.PreValidation;
            txtSo_Ct2.PreValidation.Inherit = (C1.Win.C1Input.PreValidationInheritFlags)224;
            txtSo_Ct2.PreValidation.Validation = C1.Win.C1Input.PreValidationTypeEnum.ExactList;
            txtSo_Ct2.Size = new System.Drawing.Size(90, 20);
            txtSo_Ct2.TabIndex = 3;
            txtSo_Ct2.Tag = "Master# AND lpad(so_ct, {0}, ' ')<=lpad('{1}', {0}, ' ')#";
            txtSo_Ct1.AttachInGrid = false;
            txtSo_Ct1.BorderColor = System.Drawing.Color.Gray;
            txtSo_Ct1.Items = null;
            txtSo_Ct1.Location = new System.Drawing.Point(123, 62);
            txtSo_Ct1.MaxLength = 0;
            txtSo_Ct1.Name = "txtSo_Ct1";
            txtSo_Ct1.OldValue = null;
            txtSo_Ct1.PostValidation.Validation = C1.Win.C1Input.PostValidationTypeEnum.PreValidation;
            txtSo_Ct1.PreValidation.Inherit = (C1.Win.C1Input.PreValidationInheritFlags)224;
            txtSo_Ct1.PreValidation.Validation = C1.Win.C1Input.PreValidationTypeEnum.ExactList;
            txtSo_Ct1.Size = new System.Drawing.Size(90, 20);
            txtSo_Ct1.TabIndex = 2;
            txtSo_Ct1.Tag = "Master# AND lpad(so_ct, {0}, ' ')>=lpad('{1}', {0}, ' ')#";
            faLabel1.AutoSize = true;
            faLabel1.Location = new System.Drawing.Point(9, 67);
            faLabel1.Name = "faLabel1";
            faLabel1.Size = new System.Drawing.Size(55, 15);
            faLabel1.TabIndex = 181;
            faLabel1.Tag = "#L=101#";
            faLabel1.Value = "So chung tu/den";
            cmdOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            cmdOk.Location = new System.Drawing.Point(12, 484);
            cmdOk.Name = "cmdOk";
            cmdOk.Size = new System.Drawing.Size(78, 24);
            cmdOk.TabIndex = 1;
            cmdOk.Tag = "#L=116#";
            cmdOk.Text = "&Nhan";
            cmdOk.UseVisualStyleBackColor = true;
            cmdOk.Click += new EventHandler(cmdOk_Click);
            cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Location = new System.Drawing.Point(96, 484);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new System.Drawing.Size(72, 24);
            cmdCancel.TabIndex = 2;
            cmdCancel.Tag = "#L=117#";
            cmdCancel.Text = "&Huy";
            cmdCancel.UseVisualStyleBackColor = true;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = cmdCancel;
            base.ClientSize = new System.Drawing.Size(528, 518);
            base.Controls.Add(cmdCancel);
            base.Controls.Add(cmdOk);
            base.Controls.Add(tabSearch);
            base.Name = "search";
            Text = "Tim kiem";
            base.Load += new EventHandler(search_Load);
            tabSearch.ResumeLayout(false);
            pageDk.ResumeLayout(false);
            faGroupBox3.ResumeLayout(false);
            faGroupBox3.PerformLayout();
            ((ISupportInitialize)txtLoc_NSD).EndInit();
            ((ISupportInitialize)faLabel9).EndInit();
            ((ISupportInitialize)faLabel10).EndInit();
            ((ISupportInitialize)txtStatus).EndInit();
            faGroupBox2.ResumeLayout(false);
            faGroupBox2.PerformLayout();
            ((ISupportInitialize)txtSo_ct_pxc).EndInit();
            ((ISupportInitialize)faLabel20).EndInit();
            ((ISupportInitialize)txtSo_ct_hda).EndInit();
            ((ISupportInitialize)txtSo_dh).EndInit();
            ((ISupportInitialize)faLabel16).EndInit();
            ((ISupportInitialize)txtSo_ct_qc1).EndInit();
            ((ISupportInitialize)faLabel17).EndInit();
            ((ISupportInitialize)txtMa_Vt).EndInit();
            ((ISupportInitialize)txtTk_vt).EndInit();
            ((ISupportInitialize)txtMa_lo).EndInit();
            ((ISupportInitialize)faLabel13).EndInit();
            ((ISupportInitialize)faLabel11).EndInit();
            ((ISupportInitialize)faLabel14).EndInit();
            ((ISupportInitialize)faLabel6).EndInit();
            ((ISupportInitialize)txtMa_Kho).EndInit();
            ((ISupportInitialize)faLabel7).EndInit();
            faGroupBox1.ResumeLayout(false);
            faGroupBox1.PerformLayout();
            ((ISupportInitialize)txtMa_nvbh).EndInit();
            ((ISupportInitialize)faLabel21).EndInit();
            ((ISupportInitialize)faLabel19).EndInit();
            ((ISupportInitialize)txtMa_gd).EndInit();
            ((ISupportInitialize)txtSo_ct).EndInit();
            ((ISupportInitialize)faLabel18).EndInit();
            ((ISupportInitialize)txtMa_dvcs).EndInit();
            ((ISupportInitialize)faLabel15).EndInit();
            ((ISupportInitialize)lblTen_dvcs).EndInit();
            ((ISupportInitialize)txtMa_Kh).EndInit();
            ((ISupportInitialize)faLabel12).EndInit();
            ((ISupportInitialize)txtMa_Nt).EndInit();
            ((ISupportInitialize)faLabel4).EndInit();
            ((ISupportInitialize)txtMa_Nx).EndInit();
            ((ISupportInitialize)txtT_Tt2).EndInit();
            ((ISupportInitialize)txtT_Tt1).EndInit();
            ((ISupportInitialize)faLabel3).EndInit();
            ((ISupportInitialize)txtDien_Giai).EndInit();
            ((ISupportInitialize)txtNgay_ct2).EndInit();
            ((ISupportInitialize)txtNgay_Ct1).EndInit();
            ((ISupportInitialize)faLabel5).EndInit();
            ((ISupportInitialize)faLabel2).EndInit();
            ((ISupportInitialize)faLabel8).EndInit();
            ((ISupportInitialize)txtSo_Ct2).EndInit();
            ((ISupportInitialize)txtSo_Ct1).EndInit();
            ((ISupportInitialize)faLabel1).EndInit();
            base.ResumeLayout(false);
        }
    }
}
