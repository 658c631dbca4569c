/*
 * Holds the voucher form's methods that voucherlib calls by name. vFCRate recomputes the
 * base-currency columns of the lines, the rows holding tien_cp_nt and the header totals from their
 * foreign-currency columns, at the rate typed in txtTy_Gia. vTextRefresh and vCaptionRefresh run
 * from voucherlib's Refresh on each position or mode change, in that order. The first copies the
 * lookup boxes' values into OldValue. The second applies the menu state, opens or locks the header
 * controls and grids by CheckRights("edit"), sets the check boxes from the current header and
 * resets the lines grid's column maps.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using C1.Win.C1Input;
using System.Data;
using FA.Global;
using FA.Form.Control;
using C1.Win.C1List;
using C1.Win.C1FlexGrid;
using Math = FA.Global.Math;
using static FA.Global.Public;

namespace voucher
{
    public partial class voucher : FAForm
    {

        /// <summary>
        /// Called by txtTy_Gia_Validated before it updates OldValue. This test is what lets the
        /// conversion run, and it stays off once OldValue equals Value.
        /// </summary>
        public void vFCRate()
        {
            if (voucherlib.voucherlib.txtTy_Gia.Value != voucherlib.voucherlib.txtTy_Gia.OldValue)
            {
                // The rate is read from the text box. txtTy_Gia_Validated has just copied the same
                // value into Ty_Gia.
                decimal m_ty_gia = Get_Decimal(voucherlib.voucherlib.txtTy_Gia.Value);
                int i = 0;
                DataRowView dr;
                decimal gia_nt, tien_nt, tien_nt0, gia_nt0, nk_nt, cp_vc_nt, cp_bh_nt, cp_khac_nt, cp_nt, ck_nt, thue_nt, gia_mua_nt, tien_mua_nt;
                // ListDataViews[1] is filtered to the current voucher, so only its lines are
                // converted.
                for (i = 0; i < voucherlib.voucherlib.ListDataViews[1].Count; i++)
                {
                    dr = voucherlib.voucherlib.ListDataViews[1][i];

                    gia_mua_nt = Get_Decimal(dr["gia_mua_nt"]);
                    tien_mua_nt = Get_Decimal(dr["tien_mua_nt"]);
                    gia_nt0 = Get_Decimal(dr["gia_nt0"]);
                    tien_nt0 = Get_Decimal(dr["tien_nt0"]);
                    nk_nt = Get_Decimal(dr["nk_nt"]);
                    cp_vc_nt = Get_Decimal(dr["cp_vc_nt"]);  
                    cp_bh_nt = Get_Decimal(dr["cp_bh_nt"]);  
                    cp_khac_nt = Get_Decimal(dr["cp_khac_nt"]);  
                    cp_nt = Get_Decimal(dr["cp_nt"]);
                    ck_nt = Get_Decimal(dr["ck_nt"]);
                    thue_nt = Get_Decimal(dr["thue_nt"]);
                    gia_nt = Get_Decimal(dr["gia_nt"]);
                    tien_nt = Get_Decimal(dr["tien_nt"]);
                    
                    // Each base-currency column is its foreign column times the rate. Prices round
                    // to M_ROUND_GIA places and amounts to M_ROUND_TIEN. For example, tien_nt
                    // 1,234.56 at a rate of 23,000 gives tien 28,394,880. The pair gia_nt0 and
                    // tien_nt0 feeds gia0 and tien0.
                    dr["gia_mua"] = Math.Round(gia_mua_nt * m_ty_gia, Options.Int("M_ROUND_GIA"));
                    dr["tien_mua"] = Math.Round(tien_mua_nt * m_ty_gia, Options.Int("M_ROUND_TIEN"));

                    dr["ck"] = Math.Round(ck_nt * m_ty_gia, Options.Int("M_ROUND_TIEN"));
                    dr["thue"] = Math.Round(thue_nt * m_ty_gia, Options.Int("M_ROUND_TIEN"));
                    
                    dr["gia0"] = Math.Round(gia_nt0 * m_ty_gia, Options.Int("M_ROUND_GIA"));
                    dr["tien0"] = Math.Round(tien_nt0 * m_ty_gia, Options.Int("M_ROUND_TIEN"));
                    
                    dr["nk"] = Math.Round(nk_nt * m_ty_gia, Options.Int("M_ROUND_TIEN"));
                    dr["cp_vc"] = Math.Round(cp_vc_nt * m_ty_gia, Options.Int("M_ROUND_TIEN"));
                    dr["cp_bh"] = Math.Round(cp_bh_nt * m_ty_gia, Options.Int("M_ROUND_TIEN"));
                    dr["cp_khac"] = Math.Round(cp_khac_nt * m_ty_gia, Options.Int("M_ROUND_TIEN"));
                    dr["cp"] = Math.Round(cp_nt * m_ty_gia, Options.Int("M_ROUND_TIEN"));

                    dr["gia"] = Math.Round(gia_nt * m_ty_gia, Options.Int("M_ROUND_GIA"));
                    dr["tien"] = Math.Round(tien_nt * m_ty_gia, Options.Int("M_ROUND_TIEN"));
                }
                // On the rows of ListDataViews[2], only tien_cp is recomputed, with amount
                // rounding.
                for (i = 0; i < voucherlib.voucherlib.ListDataViews[2].Count; i++)
                {
                    dr = voucherlib.voucherlib.ListDataViews[2][i];
                    decimal tien_cp_nt;
                    tien_cp_nt = Get_Decimal(dr["tien_cp_nt"]);
                    dr["tien_cp"] = Math.Round(tien_cp_nt * m_ty_gia, Options.Int("M_ROUND_TIEN"));
                }
                // drvPh is non-null here because txtTy_Gia_Validated returns early when there is
                // no header.
                decimal t_tien_mua_nt = Get_Decimal(voucherlib.voucherlib.drvPh["t_tien_mua_nt"]);
                decimal t_tien_nt0  = Get_Decimal(voucherlib.voucherlib.drvPh["t_tien_nt0"]);
                decimal t_cp_nt     = Get_Decimal(voucherlib.voucherlib.drvPh["t_cp_nt"]);
                decimal t_nk_nt     = Get_Decimal(voucherlib.voucherlib.drvPh["t_nk_nt"]);
                decimal t_thue_nt   = Get_Decimal(voucherlib.voucherlib.drvPh["t_thue_nt"]);
                decimal t_ck_nt     = Get_Decimal(voucherlib.voucherlib.drvPh["t_ck_nt"]);
                decimal t_tt_nt     = Get_Decimal(voucherlib.voucherlib.drvPh["t_tt_nt"]);
                decimal t_tien_nt   = Get_Decimal(voucherlib.voucherlib.drvPh["t_tien_nt"]);

                // Each chained assignment writes the same rounded value to the header column and
                // to its total box. The header totals come from the header's own foreign totals,
                // not from sums of the converted lines.
                voucherlib.voucherlib.drvPh["t_tien_mua"]  = ((voucher)voucherlib.voucherlib.frmVoucher).txtT_tien_mua.Value  = Math.Round(t_tien_mua_nt * m_ty_gia, Options.Int("M_ROUND_TIEN"));
                voucherlib.voucherlib.drvPh["t_tien0"] = ((voucher)voucherlib.voucherlib.frmVoucher).txtT_Tien0.Value = Math.Round(t_tien_nt0 * m_ty_gia, Options.Int("M_ROUND_TIEN"));
                voucherlib.voucherlib.drvPh["t_cp"]    = ((voucher)voucherlib.voucherlib.frmVoucher).txtT_Cp.Value    = Math.Round(t_cp_nt * m_ty_gia, Options.Int("M_ROUND_TIEN"));
                voucherlib.voucherlib.drvPh["t_nk"]    = ((voucher)voucherlib.voucherlib.frmVoucher).txtT_Nk.Value    = Math.Round(t_nk_nt * m_ty_gia, Options.Int("M_ROUND_TIEN"));
                voucherlib.voucherlib.drvPh["t_ck"]    = ((voucher)voucherlib.voucherlib.frmVoucher).txtT_ck.Value    = Math.Round(t_ck_nt * m_ty_gia, Options.Int("M_ROUND_TIEN"));
                voucherlib.voucherlib.drvPh["t_thue"]  = ((voucher)voucherlib.voucherlib.frmVoucher).txtT_thue.Value  = Math.Round(t_thue_nt * m_ty_gia, Options.Int("M_ROUND_TIEN"));
                voucherlib.voucherlib.drvPh["t_tt"]    = ((voucher)voucherlib.voucherlib.frmVoucher).txtT_Tt.Value    = Math.Round(t_tt_nt * m_ty_gia, Options.Int("M_ROUND_TIEN"));
                voucherlib.voucherlib.drvPh["T_Tien"]  = ((voucher)voucherlib.voucherlib.frmVoucher).txtT_Tien.Value  = Math.Round(t_tien_nt * m_ty_gia, Options.Int("M_ROUND_TIEN"));
            }
        }

        /// <summary>
        /// Sets each lookup box's OldValue to the value it shows now. Refresh calls this after the
        /// form's SetDBindings.
        /// </summary>
        public void vTextRefresh()
        {
            ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_Kh.OldValue = ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_Kh.Value;
            ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_Nx.OldValue = ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_Nx.Value;
            ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_Nt.OldValue = ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_Nt.Value;
            ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_kh2.OldValue = ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_kh2.Value;
            ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_nvbh.OldValue = ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_nvbh.Value;
            ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_tt.OldValue = ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_tt.Value;
            ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_kho.OldValue = ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_kho.Value;
            ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_Gd.OldValue = ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_Gd.Value;
            ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_httt.OldValue = ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_httt.Value;
        }

        public void vCaptionRefresh()
        {
            ApplyCurrencyVisibility();
            // Holds one bit per mainTexts entry, because BitArray.And needs equal lengths. A false
            // bit switches that command off for this form. Only the first separator's bit is
            // false, and MenuState already leaves it off.
            BitArray m_curMenuItemEnableStateAnd = new BitArray(new bool[] { true, false, true, true, true, true, true, true, true, true, true, true, true, true, true });

            voucherlib.voucherlib.vlib.curMenuItemEnableState = voucherlib.voucherlib.vlib.curMenuItemEnableState.And(m_curMenuItemEnableStateAnd);
            // Applies the masked state to the menu, the toolbar and the form's own command items.
            voucherlib.voucherlib.vlib.frmVoucher_Refresh_Menu(voucherlib.voucherlib.vlib.curMenuItemEnableState, voucherlib.voucherlib.vlib.MenuItems, voucherlib.voucherlib.vlib.ToolBarButtons);

            int i;
            // CheckRights("edit") is true only while adding or editing with the matching right, so
            // viewing always takes the locking branch. In that branch, txtMa_Kh, txtSo_Ct and
            // txtMa_kh2 become read-only rather than disabled. In the other branch, the rate box
            // opens only when the currency differs from the base currency M_MA_NT0.
            if (!voucherlib.voucherlib.CheckRights("edit"))
            {
                ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_Gd.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_Kh.ReadOnly = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtOng_Ba.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtDia_chi.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtDien_Giai.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtDien_Giai2.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_nvbh.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_Nx.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtSo_Ct.ReadOnly = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtNgay_Lct.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtNgay_Ct.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtTy_Gia.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_Nt.Enabled = false;
                
                ((voucher)voucherlib.voucherlib.frmVoucher).cboAction.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_bang_gia.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_kh2.ReadOnly = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtOng_ba2.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtDia_chi2.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_So_Thue2.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_tt.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtNgay_tt.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtPt_tt_ck.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtNgay_tt_ck.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_httt.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtOng_ba3.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtDia_chi3.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_htvc.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtNgay_Nh.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtNgay_de_nghi_nh.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtNgay_hua_nh.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtThoi_gian_ch.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_kho.Enabled = false;
  
                ((voucher)voucherlib.voucherlib.frmVoucher).txtLoai_gia.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtCach_tinh_thue.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtCach_tinh_gv.Enabled = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtCach_tinh_ck.Enabled = false;

                // While locked, no detail grid allows adding, editing or deleting rows.
                for (i = 0; i < voucherlib.voucherlib.ListGridDetails.Length; i++)
                {
                    voucherlib.voucherlib.ListGridDetails[i].AllowAddNew = false;
                    voucherlib.voucherlib.ListGridDetails[i].AllowEditing = false;
                    voucherlib.voucherlib.ListGridDetails[i].AllowDelete = false;
                }

                }
            else
            {
                ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_Gd.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_Kh.ReadOnly = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtOng_Ba.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtDia_chi.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtDien_Giai.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtDien_Giai2.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_nvbh.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_Nx.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtSo_Ct.ReadOnly = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtNgay_Lct.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtNgay_Ct.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtTy_Gia.Enabled = (voucherlib.voucherlib.Ma_Nt == FA.Global.Options.Str("M_MA_NT0")) ? false : true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_Nt.Enabled = true;

                ((voucher)voucherlib.voucherlib.frmVoucher).cboAction.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_bang_gia.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_kh2.ReadOnly = false;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtOng_ba2.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtDia_chi2.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_So_Thue2.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_tt.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtNgay_tt.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtPt_tt_ck.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtNgay_tt_ck.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_httt.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtOng_ba3.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtDia_chi3.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_htvc.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtNgay_Nh.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtNgay_de_nghi_nh.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtNgay_hua_nh.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtThoi_gian_ch.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtMa_kho.Enabled = true;
                
                ((voucher)voucherlib.voucherlib.frmVoucher).txtLoai_gia.Enabled = true;
                ((voucher)voucherlib.voucherlib.frmVoucher).txtCach_tinh_thue.Enabled = true;
                // A nonzero static_cach_tinh_ck keeps txtCach_tinh_ck off even while editing. Zero
                // leaves the box to the user.
                if (static_cach_tinh_ck != 0)
                    ((voucher)voucherlib.voucherlib.frmVoucher).txtCach_tinh_ck.Enabled = false;
                else
                    ((voucher)voucherlib.voucherlib.frmVoucher).txtCach_tinh_ck.Enabled = true;
                // The same rule applies to txtCach_tinh_gv, driven by static_cach_tinh_gv.
                if (static_cach_tinh_gv != 0)
                    ((voucher)voucherlib.voucherlib.frmVoucher).txtCach_tinh_gv.Enabled = false;
                else
                    ((voucher)voucherlib.voucherlib.frmVoucher).txtCach_tinh_gv.Enabled = true;

                // While editing, every detail grid allows adding, editing and deleting rows.
                for (i = 0; i < voucherlib.voucherlib.ListGridDetails.Length; i++)
                {
                    voucherlib.voucherlib.ListGridDetails[i].AllowAddNew = true;
                    voucherlib.voucherlib.ListGridDetails[i].AllowEditing = true;
                    voucherlib.voucherlib.ListGridDetails[i].AllowDelete = true;
                }
                // Runs after the boxes above are enabled, so any control it changes keeps its
                // setting.
                Ma_Gd_Refresh();
            }

            // Runs in both modes, after the enabling, so the check boxes show the current header
            // either way.
            SetCheckBoxDataBinding();
            // Runs on every refresh, so dvt_ck4 and dvt_ck5 get their single-entry maps back each
            // time.
            InitDataMap();
            Hide_Col_Yn();
        }

        private void SetCheckBoxDataBinding()
        {
            // The empty catch leaves the boxes as they were on any error. For example, with no
            // header drvPh is null and the first read throws.
            try
            {

                // Each box is checked only when its header field reads 1. Values such as 0 or 2
                // leave it unchecked.
                if (Get_Int(voucherlib.voucherlib.drvPh["loai_gia"]) == 1)
                    ((voucher)voucherlib.voucherlib.frmVoucher).txtLoai_gia.Checked = true;
                else
                    ((voucher)voucherlib.voucherlib.frmVoucher).txtLoai_gia.Checked = false;

                if (Get_Int(voucherlib.voucherlib.drvPh["cach_tinh_ck"]) == 1)
                    ((voucher)voucherlib.voucherlib.frmVoucher).txtCach_tinh_ck.Checked = true;
                else
                    ((voucher)voucherlib.voucherlib.frmVoucher).txtCach_tinh_ck.Checked = false;

                if (Get_Int(voucherlib.voucherlib.drvPh["cach_tinh_gv"]) == 1)
                    ((voucher)voucherlib.voucherlib.frmVoucher).txtCach_tinh_gv.Checked = true;
                else
                    ((voucher)voucherlib.voucherlib.frmVoucher).txtCach_tinh_gv.Checked = false;

                if (Get_Int(voucherlib.voucherlib.drvPh["cach_tinh_thue"]) == 1)
                    ((voucher)voucherlib.voucherlib.frmVoucher).txtCach_tinh_thue.Checked = true;
                else
                    ((voucher)voucherlib.voucherlib.frmVoucher).txtCach_tinh_thue.Checked = false;
            }
            catch
            {

            }
        }
        /// <summary>
        /// Gives each of dvt_ck4 and dvt_ck5 on the lines grid a map with one entry: "2" shown as
        /// "2-Sau ck" for dvt_ck4, and "3" shown as "3-Sau ck4" for dvt_ck5.
        /// </summary>
        public static void InitDataMap()
        {
            DataTable dt2 = new DataTable();
            dt2.TableName = "madvtck4";
            dt2.Columns.Add("id", typeof(String));
            dt2.Columns.Add("name", typeof(String));
            DataRow dr2 = dt2.NewRow();
            dr2["id"] = "2";
            dr2["name"] = "2-Sau ck";
            dt2.Rows.Add(dr2);
            // ListGridDetails[0] is the lines grid, which exists only after VoucherInit(true).
            initgridcombo(voucherlib.voucherlib.ListGridDetails[0], "dvt_ck4", dt2);

            DataTable dt3 = new DataTable();
            dt3.TableName = "madvtck5";
            dt3.Columns.Add("id", typeof(String));
            dt3.Columns.Add("name", typeof(String));
            DataRow dr3 = dt3.NewRow();
            dr3["id"] = "3";
            dr3["name"] = "3-Sau ck4";
            dt3.Rows.Add(dr3);
            initgridcombo(voucherlib.voucherlib.ListGridDetails[0], "dvt_ck5", dt3);
        }
        /// <summary>
        /// Gives dvt_ck4 and dvt_ck5 the same four-entry map, ids "0" through "3", each shown with
        /// its caption.
        /// </summary>
        public static void InitDataMap2()
        {
            DataTable dt2 = new DataTable();
            dt2.TableName = "madvtck";
            dt2.Columns.Add("id", typeof(String));
            dt2.Columns.Add("name", typeof(String));
            DataRow dr2 = dt2.NewRow();
            dr2["id"] = "0";
            dr2["name"] = "0-Cố định";
            dt2.Rows.Add(dr2);
            dr2 = dt2.NewRow();
            dr2["id"] = "1";
            dr2["name"] = "1-Tiền nhập";
            dt2.Rows.Add(dr2);
            dr2 = dt2.NewRow();
            dr2["id"] = "2";
            dr2["name"] = "2-Sau ck";
            dt2.Rows.Add(dr2);
            dr2 = dt2.NewRow();
            dr2["id"] = "3";
            dr2["name"] = "3-Sau ck4";
            dt2.Rows.Add(dr2);
            initgridcombo(voucherlib.voucherlib.ListGridDetails[0], "dvt_ck4", dt2);
            initgridcombo(voucherlib.voucherlib.ListGridDetails[0], "dvt_ck5", dt2);

        }

        private static void initgridcombo(FAGrid _grid, string _column, DataTable _dtmap)
        {
            // Each call replaces the shared dvt_ck_map, so the field keeps only the last map
            // built. The column uses the map assigned to it, which maps the id column to the name
            // column.
            dvt_ck_map = new MultiColumnDictionary(_dtmap, "id", new string[] { "name" }, 0);
            _grid.Cols[_column].DataMap = dvt_ck_map;
        }
    }
}
