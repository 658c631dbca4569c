/*
 * Collects a date range, a request number, a unit code and a supplier code in a dialog. On load
 * both dates start at today, the unit code starts from Session.DfUnit, and LookUpLib ties each
 * code box to the label beside it, with supplier rows from dmkh limited by cc_yn = 1. The OK
 * button copies only the unit code into voucher.ma_dvcs_loc before closing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using FA.Form.Control;
using FA.Global;

namespace voucher
{
    public class frmDataFilter : FAForm
    {
        private FAGroupBox faGroupBox1;
        public FADateTime txtNgay_Ct1;
        private FALabel faLabel2;
        private FALabel faLabel22;
        public FATextBox txtMa_dvcs;
        private FALabel lblTen_dvcs;
        private FALabel faLabel1;
        public FATextBoxPadL txtSo_phieu_yc;
        public FADateTime txtNgay_Ct2;
        public FATextBox txtMa_ncc;
        public FALabel lblTen_ncc;
        private FALabel faLabel4;
        private FAButton btnOk;
        public string ma_ncc;

        public frmDataFilter()
        {
            InitializeComponent();
        }

        private void frmDataFilter_Load(object sender, EventArgs e)
        {
            txtNgay_Ct1.Value = DateTime.Now;
            txtNgay_Ct2.Value = DateTime.Now;
            txtMa_dvcs.Value = Session.DfUnit;
            new FA.Form.LookUpLib(txtMa_dvcs, lblTen_dvcs, false, true, "dmdvcs");
            new FA.Form.LookUpLib(txtMa_ncc, lblTen_ncc, false, true, "cc_yn = 1", "dmkh");
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            voucher.ma_dvcs_loc = Public.Get_String(txtMa_dvcs.Value);
            // btnOk has DialogResult OK in the designer, so a modal caller sees OK once this
            // closes.
            this.Close();
        }

        private void InitializeComponent()
        {
            this.faGroupBox1 = new FA.Form.Control.FAGroupBox();
            this.txtNgay_Ct2 = new FA.Form.Control.FADateTime();
            this.txtNgay_Ct1 = new FA.Form.Control.FADateTime();
            this.faLabel2 = new FA.Form.Control.FALabel();
            this.faLabel22 = new FA.Form.Control.FALabel();
            this.btnOk = new FA.Form.Control.FAButton();
            this.txtMa_dvcs = new FA.Form.Control.FATextBox();
            this.lblTen_dvcs = new FA.Form.Control.FALabel();
            this.faLabel1 = new FA.Form.Control.FALabel();
            this.txtSo_phieu_yc = new FA.Form.Control.FATextBoxPadL();
            this.txtMa_ncc = new FA.Form.Control.FATextBox();
            this.lblTen_ncc = new FA.Form.Control.FALabel();
            this.faLabel4 = new FA.Form.Control.FALabel();
            this.faGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNgay_Ct2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNgay_Ct1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.faLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.faLabel22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMa_dvcs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTen_dvcs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.faLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSo_phieu_yc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMa_ncc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTen_ncc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.faLabel4)).BeginInit();
            this.SuspendLayout();
            // 
            // faGroupBox1
            // 
            this.faGroupBox1.Controls.Add(this.txtMa_ncc);
            this.faGroupBox1.Controls.Add(this.lblTen_ncc);
            this.faGroupBox1.Controls.Add(this.txtNgay_Ct2);
            this.faGroupBox1.Controls.Add(this.faLabel4);
            this.faGroupBox1.Location = new System.Drawing.Point(5, -2);
            this.faGroupBox1.Name = "faGroupBox1";
            this.faGroupBox1.Size = new System.Drawing.Size(377, 109);
            this.faGroupBox1.TabIndex = 0;
            this.faGroupBox1.TabStop = false;
            this.faGroupBox1.Tag = "917";
            // 
            // txtNgay_Ct2
            // 
            this.txtNgay_Ct2.AttachInGrid = false;
            this.txtNgay_Ct2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNgay_Ct2.EmptyAsNull = true;
            this.txtNgay_Ct2.FormatType = C1.Win.C1Input.FormatTypeEnum.ShortDate;
            this.txtNgay_Ct2.Location = new System.Drawing.Point(192, 14);
            this.txtNgay_Ct2.Name = "txtNgay_Ct2";
            this.txtNgay_Ct2.OldValue = null;
            this.txtNgay_Ct2.Size = new System.Drawing.Size(85, 20);
            this.txtNgay_Ct2.TabIndex = 155;
            this.txtNgay_Ct2.Tag = null;
            this.txtNgay_Ct2.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // txtNgay_Ct1
            // 
            this.txtNgay_Ct1.AttachInGrid = false;
            this.txtNgay_Ct1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNgay_Ct1.EmptyAsNull = true;
            this.txtNgay_Ct1.FormatType = C1.Win.C1Input.FormatTypeEnum.ShortDate;
            this.txtNgay_Ct1.Location = new System.Drawing.Point(106, 12);
            this.txtNgay_Ct1.Name = "txtNgay_Ct1";
            this.txtNgay_Ct1.OldValue = null;
            this.txtNgay_Ct1.Size = new System.Drawing.Size(85, 20);
            this.txtNgay_Ct1.TabIndex = 0;
            this.txtNgay_Ct1.Tag = null;
            this.txtNgay_Ct1.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // faLabel2
            // 
            this.faLabel2.AutoSize = true;
            this.faLabel2.Location = new System.Drawing.Point(17, 15);
            this.faLabel2.Name = "faLabel2";
            this.faLabel2.Size = new System.Drawing.Size(48, 13);
            this.faLabel2.TabIndex = 56;
            this.faLabel2.Value = "Từ/Đến ngày";
            // 
            // faLabel22
            // 
            this.faLabel22.AutoSize = true;
            this.faLabel22.Location = new System.Drawing.Point(17, 36);
            this.faLabel22.Name = "faLabel22";
            this.faLabel22.Size = new System.Drawing.Size(54, 13);
            this.faLabel22.TabIndex = 58;
            this.faLabel22.UseWaitCursor = true;
            this.faLabel22.Value = "Số ĐH";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(13, 113);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(88, 24);
            this.btnOk.TabIndex = 5;
            this.btnOk.Tag = "#L=921#";
            this.btnOk.Text = "&Nhận";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // txtMa_dvcs
            // 
            this.txtMa_dvcs.AttachInGrid = false;
            this.txtMa_dvcs.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtMa_dvcs.Items = null;
            this.txtMa_dvcs.Location = new System.Drawing.Point(106, 55);
            this.txtMa_dvcs.MaxLength = 0;
            this.txtMa_dvcs.Name = "txtMa_dvcs";
            this.txtMa_dvcs.OldValue = null;
            this.txtMa_dvcs.PostValidation.Validation = C1.Win.C1Input.PostValidationTypeEnum.NotEmpty;
            this.txtMa_dvcs.PreValidation.Inherit = (C1.Win.C1Input.PreValidationInheritFlags)((((C1.Win.C1Input.PreValidationInheritFlags.GotFocus | C1.Win.C1Input.PreValidationInheritFlags.LostFocus) 
            | C1.Win.C1Input.PreValidationInheritFlags.Keyboard)));
            this.txtMa_dvcs.PreValidation.Validation = C1.Win.C1Input.PreValidationTypeEnum.AlwaysValid;
            this.txtMa_dvcs.Size = new System.Drawing.Size(85, 20);
            this.txtMa_dvcs.TabIndex = 3;
            this.txtMa_dvcs.Tag = null;
            // 
            // lblTen_dvcs
            // 
            this.lblTen_dvcs.AutoSize = true;
            this.lblTen_dvcs.Location = new System.Drawing.Point(197, 59);
            this.lblTen_dvcs.Name = "lblTen_dvcs";
            this.lblTen_dvcs.Size = new System.Drawing.Size(65, 13);
            this.lblTen_dvcs.TabIndex = 154;
            this.lblTen_dvcs.Tag = null;
            this.lblTen_dvcs.Value = "faLabel11";
            // 
            // faLabel1
            // 
            this.faLabel1.AutoSize = true;
            this.faLabel1.Location = new System.Drawing.Point(18, 59);
            this.faLabel1.Name = "faLabel1";
            this.faLabel1.Size = new System.Drawing.Size(48, 13);
            this.faLabel1.TabIndex = 153;
            this.faLabel1.UseWaitCursor = true;
            this.faLabel1.Value = "Mã đvcs";
            // 
            // txtSo_phieu_yc
            // 
            this.txtSo_phieu_yc.AttachInGrid = false;
            this.txtSo_phieu_yc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtSo_phieu_yc.Items = null;
            this.txtSo_phieu_yc.Location = new System.Drawing.Point(106, 33);
            this.txtSo_phieu_yc.MaxLength = 0;
            this.txtSo_phieu_yc.Name = "txtSo_phieu_yc";
            this.txtSo_phieu_yc.OldValue = null;
            this.txtSo_phieu_yc.PostValidation.Validation = C1.Win.C1Input.PostValidationTypeEnum.NotEmpty;
            this.txtSo_phieu_yc.PreValidation.Inherit = (C1.Win.C1Input.PreValidationInheritFlags)((((C1.Win.C1Input.PreValidationInheritFlags.GotFocus | C1.Win.C1Input.PreValidationInheritFlags.LostFocus) 
            | C1.Win.C1Input.PreValidationInheritFlags.Keyboard)));
            this.txtSo_phieu_yc.PreValidation.Validation = C1.Win.C1Input.PreValidationTypeEnum.AlwaysValid;
            this.txtSo_phieu_yc.Size = new System.Drawing.Size(85, 20);
            this.txtSo_phieu_yc.TabIndex = 1;
            this.txtSo_phieu_yc.Tag = null;
            this.txtSo_phieu_yc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtSo_phieu_yc.TrimStart = true;
            // 
            // txtMa_ncc
            // 
            this.txtMa_ncc.AttachInGrid = false;
            this.txtMa_ncc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtMa_ncc.Items = null;
            this.txtMa_ncc.Location = new System.Drawing.Point(101, 81);
            this.txtMa_ncc.MaxLength = 0;
            this.txtMa_ncc.Name = "txtMa_ncc";
            this.txtMa_ncc.OldValue = null;
            this.txtMa_ncc.PostValidation.Validation = C1.Win.C1Input.PostValidationTypeEnum.NotEmpty;
            this.txtMa_ncc.PreValidation.Inherit = (C1.Win.C1Input.PreValidationInheritFlags)((((C1.Win.C1Input.PreValidationInheritFlags.GotFocus | C1.Win.C1Input.PreValidationInheritFlags.LostFocus) 
            | C1.Win.C1Input.PreValidationInheritFlags.Keyboard)));
            this.txtMa_ncc.PreValidation.Validation = C1.Win.C1Input.PreValidationTypeEnum.AlwaysValid;
            this.txtMa_ncc.Size = new System.Drawing.Size(85, 20);
            this.txtMa_ncc.TabIndex = 155;
            this.txtMa_ncc.Tag = "#NB#";
            // 
            // lblTen_ncc
            // 
            this.lblTen_ncc.AutoSize = true;
            this.lblTen_ncc.Location = new System.Drawing.Point(192, 85);
            this.lblTen_ncc.Name = "lblTen_ncc";
            this.lblTen_ncc.Size = new System.Drawing.Size(60, 13);
            this.lblTen_ncc.TabIndex = 157;
            this.lblTen_ncc.Tag = null;
            this.lblTen_ncc.Value = "";
            // 
            // faLabel4
            // 
            this.faLabel4.AutoSize = true;
            this.faLabel4.Location = new System.Drawing.Point(13, 85);
            this.faLabel4.Name = "faLabel4";
            this.faLabel4.Size = new System.Drawing.Size(48, 13);
            this.faLabel4.TabIndex = 156;
            this.faLabel4.UseWaitCursor = true;
            this.faLabel4.Value = "Mã NCC";
            // 
            // frmDataFilter
            // 
            this.ClientSize = new System.Drawing.Size(385, 145);
            this.Controls.Add(this.txtMa_dvcs);
            this.Controls.Add(this.lblTen_dvcs);
            this.Controls.Add(this.faLabel1);
            this.Controls.Add(this.txtNgay_Ct1);
            this.Controls.Add(this.faLabel2);
            this.Controls.Add(this.faLabel22);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtSo_phieu_yc);
            this.Controls.Add(this.faGroupBox1);
            this.Name = "frmDataFilter";
            this.Load += new System.EventHandler(this.frmDataFilter_Load);
            this.faGroupBox1.ResumeLayout(false);
            this.faGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNgay_Ct2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNgay_Ct1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.faLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.faLabel22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMa_dvcs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTen_dvcs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.faLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSo_phieu_yc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMa_ncc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTen_ncc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.faLabel4)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
