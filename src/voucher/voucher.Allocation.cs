/*
 * Recomputes the purchase voucher's detail rows: it spreads header-level discounts and charges
 * over the lines, then derives net cost, import tax, VAT and unit prices for each line. The detail
 * rows in ListDataViews[1], the charge rows in ListDataViews[2] and the header row drvPh are
 * shared through voucherlib. AllocateCharge zeroes and refills the charge columns, has AuditCharge
 * settle the category totals, then calls ReCalAllOnRows, which first runs AllocateDiscount.
 * Add_Ctlo keeps one lot row in the Ctlo table per detail line, updating it when one exists and
 * building one from the header and the detail line otherwise.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel.Design;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using FA.Global;
using FA.Form.Control;
using FA.Business;
using solib;
using Math = FA.Global.Math;

namespace voucher
{
	public partial class voucher : FAForm
	{

        /// <summary>
        /// Rebuilds the derived amounts of every detail row from its stored inputs, then refreshes
        /// totals and the first detail grid. Callers can rely on ck3/ck_nt3 being current, because
        /// the discount allocation runs first.
        /// </summary>
        void ReCalAllOnRows()
        {
            // Must run before the loop: the loop reads ck_nt3 and ck3, which AllocateDiscount
            // overwrites.
            AllocateDiscount();

            // Header switches: cach_tinh_thue = 1 taxes the amount after discounts, loai_gia = 1
            // treats tien_mua as tax-inclusive, cach_tinh_ck = 1 takes discounts off the cost
            // price, and cach_tinh_gv = 1 adds VAT to it.
            int cachTinhThue = Public.Get_Int(voucherlib.voucherlib.drvPh["cach_tinh_thue"]);
            int loaiGia = Public.Get_Int(voucherlib.voucherlib.drvPh["loai_gia"]);
            int cachTinhCk = Public.Get_Int(voucherlib.voucherlib.drvPh["cach_tinh_ck"]);
            int cachTinhGv = Public.Get_Int(voucherlib.voucherlib.drvPh["cach_tinh_gv"]);

            foreach (DataRowView row in voucherlib.voucherlib.ListDataViews[1])
            {
                decimal soLuong = Public.Get_Decimal(row["so_luong"]);

                decimal tienMuaNT = Public.Get_Decimal(row["tien_mua_nt"]);
                decimal tienMua = Public.Get_Decimal(row["tien_mua"]);

                decimal giaNT0 = Public.Get_Decimal(row["gia_nt0"]);
                decimal gia0 = Public.Get_Decimal(row["gia0"]);
                decimal tienNT0 = Public.Get_Decimal(row["tien_nt0"]);
                decimal tien0 = Public.Get_Decimal(row["tien0"]);

                decimal ptCK = Public.Get_Decimal(row["pt_ck"]);
                decimal ckNT = Public.Get_Decimal(row["ck_nt"]);
                decimal ck = Public.Get_Decimal(row["ck"]);
                decimal ckNT2 = Public.Get_Decimal(row["ck_nt2"]);
                decimal ck2 = Public.Get_Decimal(row["ck2"]);
                decimal ckNT3 = Public.Get_Decimal(row["ck_nt3"]);
                decimal ck3 = Public.Get_Decimal(row["ck3"]);

                decimal thueSuat = Public.Get_Decimal(row["thue_suat"]);
                decimal thueNT = Public.Get_Decimal(row["thue_nt"]);
                decimal thue = Public.Get_Decimal(row["thue"]);

                decimal nkNT = Public.Get_Decimal(row["nk_nt"]);
                decimal nk = Public.Get_Decimal(row["nk"]);

                decimal amountNT = 0, amount = 0;
                // A non-zero percentage overrides any typed ck amount; a zero percentage leaves
                // ck_nt/ck as stored. Example: pt_ck 5 on tien_mua_nt 200 gives ck_nt 10.
                if (ptCK != 0)
                {
                    ckNT = Math.Round(ptCK * tienMuaNT / 100, Options.Int("M_ROUND_TIEN_NT"));
                    ck = Math.Round(ptCK * tienMua / 100, Options.Int("M_ROUND_TIEN"));

                    // In the base currency both amounts are taken from the foreign amount at
                    // base-currency rounding, so ck_nt and ck stay equal.
                    if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                        ckNT = ck = Math.Round(ptCK * tienMuaNT / 100, Options.Int("M_ROUND_TIEN"));
                    row["ck_nt"] = ckNT;
                    row["ck"] = ck;
                }
                amountNT = tienMuaNT;
                amount = tienMua;

                // Cach tinh Ck/Thue ?
                if (cachTinhThue == 1)
                {
                    // Subtracts all three discount tiers, including the header-level ck3 spread by
                    // AllocateDiscount.
                    amountNT = tienMuaNT - (ckNT + ckNT2 + ckNT3);
                    amount = tienMua - (ck + ck2 + ck3);
                }

                // Giá mua ??
                if (loaiGia == 1)
                {
                    // Removes VAT from a tax-inclusive amount. Example: 110 at 10% gives 110 ×
                    // 100/110 = 100. The base amount is then rebuilt from the foreign one at
                    // Ty_Gia, so the stored tien_mua is not used here.
                    amountNT = Math.Round(amountNT * (100 / (100 + thueSuat)), Options.Int("M_ROUND_TIEN_NT"));
                    amount = Math.Round(amountNT * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_TIEN"));
                }

                // The same base-currency equalisation recurs for every pair below, keeping each
                // _nt column equal to its base column when the voucher currency is the base
                // currency.
                if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                    amount = amountNT = Math.Round(amountNT, Options.Int("M_ROUND_TIEN"));

                tienNT0 = amountNT;
                tien0 = amount;
                // With zero quantity the pre-tax prices keep their stored values, and no division
                // by zero occurs.
                if (soLuong != 0)
                {
                    giaNT0 = Math.Round(tienNT0 / soLuong, Options.Int("M_ROUND_GIA_NT"));
                    gia0 = Math.Round(giaNT0 * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_GIA"));
                }

                if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                {
                    gia0 = giaNT0 = Math.Round(giaNT0, Options.Int("M_ROUND_GIA"));
                    tien0 = tienNT0 = Math.Round(tienNT0, Options.Int("M_ROUND_TIEN"));
                }

                row["gia_nt0"] = giaNT0;
                row["gia0"] = gia0;
                row["tien_nt0"] = tienNT0;
                row["tien0"] = tien0;

                // Import tax is recomputed only when the row has a rate. With a zero rate,
                // nk_nt/nk keep their stored values, and those still feed the VAT and cost below.
                decimal thueSuatNK = Public.Get_Decimal(row["thue_suat_nk"]);
                if (thueSuatNK != 0)
                {
                    row["nk_nt"] = nkNT = Math.Round(tienNT0 * thueSuatNK / 100, Options.Int("M_ROUND_TIEN_NT"));
                    row["nk"] = nk = Math.Round(nkNT * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_TIEN"));
                    if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                    {
                        row["nk_nt"] = nkNT = Math.Round(nkNT, Options.Int("M_ROUND_TIEN"));
                        row["nk"] = nk = nkNT;
                    }
                }

                // VAT is charged on the net amount plus import tax. Example: 100 + 5 at 10% gives
                // 10.5.
                thueNT = Math.Round((amountNT + nkNT) * thueSuat / 100, Options.Int("M_ROUND_TIEN_NT"));
                thue = Math.Round(thueNT * voucherlib.voucherlib.Ty_Gia, Options.Int("M_ROUND_TIEN"));
                if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                    thue = thueNT = Math.Round((amountNT + nkNT) * thueSuat / 100, Options.Int("M_ROUND_TIEN"));

                row["thue_nt"] = thueNT;
                row["thue"] = thue;

                // A zero-quantity line has no unit price, so its cost price and cost amount are
                // forced to 0.
                if (soLuong == 0)
                {
                    row["gia_nt"] = 0;
                    row["gia"] = 0;
                    row["tien_nt"] = 0;
                    row["tien"] = 0;
                }
                else
                {
                    decimal cpNT = Public.Get_Decimal(row["cp_nt"]);
                    decimal cp = Public.Get_Decimal(row["cp"]);

                    // Cost builds up from the net amount, import tax and allocated charges (cp,
                    // which AuditCharge sums). With cach_tinh_thue and cach_tinh_ck both 1, the
                    // discounts are subtracted here a second time.
                    decimal tongTienNT = amountNT + nkNT + cpNT;
                    decimal tongTien = amount + nk + cp;
                    if (cachTinhCk == 1)
                    {
                        tongTienNT -= ckNT + ckNT2 + ckNT3;
                        tongTien -= ck + ck2 + ck3;
                    }

                    if (cachTinhGv == 1)
                    {
                        tongTienNT += thueNT;
                        tongTien += thue;
                    }

                    // The base unit price divides the base total directly, rather than converting
                    // giaNT at Ty_Gia.
                    decimal giaNT = Math.Round(tongTienNT / soLuong, Options.Int("M_ROUND_GIA_NT"));
                    decimal gia = Math.Round(tongTien / soLuong, Options.Int("M_ROUND_GIA"));

                    if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                    {
                        tongTien = tongTienNT = Math.Round(tongTienNT, Options.Int("M_ROUND_TIEN"));
                        gia = giaNT = Math.Round(giaNT, Options.Int("M_ROUND_GIA"));
                    }

                    row["gia_nt"] = giaNT;
                    row["gia"] = gia;
                    row["tien_nt"] = tongTienNT;
                    row["tien"] = tongTien;

                }
            }
            // Header totals are refreshed after the row loop, so they reflect every recomputed
            // row.
            UpdateTotal();
            voucherlib.voucherlib.ListGridDetails[0].Refresh();
        }
        /// <summary>
        /// Event-handler form of the charge allocation.
        /// </summary>
        void AllocateCharge(object sender, EventArgs e)
        {
            AllocateCharge();
        }
        /// <summary>
        /// Spreads each charge row in ListDataViews[2] across the detail lines by the basis set in
        /// its DmCp record, then settles the totals and recalculates prices. It does nothing unless
        /// M_MODE is 'A' or 'E'.
        /// </summary>
        void AllocateCharge()
        {
            if (voucherlib.voucherlib.M_MODE != 'A' && voucherlib.voucherlib.M_MODE != 'E')
                return;

            // Running totals of weight × quantity × he_so and volume × quantity × he_so. They are
            // the denominators for weight- and volume-based shares, and they match the per-row
            // basis used in the six-argument AllocateBy.
            decimal deWeight = 0, deVolume = 0;

            voucherlib.voucherlib.SetNotify(Options.Str("m_process"));

            // làm tất cả = 0 ban đầu
            for (int i = 0; i < voucherlib.voucherlib.ListDataViews[1].Count; i++)
            {
                // The AllocateBy overloads add to these columns, so they must start at 0, or a
                // second run would double the charges.
                DataRowView dr = voucherlib.voucherlib.ListDataViews[1][i];
                dr["cp_vc_nt"] = 0;
                dr["cp_vc"] = 0;
                dr["cp_bh_nt"] = 0;
                dr["cp_bh"] = 0;
                dr["cp_khac_nt"] = 0;
                dr["cp_khac"] = 0;

                decimal qty = Public.Get_Decimal(dr["so_luong"]);
                decimal heSo = Public.Get_Decimal(dr["he_so"]);
                decimal volume = Public.Get_Decimal(dr["volume"]);
                decimal weight = Public.Get_Decimal(dr["weight"]);

                deWeight += weight * qty*heSo;
                deVolume += volume * qty * heSo;
            }

            // tu Bill
            for (int i_dmcp = 0; i_dmcp < voucherlib.voucherlib.ListDataViews[2].Count; i_dmcp++)
            {
                DataRowView drDmCP = voucherlib.voucherlib.ListDataViews[2][i_dmcp];
                string ma_cp = Public.Get_String(drDmCP["ma_cp"]);
                decimal tien_cp = Public.Get_Decimal(drDmCP["tien_cp"]);
                decimal tien_cp_nt = Public.Get_Decimal(drDmCP["tien_cp_nt"]);

                // Looks up the first DmCp record whose ma_loai equals the charge code. Its loai_cp
                // chooses the target columns, and its loai_pb chooses the basis.
                FA.Business.BusinessTier bus = new DmCp(); bus.Where = string.Format("ma_loai = '{0}'", (ma_cp ?? "").Replace("'", "''")); bus.First = 1;
                // A charge row whose code has no DmCp record (a blank row, say) is left out.
                DataSet dsDmCp = bus.ReadData(); if (dsDmCp.Tables["dmcp"].Rows.Count <= 0) continue;

                DataRow drdmCP = dsDmCp.Tables["dmcp"].Rows[0];
                string loaicp = Public.Get_String(drdmCP["loai_cp"]);
                string loaiPB = Public.Get_String(drdmCP["loai_pb"]);


                // loai_cp 1, 2 and 3 route the amount to cp_vc, cp_bh and cp_khac respectively.
                // Each category can receive several charge rows, and they accumulate.
                string cField = "", cField_nt = "";
                if (loaicp == "1")
                {
                    cField = "cp_vc";
                    cField_nt = "cp_vc_nt";
                }
                else if (loaicp == "2")
                {
                    cField = "cp_bh";
                    cField_nt = "cp_bh_nt";
                }
                else if (loaicp == "3")
                {
                    cField = "cp_khac";
                    cField_nt = "cp_khac_nt";
                }

                #region Phan bo

                string cQ = "", cQ_nt = "";
                decimal dQ = 0, dQ_nt = 0;
                // Quantity basis: shares are row so_luong over the header t_so_luong. The same
                // basis serves both the base and the foreign amount.
                if (loaiPB == "1")
                {
                    cQ = "so_luong";
                    cQ_nt = "so_luong";
                    dQ = Public.Get_Decimal(voucherlib.voucherlib.drvPh["t_so_luong"]);
                    dQ_nt = Public.Get_Decimal(voucherlib.voucherlib.drvPh["t_so_luong"]);

                    AllocateBy(tien_cp, dQ, cQ, cField, Public.M_ROUND_TIEN);
                    AllocateBy(tien_cp_nt, dQ_nt, cQ_nt, cField_nt, Public.M_ROUND_TIEN_NT);
                }
                else if (loaiPB == "2")
                {
                    // Weight basis. The denominator comes from the rows just summed, not from a
                    // header total.
                    cQ = "weight";
                    cQ_nt = "weight";
                    dQ = deWeight;
                    dQ_nt = deWeight;

                    AllocateBy(tien_cp, dQ, cQ, cField, Public.M_ROUND_TIEN, "so_luong");
                    AllocateBy(tien_cp_nt, dQ_nt, cQ_nt, cField_nt, Public.M_ROUND_TIEN_NT, "so_luong");
                }
                else if (loaiPB == "3")
                {
                    cQ = "volume";
                    cQ_nt = "volume";
                    dQ = deVolume;
                    dQ_nt = deVolume;
                    AllocateBy(tien_cp, dQ, cQ, cField, Public.M_ROUND_TIEN, "so_luong");
                    AllocateBy(tien_cp_nt, dQ_nt, cQ_nt, cField_nt, Public.M_ROUND_TIEN_NT, "so_luong");
                }
                else if (loaiPB == "4")
                {
                    // Value basis: the base amount is spread by tien0 and the foreign amount by
                    // tien_nt0, each over its own header total. Any loai_pb other than 1–4 spreads
                    // nothing.
                    cQ = "tien0";
                    cQ_nt = "tien_nt0";
                    dQ = Public.Get_Decimal(voucherlib.voucherlib.drvPh["t_tien0"]);
                    dQ_nt = Public.Get_Decimal(voucherlib.voucherlib.drvPh["t_tien_nt0"]);

                    AllocateBy(tien_cp, dQ, cQ, cField, Public.M_ROUND_TIEN);
                    AllocateBy(tien_cp_nt, dQ_nt, cQ_nt, cField_nt, Public.M_ROUND_TIEN_NT);
                }

                #endregion
            }
            // Order matters: the charge totals are settled and cp is summed before prices are
            // recomputed, because ReCalAllOnRows adds cp into the cost.
            AuditCharge();
            ReCalAllOnRows();
            UpdateTotal();

            // Records the current user and time as the header's last editor.
            voucherlib.voucherlib.drvPh.BeginEdit();
            voucherlib.voucherlib.drvPh["user_id2"] = Session.CurrUserId;
            voucherlib.voucherlib.drvPh["date2"] = DateTime.Now;
            voucherlib.voucherlib.drvPh["time2"] = DateTime.Now;
            voucherlib.voucherlib.drvPh.EndEdit();

            voucherlib.voucherlib.SetNotify("");

        } // Allocate Charge

        /// <summary>
        /// Adds nAmount × (row[cQ] / nTQ), rounded to nRound places, to row[cField] on every detail
        /// row. Rounded shares need not add up to nAmount. Example: 1000 over three rows of 10 at 2
        /// places gives 333.33 each, 999.99 in all.
        /// </summary>
        void AllocateBy(decimal nAmount, decimal nTQ, string cQ, string cField, int nRound)
        {
            // A zero basis total would divide by zero, so the method adds nothing.
            if (nTQ == 0) return;
            for (int i = 0; i < voucherlib.voucherlib.ListDataViews[1].Count; i++)
            {
                DataRowView dr = voucherlib.voucherlib.ListDataViews[1][i];
                decimal hse = (Public.Get_Decimal(dr[cQ]) / nTQ);
                dr[cField] = Public.Get_Decimal(dr[cField]) + Math.Round(nAmount * hse, nRound);
                // Commits each row's edit as it goes.
                dr.EndEdit();
            }
        }
        /// <summary>
        /// Like the five-argument form, but each row's basis is row[cQ] × so_luong × he_so.
        /// Example: weight 2, quantity 5 and he_so 1 give a basis of 10, and out of a total of 40
        /// that row takes a quarter.
        /// </summary>
        void AllocateBy(decimal nAmount, decimal nTQ, string cQ, string cField, int nRound, string cQty)
        {
            if (nTQ == 0) return;
            for (int i = 0; i < voucherlib.voucherlib.ListDataViews[1].Count; i++)
            {
                DataRowView dr = voucherlib.voucherlib.ListDataViews[1][i];

                decimal QQ = Public.Get_Decimal(dr[cQ]) * Public.Get_Decimal(dr["so_luong"])*Public.Get_Decimal(dr["he_so"]);

                decimal hse = (QQ / nTQ);
                dr[cField] = Public.Get_Decimal(dr[cField]) + Math.Round(nAmount * hse, nRound);
                dr.EndEdit();
            }
        }

        /// <summary>
        /// Re-totals the charge rows by category and passes each total, with its detail column and
        /// rounding, to auditamount.AuditAmounts. It then sets cp and cp_nt on each detail row to
        /// the sum of its three categories.
        /// </summary>
        void AuditCharge()
        {
            decimal totalVC = 0, totalVC_NT = 0, totalBH = 0, totalBH_NT = 0, totalCPK = 0, totalCPK_NT = 0;

            for (int i_dmcp = 0; i_dmcp < voucherlib.voucherlib.ListDataViews[2].Count; i_dmcp++)
            {
                DataRowView drDmCP = voucherlib.voucherlib.ListDataViews[2][i_dmcp];
                string ma_cp = Public.Get_String(drDmCP["ma_cp"]);

                decimal tien_cp = Public.Get_Decimal(drDmCP["tien_cp"]);
                decimal tien_cp_nt = Public.Get_Decimal(drDmCP["tien_cp_nt"]);
                // Uses the same lookup and the same skip rule as AllocateCharge, so the totals
                // cover exactly the charges that were allocated.
                FA.Business.BusinessTier bus = new DmCp(); bus.Where = string.Format("ma_loai = '{0}'", (ma_cp ?? "").Replace("'", "''")); bus.First = 1;
                // A charge row with no DmCp record is left out, as in the allocation.
                DataSet dsDmCp = bus.ReadData(); if (dsDmCp.Tables["dmcp"].Rows.Count <= 0) continue;

                DataRow drdmCP = dsDmCp.Tables["dmcp"].Rows[0];
                string loaicp = Public.Get_String(drdmCP["loai_cp"]);

                if (loaicp == "1") { totalVC += tien_cp; totalVC_NT += tien_cp_nt; }
                else if (loaicp == "2") { totalBH += tien_cp; totalBH_NT += tien_cp_nt; }
                else if (loaicp == "3") { totalCPK += tien_cp; totalCPK_NT += tien_cp_nt; }
            }
            auditamount.auditamount.AuditAmounts(totalVC_NT, "cp_vc_nt", voucherlib.voucherlib.ListDataViews[1], Public.M_ROUND_TIEN_NT);
            auditamount.auditamount.AuditAmounts(totalVC, "cp_vc", voucherlib.voucherlib.ListDataViews[1], Public.M_ROUND_TIEN);
            auditamount.auditamount.AuditAmounts(totalBH_NT, "cp_bh_nt", voucherlib.voucherlib.ListDataViews[1], Public.M_ROUND_TIEN_NT);
            auditamount.auditamount.AuditAmounts(totalBH, "cp_bh", voucherlib.voucherlib.ListDataViews[1], Public.M_ROUND_TIEN);
            auditamount.auditamount.AuditAmounts(totalCPK_NT, "cp_khac_nt", voucherlib.voucherlib.ListDataViews[1], Public.M_ROUND_TIEN_NT);
            auditamount.auditamount.AuditAmounts(totalCPK, "cp_khac", voucherlib.voucherlib.ListDataViews[1], Public.M_ROUND_TIEN);

            // Sua lai cp, cp_nt
            for (int i = 0; i < voucherlib.voucherlib.ListDataViews[1].Count; i++)
            {
                decimal cp_vc_nt = Public.Get_Decimal(voucherlib.voucherlib.ListDataViews[1][i]["cp_vc_nt"]);
                decimal cp_bh_nt = Public.Get_Decimal(voucherlib.voucherlib.ListDataViews[1][i]["cp_bh_nt"]);
                decimal cp_khac_nt = Public.Get_Decimal(voucherlib.voucherlib.ListDataViews[1][i]["cp_khac_nt"]);
                decimal cp_vc = Public.Get_Decimal(voucherlib.voucherlib.ListDataViews[1][i]["cp_vc"]);
                decimal cp_bh = Public.Get_Decimal(voucherlib.voucherlib.ListDataViews[1][i]["cp_bh"]);
                decimal cp_khac = Public.Get_Decimal(voucherlib.voucherlib.ListDataViews[1][i]["cp_khac"]);

                decimal cp = cp_vc + cp_bh + cp_khac;
                decimal cp_nt = cp_vc_nt + cp_bh_nt + cp_khac_nt;
                // In the base currency, cp is taken from the foreign sum so the two columns match.
                if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                    cp = cp_nt = Math.Round(cp_nt, Options.Int("M_ROUND_TIEN"));
                voucherlib.voucherlib.ListDataViews[1][i]["cp"] = cp;
                voucherlib.voucherlib.ListDataViews[1][i]["cp_nt"] = cp_nt;
            }


        } // AuditCharge

        /// <summary>
        /// Event-handler form. The status message is set after AllocateDiscount clears it, so this
        /// message is the one left showing.
        /// </summary>
        void AllocateDiscount(object sender, EventArgs e)
        {
            AllocateDiscount();
            UpdateTotal();
            voucherlib.voucherlib.SetNotify("Hoan thanh");
        }

        /// <summary>
        /// Spreads the voucher-level discount across the detail lines into ck3/ck_nt3 and derives
        /// pt_ck3 for each line. It does nothing unless M_MODE is 'A' or 'E'.
        /// </summary>
        void AllocateDiscount()
        {
            if (voucherlib.voucherlib.M_MODE != 'A' && voucherlib.voucherlib.M_MODE != 'E')
                return;

            voucherlib.voucherlib.SetNotify(Options.Str("m_process"));

            #region PB chiet khau

            int i;
            DataRowView dr;

            // làm tất cả = 0 ban đầu
            for (i = 0; i < voucherlib.voucherlib.ListDataViews[1].Count; i++)
            {
                dr = voucherlib.voucherlib.ListDataViews[1][i];
                // The AllocateBy overloads add to these columns, so they are cleared first.
                dr["ck_nt3"] = 0;
                dr["ck3"] = 0;
            }

            // Update
            string cField = "ck3", cField_nt = "ck_nt3";

            // cachPB is fixed at "1", so the purchase-value branch always runs.
            string cachPB = "1";
            decimal tien_Ck = 0, tien_Ck_nt = 0;
            decimal totalMuaNT, totalMua;
            string cQ = "", cQ_nt = "";

            // Sums the discount lines of the current voucher that carry no item code and have
            // loai_ck2 = 1.
            tien_Ck = Public.Get_Decimal(voucherlib.voucherlib.ListDataTables[3].Compute("SUM(tien_ck)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "' and ma_vt = '' and loai_ck2 =1"));
            tien_Ck_nt = Public.Get_Decimal(voucherlib.voucherlib.ListDataTables[3].Compute("SUM(tien_ck_nt)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "' and ma_vt = '' and loai_ck2 =1"));


            if (cachPB == "1")
            {
                voucherlib.voucherlib.SetNotify("Dang phan bo chiet khau....");

                cQ = "tien_mua"; cQ_nt = "tien_mua_nt";
                totalMua = Public.Get_Decimal(voucherlib.voucherlib.drvPh["t_tien_mua"]);
                totalMuaNT = Public.Get_Decimal(voucherlib.voucherlib.drvPh["t_tien_mua_nt"]);

                // The base amount is spread by tien_mua over the header t_tien_mua. The foreign
                // amount is spread the same way by tien_mua_nt, at base rounding when the voucher
                // currency is the base currency.
                AllocateBy(tien_Ck, totalMua, cQ, cField, Public.M_ROUND_TIEN);
                
                if (voucherlib.voucherlib.Ma_Nt == Public.Get_String(Options.Str("M_MA_NT0")))
                    AllocateBy(tien_Ck_nt, totalMuaNT, cQ_nt, cField_nt, Public.M_ROUND_TIEN);
                else
                    AllocateBy(tien_Ck_nt, totalMuaNT, cQ_nt, cField_nt, Public.M_ROUND_TIEN_NT);

            }

            foreach (DataRowView row in voucherlib.voucherlib.ListDataViews[1])
            {
                decimal tien_mua_nt = Public.Get_Decimal(row["tien_mua_nt"]);
                decimal ck_nt3 = Public.Get_Decimal(row["ck_nt3"]);
                decimal pt_ck3 = 0;
                // The percentage is left at 0 when the discount or the purchase amount is zero,
                // which also avoids dividing by zero. Example: ck_nt3 5 on tien_mua_nt 200 gives
                // 2.5.
                if (ck_nt3 * tien_mua_nt != 0)
                {
                    pt_ck3 = Math.Round(ck_nt3 * 100 / tien_mua_nt, Options.Int("M_ROUND_HESO"));
                }
                row["pt_ck3"] = pt_ck3;
            }
            #endregion

            // Records the current user and time as the header's last editor.
            voucherlib.voucherlib.drvPh.BeginEdit();
            voucherlib.voucherlib.drvPh["user_id2"] = Session.CurrUserId;
            voucherlib.voucherlib.drvPh["date2"] = DateTime.Now;
            voucherlib.voucherlib.drvPh["time2"] = DateTime.Now;
            voucherlib.voucherlib.drvPh.EndEdit();
            voucherlib.voucherlib.SetNotify("");

        } // AllocateDiscount

        /// <summary>
        /// Creates or updates the Ctlo lot row linked by ln_item to detail line _lnct. When
        /// dmvt.lo_yn for the item is 0, nothing is written.
        /// </summary>
        void Add_Ctlo(string _ma_vt, int _lnct, decimal _so_luong)
        {
            int _lo_yn = Public.Get_Int(Sql.GetValue(Public.cn, "dmvt", "lo_yn", "ma_vt = '" + (_ma_vt ?? "").Replace("'", "''") + "'"));
            if (_lo_yn == 0)
            {
                return;
            }

            string _stt_rec = voucherlib.voucherlib.curVoucherID;
            // Counts the existing lot rows for this voucher and detail line. A non-zero count
            // means update in place rather than add.
            int _hasLN = Public.Get_Int(voucherlib.voucherlib.dsVoucher.Tables["Ctlo"].Compute("COUNT(stt_rec)", "stt_rec = '" + _stt_rec + "' AND ln_item = " + _lnct));
            if (_hasLN > 0)
            {
                // Narrows the view to the matching rows for the update. Afterwards the filter is
                // reset to all of this voucher's rows, whatever filter was set before.
                voucherlib.voucherlib.ListDataViews[4].RowFilter = "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "' AND ln_item = " + _lnct;
                foreach (DataRowView _drv in voucherlib.voucherlib.ListDataViews[4])
                {
                    if (Public.Get_String(_drv["stt_rec"]) == _stt_rec && Public.Get_Int(_drv["ln_item"]) == _lnct)
                    {
                        _drv["ma_vt"] = _ma_vt;
                        _drv["so_luong"] = _so_luong;
                    }
                }
                voucherlib.voucherlib.ListDataViews[4].RowFilter = "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'";
            }
            else
            {
                // When MAX(ln) yields 0, ln stays Int16.MinValue (-32768). Otherwise it is the
                // current maximum plus 8, for example 16 gives 24.
                int _ln = Int16.MinValue;
                if (Public.Get_Int(voucherlib.voucherlib.dsVoucher.Tables["Ctlo"].Compute("MAX(ln)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'")) != 0)
                    _ln = Public.Get_Int(voucherlib.voucherlib.dsVoucher.Tables["Ctlo"].Compute("MAX(ln)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "'")) + 8;
                DataRow _newRow = voucherlib.voucherlib.ListDataTables[4].NewRow();
                _newRow["stt_rec"] = _stt_rec;
                _newRow["ln"] = _ln;

                string _po_khsx = Public.Get_String(voucherlib.voucherlib.ListDataTables[1].Compute("MAX(po_khsx)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "' and ln = " + _lnct));
                string _dau_tuan = Public.Get_String(voucherlib.voucherlib.ListDataTables[1].Compute("MAX(dau_tuan)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "' and ln = " + _lnct));

                // Joins po_khsx and dau_tuan with a hyphen only when dau_tuan is non-empty: "P1"
                // and "W3" give "P1-W3", while "P1" and "" give "P1".
                string _loConvert = _po_khsx + (_dau_tuan.Equals("") ? "" : "-") + _dau_tuan;


                // Only when ma_gd is 1 does an empty lot code fall back to the detail line's
                // so_ct_po1. For other ma_gd values the lot code may stay empty.
                if (Public.Get_Int(voucherlib.voucherlib.drvPh["ma_gd"]) == 1) // => K yêu cầu nhập số lô
                    _newRow["ma_lo"] = _loConvert == ""
                        ? Public.Get_String(voucherlib.voucherlib.ListDataTables[1].Compute("MAX(so_ct_po1)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "' and ln = " + _lnct))
                        : _loConvert;
                else
                    _newRow["ma_lo"] = _loConvert;
                _newRow["ma_ct"] = voucherlib.voucherlib.Ma_Ct;
                _newRow["ma_gd"] = Public.Get_Int(voucherlib.voucherlib.drvPh["ma_gd"]);
                _newRow["ngay_ct"] = Public.Get_DateTime(voucherlib.voucherlib.drvPh["ngay_ct"]);
                _newRow["so_ct"] = Public.Get_String(voucherlib.voucherlib.drvPh["so_ct"]);
                _newRow["ma_kh"] = Public.Get_String(voucherlib.voucherlib.drvPh["ma_kh"]);
                _newRow["ten_kh"] = Public.Get_String(voucherlib.voucherlib.drvPh["ten_kh"]);
                _newRow["ma_nt"] = Public.Get_String(voucherlib.voucherlib.drvPh["ma_nt"]);
                _newRow["ty_gia"] = Public.Get_Decimal(voucherlib.voucherlib.drvPh["ty_gia"]);
                _newRow["ngay_nhap"] = Public.Get_DateTime(voucherlib.voucherlib.drvPh["ngay_ct"]);
                _newRow["lo_yn"] = 1;
                // The detail fields are read with MAX over the single line that matches stt_rec
                // and ln, which just picks that line's value.
                _newRow["ma_kho"] = Public.Get_String(voucherlib.voucherlib.ListDataTables[1].Compute("MAX(ma_kho)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "' and ln = " + _lnct));
                _newRow["ma_vt"] = _ma_vt;
                _newRow["po_khsx"] = Public.Get_String(voucherlib.voucherlib.ListDataTables[1].Compute("MAX(po_khsx)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "' and ln = " + _lnct));
                _newRow["dau_tuan"] = Public.Get_String(voucherlib.voucherlib.ListDataTables[1].Compute("MAX(dau_tuan)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "' and ln = " + _lnct));
                _newRow["dvt"] = Public.Get_String(voucherlib.voucherlib.ListDataTables[1].Compute("MAX(dvt)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "' and ln = " + _lnct));
                _newRow["he_so"] = Public.Get_Decimal(voucherlib.voucherlib.ListDataTables[1].Compute("MAX(he_so)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "' and ln = " + _lnct));
                _newRow["so_luong"] = _so_luong;
                _newRow["gia_nt"] = Public.Get_Decimal(voucherlib.voucherlib.ListDataTables[1].Compute("MAX(gia_nt)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "' and ln = " + _lnct));
                _newRow["gia"] = Public.Get_Decimal(voucherlib.voucherlib.ListDataTables[1].Compute("MAX(gia)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "' and ln = " + _lnct));
                _newRow["tien_nt"] = Public.Get_Decimal(voucherlib.voucherlib.ListDataTables[1].Compute("MAX(tien_nt)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "' and ln = " + _lnct));
                _newRow["tien"] = Public.Get_Decimal(voucherlib.voucherlib.ListDataTables[1].Compute("MAX(tien)", "stt_rec = '" + voucherlib.voucherlib.curVoucherID + "' and ln = " + _lnct));
                _newRow["nxt"] = 1;
                // ln_item links the lot row back to the detail line, and the update branch above
                // matches on it.
                _newRow["ln_item"] = _lnct;


                // The row enters the table only after every field is set.
                voucherlib.voucherlib.ListDataTables[4].Rows.Add(_newRow);
            }
        }

	 }
}
