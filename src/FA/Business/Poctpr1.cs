using System;
using System.Windows.Forms;
using System.Data;
using Microsoft.VisualBasic;
using C1.Win.C1FlexGrid;
using FA.Data;
using FA.Global;
using Npgsql;
using NpgsqlTypes;

namespace FA.Business
{
    public class Poctpr1 : BusinessTier
    {
        public Poctpr1()
            : base()
        {
        }

        public override DataSet ReadData()
        {
            DataSet ds = new DataSet("Poctpr1");
            DataTable mt94, dt94;
            DataTable gmt94, gdt94;
            DataTable gddt94, gvtdt94, gckdt94;
            try
            {
                this.Exception = null;
                Table tbMt94 = new Table("Ph77");
                tbMt94.Group = PhGroup;
                tbMt94.Order = PhOrder;
                tbMt94.Where = PhWhere;
                tbMt94.First = First;
                tbMt94.SetDataRelation("ten_kh", "ten_kh", "dmkh", "ma_kh", "dmkh", "ma_kh",
                                                            "Ph77", null, null, false);
                tbMt94.SetDataRelation("ten_kh", "ten_kh2", "dmkh2", "ma_kh", "dmkh", "ma_kh2",
                                                            "Ph77", null, null, false);
                tbMt94.SetDataRelation("ten_nvbh", "ten_nvbh", "dmnvbh", "ma_nvbh", "dmnvbh", "ma_nvbh",
                                                            "Ph77", null, null, false);
                tbMt94.SetDataRelation("ten_nx", "ten_nx", "dmnx", "ma_nx", "dmnx", "ma_nx", 
                                                            "Ph77", null, null, false);
                tbMt94.SetDataRelation("ten_gd", "ten_gd", "dmmagd", "ma_gd, ma_ct", "dmmagd", "ma_gd, ma_ct",
                                                            "Ph77", "ma_ct = '" + voucherlib.voucherlib.Ma_Ct + "'", null, true);
                tbMt94.SetDataRelation("ten_httt", "ten_httt", "dmhttt", "ma_httt", "dmhttt", "ma_httt",
                                                            "Ph77", null, null, false);
                tbMt94.SetDataRelation("ten_tt", "ten_tt", "dmtt", "ma_tt", "dmtt", "ma_tt",
                                                            "Ph77", null, null, false);
                mt94 = tbMt94.ReadData();
                mt94.PrimaryKey = new DataColumn[] { mt94.Columns["Stt_Rec"] };
                Table tbDt94 = new Table("Ct77");
                tbDt94.Group = CtGroup;
                tbDt94.Order = CtOrder;
                if (tbMt94.First >= 0)
                {
                    tbDt94.Where = CtWhere = " stt_rec IN (SELECT stt_rec from Ph77 where " + 
                                                PhWhere + " ORDER BY " + tbMt94.Order + " LIMIT " + tbMt94.First + ")";
                }
                else
                {
                    tbDt94.Where = CtWhere = " stt_rec IN (SELECT stt_rec from Ph77 where " + PhWhere + " ORDER BY " + tbMt94.Order + ")";
                }
                tbDt94.SetDataRelation("ten_vt, gia_ton, sua_tk_vt, weight, volume, lo_yn, part_no", "ten_vt, gia_ton, sua_tk_vt, weight, volume, lo_yn, part_no",
                                                            "dmvt", "ma_vt", "dmvt", "ma_vt",
                                                            "Ct77", null, null, false);
                dt94 = tbDt94.ReadData();
                dt94.PrimaryKey = new DataColumn[2] { dt94.Columns["Stt_Rec"], dt94.Columns["Ln"] };
                Table tbGiftMt94 = new Table("Ctserial");
                if (tbMt94.First >= 0)
                {
                    tbGiftMt94.Where =  " stt_rec IN ( SELECT stt_rec FROM ph77 WHERE " + PhWhere +
                                                " ORDER BY " + tbMt94.Order + " LIMIT " + tbMt94.First + ")";

                }
                else
                {
                    tbGiftMt94.Where = " stt_rec IN ( SELECT stt_rec FROM ph77 WHERE " + PhWhere +
                                                " ORDER BY " + tbMt94.Order + ")";

                }
                gmt94 = tbGiftMt94.ReadData();
                gmt94.PrimaryKey = new DataColumn[] { gmt94.Columns["Stt_Rec"], gmt94.Columns["Ln_Item"], gmt94.Columns["Ln"] };
                Table tbGiftDt94 = new Table("Ctlo");
                if (tbMt94.First >= 0)
                {
                    tbGiftDt94.Where =  " stt_rec IN ( SELECT stt_rec FROM ph77 WHERE " + PhWhere + 
                                                " ORDER BY " + tbMt94.Order + " LIMIT " + tbMt94.First + ")";
                }
                else
                {
                    tbGiftDt94.Where = "stt_rec IN ( SELECT stt_rec FROM ph77 WHERE " + PhWhere +
                                                " ORDER BY " + tbMt94.Order + ")";
                }
                gdt94 = tbGiftDt94.ReadData();
                gdt94.PrimaryKey = new DataColumn[] { gdt94.Columns["Stt_Rec"], gdt94.Columns["Ln_Item"], gdt94.Columns["Ln"] };
                Table tbGiftVtMt94 = new Table("Ctvitri");
                if (tbMt94.First >= 0)
                {
                    tbGiftVtMt94.Where = " stt_rec IN ( SELECT stt_rec FROM ph77 WHERE " + PhWhere +
                                                " ORDER BY " + tbMt94.Order + " LIMIT " + tbMt94.First + ")";

                }
                else
                {
                    tbGiftVtMt94.Where =  "stt_rec IN ( SELECT stt_rec FROM ph77 WHERE " + PhWhere +
                                                " ORDER BY " + tbMt94.Order + ")";
                }
                gvtdt94 = tbGiftVtMt94.ReadData();
                gvtdt94.PrimaryKey = new DataColumn[] { gvtdt94.Columns["Stt_Rec"], gvtdt94.Columns["Ln_Item"], gvtdt94.Columns["Ln"] };
                Table tbGiftDtChiPhi = new Table("Ctcp30");
                tbGiftDtChiPhi.Group = CtGroup;
                tbGiftDtChiPhi.Order = CtOrder;
                if (tbMt94.First >= 0)
                {
                    tbGiftDtChiPhi.Where = " 1 = 1 AND stt_rec IN ( SELECT stt_rec FROM Ph77 WHERE " + PhWhere +
                                                " ORDER BY " + tbMt94.Order + " LIMIT " + tbMt94.First + ")";

                }
                else
                {
                    tbGiftDtChiPhi.Where = " 1 = 1 AND stt_rec IN ( SELECT stt_rec FROM Ph77 WHERE " + PhWhere +
                                                " ORDER BY " + tbMt94.Order + ")";
                }
                tbGiftDtChiPhi.SetDataRelation("ten_cp", "ten_cp", "dmcp", "ma_loai", "dmcp", "ma_cp",
                                                        "ctcp30", null, null, false);
                gddt94 = tbGiftDtChiPhi.ReadData();
                gddt94.PrimaryKey = new DataColumn[2] { gddt94.Columns["Stt_Rec"], gddt94.Columns["Ln"] };
                Table tbGiftDtChietKhau = new Table("Ctck30");
                tbGiftDtChietKhau.Group = CtGroup;
                tbGiftDtChietKhau.Order = CtOrder;
                if (tbMt94.First >= 0)
                {
                    tbGiftDtChietKhau.Where = " 1 = 1 AND stt_rec IN ( SELECT stt_rec FROM ph77 WHERE " + PhWhere +
                                                " ORDER BY " + tbMt94.Order + " LIMIT " + tbMt94.First + ")";

                }
                else
                {
                    tbGiftDtChietKhau.Where = " 1 = 1 AND stt_rec IN ( SELECT stt_rec FROM ph77 WHERE " + PhWhere +
                                                " ORDER BY " + tbMt94.Order + ")";
                }
                
                gckdt94 = tbGiftDtChietKhau.ReadData();
                gckdt94.PrimaryKey = new DataColumn[2] { gckdt94.Columns["Stt_Rec"], gckdt94.Columns["Ln"] };
                ds.Tables.Add(dt94); ds.Tables.Add(mt94); ds.Tables.Add(gmt94); ds.Tables.Add(gdt94);
                ds.Tables.Add(gvtdt94);
                ds.Tables.Add(gddt94); ds.Tables.Add(gckdt94);
                DataRelation phCtRelation = new DataRelation("Ph_Ct", mt94.Columns["stt_rec"],
                                                                dt94.Columns["stt_rec"]);
                DataRelation gphGmctRelation = new DataRelation("Ph_Serial", mt94.Columns["stt_rec"],
                                                                gmt94.Columns["stt_rec"]);
                DataRelation gphGctLoRelation = new DataRelation("Ph_Lo", mt94.Columns["stt_rec"],
                                                                gdt94.Columns["stt_rec"]);
                DataRelation gphGctVitriRelation = new DataRelation("Ph_Vitri", mt94.Columns["stt_rec"],
                                                                gvtdt94.Columns["stt_rec"]);
                DataRelation ctqtRelation = new DataRelation("Ph_Cp", mt94.Columns["stt_rec"],
                                                                gddt94.Columns["stt_rec"]);
                DataRelation clkQtRelation = new DataRelation("Ph_Ck", mt94.Columns["stt_rec"],
                                                                gckdt94.Columns["stt_rec"]);
                ds.Relations.Add(phCtRelation);
                ds.Relations.Add(gphGmctRelation);
                ds.Relations.Add(gphGctLoRelation);
                ds.Relations.Add(gphGctVitriRelation);
                ds.Relations.Add(ctqtRelation);
                ds.Relations.Add(clkQtRelation);

                this.AffectedRecords = tbMt94.AffectedRecords;
                ds.AcceptChanges();
                return ds;
            }
            catch (Exception loi)
            {
                this.Exception = loi;
                this.AffectedRecords = 0;
                return ds;
            }
            finally
            {
                mt94 = null; dt94 = null;
                gmt94 = null; gdt94 = null;
                gddt94 = null; gvtdt94 = null; gckdt94 = null;
            }
        }

