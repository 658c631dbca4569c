/*
 * Asks for a unit code and a price table code in a modal dialog. The unit code starts from
 * voucher.ma_dvcs_loc, the value frmDataFilter writes, and is written back there on OK, so both
 * dialogs share one current unit. The price table box is bound to the dmbanggia lookup on load.
 * The unit box resolves its code through a dmdvcs lookup when it is validated.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using FA.Form.Control;
using FA.Global;
namespace voucher
{
    public class frmDataFilter2 : Form
    {
        private FAButton btnOk;
        private FATextBox txtMa_bang_gia;
        private FALabel faLabel2;
        private FALabel lblTen_bang_gia;
        private FAGroupBox faGroupBox1;
        private FATextBox txtMa_dvcs;
        private FALabel lblTen_dvcs;
        private FALabel faLabel9;
        private System.ComponentModel.IContainer components = null;

        public frmDataFilter2()
        {
            InitializeComponent();
        }

       

        private void Filter_Load(object sender, EventArgs e)
        {
            new FA.Form.LookUpLib(this.txtMa_bang_gia, this.lblTen_bang_gia, false, false, "dmbanggia");
            this.txtMa_dvcs.Value = voucher.ma_dvcs_loc;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // An empty unit code shows message 944 and puts focus back in the box. DialogResult is
            // not set, so the dialog stays open until a code is given.
            if (Public.Get_String(this.txtMa_dvcs.Value)
                == string.Empty)
            {
                Msg.Alert (FA.Global.Message.Str ( "944"));
                this.txtMa_dvcs.Focus();
            }
            else
            {
                voucher.ma_dvcs_loc = Public.Get_String(this.txtMa_dvcs.Value);
                // Setting DialogResult on a modal form closes it and returns OK from ShowDialog.
                this.DialogResult = DialogResult.OK;
            }
        }



        private void txtMa_Dvcs_Validated(object sender, EventArgs e)
        {
            string m_ma_dvcs = Public.Get_String(this.txtMa_dvcs.Value);
            string m_oldma_dvcs = Public.Get_String(this.txtMa_dvcs.OldValue);
            // The lookup runs only when the text differs from OldValue or is empty. An unchanged,
            // non-empty code skips it, while an empty box still triggers it.
            if (string.Compare(m_ma_dvcs, m_oldma_dvcs) != 0 || m_ma_dvcs == string.Empty)
            {
                FA.Form.LookUpLib lk = new FA.Form.LookUpLib(m_ma_dvcs, true, true, "dmdvcs");
                // A null drvReturn leaves the typed text in the box and the name label unchanged.
                // A returned row replaces both with its ma_dvcs and ten_dvcs.
                if (lk.drvReturn != null)
                {
                    m_ma_dvcs = Public.Get_String(lk.drvReturn["ma_dvcs"]);
                    string m_ten_dvcs = Public.Get_String(lk.drvReturn["ten_dvcs"]);
                    this.txtMa_dvcs.Value = m_ma_dvcs;
                    this.lblTen_dvcs.Value = m_ten_dvcs;
                }
            }          
        }

        #region Windows Forms Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDataFilter2));
            this.btnOk = new FA.Form.Control.FAButton();
            this.txtMa_bang_gia = new FA.Form.Control.FATextBox();
            this.faLabel2 = new FA.Form.Control.FALabel();
            this.lblTen_bang_gia = new FA.Form.Control.FALabel();
            this.faGroupBox1 = new FA.Form.Control.FAGroupBox();
            this.txtMa_dvcs = new FA.Form.Control.FATextBox();
            this.lblTen_dvcs = new FA.Form.Control.FALabel();
            this.faLabel9 = new FA.Form.Control.FALabel();
            ((System.ComponentModel.ISupportInitialize)(this.txtMa_bang_gia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.faLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTen_bang_gia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMa_dvcs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTen_dvcs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.faLabel9)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.Location = new System.Drawing.Point(14, 71);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(88, 24);
            this.btnOk.TabIndex = 2;
            this.btnOk.Tag = "#L=205#";
            this.btnOk.Text = "&Nhận";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // txtMa_bang_gia
            // 
            this.txtMa_bang_gia.AttachInGrid = false;
            this.txtMa_bang_gia.Items = null;
            this.txtMa_bang_gia.Location = new System.Drawing.Point(110, 35);
            this.txtMa_bang_gia.MaxLength = 0;
            this.txtMa_bang_gia.Name = "txtMa_bang_gia";
            this.txtMa_bang_gia.OldValue = null;
            this.txtMa_bang_gia.PostValidation.Validation = C1.Win.C1Input.PostValidationTypeEnum.NotEmpty;
            this.txtMa_bang_gia.PreValidation.Inherit = ((C1.Win.C1Input.PreValidationInheritFlags)(((C1.Win.C1Input.PreValidationInheritFlags.GotFocus | C1.Win.C1Input.PreValidationInheritFlags.LostFocus)
                            | C1.Win.C1Input.PreValidationInheritFlags.Keyboard)));
            this.txtMa_bang_gia.PreValidation.Validation = C1.Win.C1Input.PreValidationTypeEnum.AlwaysValid;
            this.txtMa_bang_gia.Size = new System.Drawing.Size(86, 20);
            this.txtMa_bang_gia.TabIndex = 1;
            this.txtMa_bang_gia.Tag = null;
            // 
            // faLabel2
            // 
            this.faLabel2.AutoSize = true;
            this.faLabel2.Location = new System.Drawing.Point(22, 39);
            this.faLabel2.Name = "faLabel2";
            this.faLabel2.Size = new System.Drawing.Size(48, 13);
            this.faLabel2.TabIndex = 23;
            this.faLabel2.Tag = "#L=943#";
            this.faLabel2.Value = "Bảng giá";
            // 
            // lblTen_bang_gia
            // 
            this.lblTen_bang_gia.AutoSize = true;
            this.lblTen_bang_gia.Location = new System.Drawing.Point(202, 39);
            this.lblTen_bang_gia.Name = "lblTen_bang_gia";
            this.lblTen_bang_gia.Size = new System.Drawing.Size(86, 13);
            this.lblTen_bang_gia.TabIndex = 21;
            this.lblTen_bang_gia.Tag = null;
            this.lblTen_bang_gia.Value = "";
            // 
            // faGroupBox1
            // 
            this.faGroupBox1.Location = new System.Drawing.Point(6, -2);
            this.faGroupBox1.Name = "faGroupBox1";
            this.faGroupBox1.Size = new System.Drawing.Size(453, 67);
            this.faGroupBox1.TabIndex = 0;
            this.faGroupBox1.TabStop = false;
            // 
            // txtMa_dvcs
            // 
            this.txtMa_dvcs.AttachInGrid = false;
            this.txtMa_dvcs.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtMa_dvcs.Items = null;
            this.txtMa_dvcs.Location = new System.Drawing.Point(110, 12);
            this.txtMa_dvcs.MaxLength = 0;
            this.txtMa_dvcs.Name = "txtMa_dvcs";
            this.txtMa_dvcs.OldValue = null;
            this.txtMa_dvcs.PostValidation.Validation = C1.Win.C1Input.PostValidationTypeEnum.NotEmpty;
            this.txtMa_dvcs.PreValidation.Inherit = ((C1.Win.C1Input.PreValidationInheritFlags)(((C1.Win.C1Input.PreValidationInheritFlags.GotFocus | C1.Win.C1Input.PreValidationInheritFlags.LostFocus)
                            | C1.Win.C1Input.PreValidationInheritFlags.Keyboard)));
            this.txtMa_dvcs.PreValidation.Validation = C1.Win.C1Input.PreValidationTypeEnum.AlwaysValid;
            this.txtMa_dvcs.Size = new System.Drawing.Size(86, 20);
            this.txtMa_dvcs.TabIndex = 0;
            this.txtMa_dvcs.Tag = "#NB#";
            this.txtMa_dvcs.Validated += new System.EventHandler(this.txtMa_Dvcs_Validated);
            // 
            // lblTen_dvcs
            // 
            this.lblTen_dvcs.AutoSize = true;
            this.lblTen_dvcs.Location = new System.Drawing.Point(202, 16);
            this.lblTen_dvcs.Name = "lblTen_dvcs";
            this.lblTen_dvcs.Size = new System.Drawing.Size(65, 13);
            this.lblTen_dvcs.TabIndex = 61;
            this.lblTen_dvcs.Tag = null;
            this.lblTen_dvcs.Value = "";
            // 
            // faLabel9
            // 
            this.faLabel9.AutoSize = true;
            this.faLabel9.Location = new System.Drawing.Point(23, 16);
            this.faLabel9.Name = "faLabel9";
            this.faLabel9.Size = new System.Drawing.Size(48, 13);
            this.faLabel9.TabIndex = 60;
            this.faLabel9.Tag = "#L=917#";
            this.faLabel9.Value = "Mã đvcs";
            // 
            // frmDataFilter2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(462, 105);
            this.Controls.Add(this.txtMa_dvcs);
            this.Controls.Add(this.lblTen_dvcs);
            this.Controls.Add(this.faLabel9);
            this.Controls.Add(this.txtMa_bang_gia);
            this.Controls.Add(this.faLabel2);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblTen_bang_gia);
            this.Controls.Add(this.faGroupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmDataFilter2";
            this.RightToLeftLayout = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmFilter";
            this.Load += new System.EventHandler(this.Filter_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtMa_bang_gia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.faLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTen_bang_gia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMa_dvcs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTen_dvcs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.faLabel9)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


    }

}