        public override void SaveData(DataSet dsDataSet)
        {
            try
            {
                this.Exception = null;
                if ((dsDataSet != null) && dsDataSet.HasChanges())
                {
                    // A saved header is stamped with the date and the time of day of its last change.
                    DateTime now = DateTime.Now;
                    foreach (DataRow dr in dsDataSet.Tables["Ph77"].Select("", "", DataViewRowState.Added | DataViewRowState.ModifiedCurrent))
                    {
                        dr["date2"] = now;
                        dr["time2"] = now.ToString("HH:mm:ss");
                    }
                    DataTable ctqt77 = dsDataSet.Tables["Ph77"].GetChanges();
                    DataTable gctqt77 = dsDataSet.Tables["Ct77"].GetChanges();
                    DataTable cp30 = dsDataSet.Tables["ctcp30"].GetChanges();
                    DataTable serial = dsDataSet.Tables["ctserial"].GetChanges();
                    DataTable ck30 = dsDataSet.Tables["ctck30"].GetChanges();
                    DataTable lo = dsDataSet.Tables["Ctlo"].GetChanges();
                    DataTable vt = dsDataSet.Tables["ctvitri"].GetChanges();
                    if (gctqt77 != null || ctqt77 != null || cp30 != null || ck30 != null || lo != null || vt != null || serial != null)
                    {
                        Table gTableCtqt77 = new Table("Ct77");
                        Table tableCtqt77 = new Table("Ph77");
                        Table tableCp30 = new Table("Ctcp30");
                        Table tableCk30 = new Table("Ctck30");
                        Table tableSerial = new Table("Ctserial");
                        Table tableLo = new Table("Ctlo");
                        Table tableVt = new Table("Ctvitri"); 
                        bool dataChange = false;
                        if (ctqt77 != null)
                        {
                            tableCtqt77.SaveData(ctqt77);
                            dataChange = true;
                        }

                        // A header that could not be saved stops the save before its lines, the
                        // log and the posting; so do lines that could not be saved.
                        if (tableCtqt77.Exception != null)
                        {
                            this.AffectedRecords = 0;
                            throw tableCtqt77.Exception;
                        }
                        if (gctqt77 != null)
                        {
                            gTableCtqt77.SaveData(gctqt77);
                            dataChange = true;
                        }
                        if (gTableCtqt77.Exception != null)
                        {
                            this.AffectedRecords = 0;
                            throw gTableCtqt77.Exception;
                        }
                        if (cp30 != null)
                            tableCp30.SaveData(cp30);
                        if (ck30 != null)
                            tableCk30.SaveData(ck30);
                        if (serial != null)
                            tableSerial.SaveData(serial);

                        if (lo != null)
                        {
                            tableLo.SaveData(lo);
                            dataChange = true;
                        }
                        #region Ghi log dữ liệu

                        if (dataChange)
                        {
                            string sqlInsertLog = "insert into logdata values('{0}', '{1}', '{2}'::json, '{3}'::json, current_date, current_time);";
                            var sqlText = string.Format(sqlInsertLog, Environment.MachineName, Global.Session.CurrUserId, "{}",
                                                        SqlText(Newtonsoft.Json.JsonConvert.SerializeObject(new TablePair<DataTable, DataTable>(ctqt77, gctqt77))));
                            Sql.SQLExecute(Global.Public.syscn, sqlText);
                        }
                        #endregion

                        if (vt != null)
                            tableVt.SaveData(vt);

                        if (!PostPR.Post())
                        {
                            this.AffectedRecords = 0;
                            return;
                        }

                        
                        if (gTableCtqt77.Exception != null)
                        {
                            this.AffectedRecords = 0;
                            throw gTableCtqt77.Exception;
                        }
                        else
                        {
                            this.AffectedRecords = gTableCtqt77.AffectedRecords;
                            dsDataSet.Tables["ct77"].AcceptChanges();
                        }
                        if (tableCp30.Exception != null)
                        {
                            this.AffectedRecords = 0;
                            throw tableCp30.Exception;
                        }
                        else
                        {
                            this.AffectedRecords = tableCp30.AffectedRecords;
                            dsDataSet.Tables["ctcp30"].AcceptChanges();

                        }
                        if (tableCk30.Exception != null)
                        {
                            this.AffectedRecords = 0;
                            throw tableCk30.Exception;
                        }
                        else
                        {
                            this.AffectedRecords = tableCk30.AffectedRecords;
                            dsDataSet.Tables["ctck30"].AcceptChanges();
                        }
                        if (tableSerial.Exception != null)
                        {
                            this.AffectedRecords = 0;
                            throw tableSerial.Exception;
                        }
                        else
                        {
                            this.AffectedRecords = tableSerial.AffectedRecords;
                            dsDataSet.Tables["ctserial"].AcceptChanges();
                        }
                        if (tableLo.Exception != null)
                        {
                            this.AffectedRecords = 0;
                            throw tableLo.Exception;
                        }
                        else
                        {
                            this.AffectedRecords = tableLo.AffectedRecords;
                            dsDataSet.Tables["ctlo"].AcceptChanges();

                        }
                        if (tableVt.Exception != null)
                        {
                            this.AffectedRecords = 0;
                            throw tableVt.Exception;
                        }
                        else
                        {
                            this.AffectedRecords = tableVt.AffectedRecords;
                            dsDataSet.Tables["ctvitri"].AcceptChanges();
                        }

                        if (tableCtqt77.Exception != null)
                        {
                            this.AffectedRecords = 0;
                            throw tableCtqt77.Exception;
                        }
                        else
                        {
                            this.AffectedRecords = tableCtqt77.AffectedRecords;
                            dsDataSet.Tables["Ph77"].AcceptChanges();
                        }
                    }


                }
            }
            catch (Exception loi)
            {
                this.Exception = loi;
            }
            finally
            {
            }
        }

        
        public static int PostPRDetailsCheck(DataRowView drv)
        {
            string stt_rec = FA.Global.Public.Get_String(drv["stt_rec"]);
            int ln = FA.Global.Public.Get_Int(drv["ln"]);
            decimal so_luong = FA.Global.Public.Get_Decimal(drv["so_luong"]);
            string stt_rec_po1 = FA.Global.Public.Get_String(drv["stt_rec_po1"]);
            int ln_po1 = FA.Global.Public.Get_Int(drv["ln_po1"]);
            string SQL = "select PostPRDetailsCheck('{0}', {1}, {2}, '{3}', {4})";
            SQL = string.Format(SQL, SqlText(stt_rec), ln, so_luong, SqlText(stt_rec_po1), ln_po1);
            return FA.Global.Public.Get_Int(Sql.SQLExecuteScalar(FA.Global.Public.cn, SQL));
        }
        public static DataRowView GetLnDetailFromPO1(string pstt_rec, int pln)
        {
            string SQL = "SELECT stt_rec, ln, ma_vt,dvt, loai_vt_xuat, so_luong, gia_mua_nt, tien_mua_nt";
            SQL = SQL + ", ma_thue, thue_suat, thue_nt, ma_thue_nk, thue_suat_nk, nk_nt, nk, tk_thue_nk";
            SQL = SQL + ", ma_ck, pt_ck, ck_nt, pt_ck2, ck_nt2, pt_ck3, ck_nt3, dvt_ck4, pt_ck4, ck_nt4, dvt_ck5, pt_ck5, ck_nt5";
            SQL = SQL + " FROM ct94";
            SQL = SQL + " WHERE stt_rec = '" + SqlText(pstt_rec) + "' and ln = " + pln;
            DataSet tempDs = new DataSet();
            Sql.SQLRetrieve(FA.Global.Public.cn, SQL, "ct94", ref tempDs);
            DataTable dt1 = tempDs.Tables["ct94"];
            DataView dv1 = new System.Data.DataView(dt1);

            if (dv1 != null && dv1.Count > 0) return dv1[0];
            else return null;
        }
        public static DataRowView GetDataFromPO1(string pstt_rec)
        {
            string SQL = "SELECT * FROM PH94";
            SQL = SQL + " WHERE stt_rec = '" + SqlText(pstt_rec) + "' ";
            DataSet tempDs = new DataSet();
            Sql.SQLRetrieve(FA.Global.Public.cn, SQL, "ph94", ref tempDs);
            DataTable dt1 = tempDs.Tables["ph94"];
            DataView dv1 = new System.Data.DataView(dt1);

            if (dv1 != null && dv1.Count > 0) return dv1[0];
            else return null;
        }

        public static DataRowView GetMainItemPrice(string _ma_dvcs, string _ma_vt, string _ma_dvt, decimal _so_luong, string _ma_ncc, string _ma_nt)
        {
            DataRowView result = null;
            string strSQL = " SELECT * FROM getpoitemprice2('{0}','{1}','{2}',{3},'{4}','{5}')";
            string sql = string.Format(strSQL, SqlText(_ma_dvcs), SqlText(_ma_vt), SqlText(_ma_dvt), _so_luong, SqlText(_ma_ncc), SqlText(_ma_nt));
            DataSet dsOrigin = new DataSet();
            Sql.SQLRetrieve(FA.Global.Public.cn, sql, "vdmgiamua", ref dsOrigin);
            DataView dv = new DataView(dsOrigin.Tables["vdmgiamua"]);
            for (int i = 0; i < dv.Count; i++)
            {
                DataRowView drv = dv[i];

                result = drv;
            }
            return result;
        }

        public static DataView GetDataView(string strSQL, string strTable)
        {
            DataSet I_DA_Phh = new DataSet();
            Sql.SQLRetrieve(FA.Global.Public.cn, strSQL, strTable, ref I_DA_Phh);
            DataTable dtDa_Phh = I_DA_Phh.Tables[strTable];
            System.Data.DataView dvDa_Phh = new System.Data.DataView(dtDa_Phh);

            if (dvDa_Phh != null) return dvDa_Phh;
            else return null;
        }

        internal static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
