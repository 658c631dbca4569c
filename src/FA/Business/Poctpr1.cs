/*
 * Loads a voucher made of a header table Ph77 and six child tables (Ct77, Ctserial, Ctlo, Ctvitri,
 * Ctcp30, Ctck30), all linked to the header by stt_rec, and saves them back. Each child filter
 * repeats the header filter, order and row limit as a subquery, so children belong to exactly the
 * headers loaded. Saving writes the header, then its lines and other child rows, records a log
 * entry, calls PostPR.Post and only then accepts each table's changes. Static helpers read ct94,
 * ph94 and item prices, and SqlText escapes text used by other classes here. Failures are stored
 * in Exception rather than thrown to the caller.
 */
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
            DataTable ph77, ct77;
            DataTable serial, lo;
            DataTable cp30, vt, ck30;
            try
            {
                this.Exception = null;
                Table tablePh77 = new Table("Ph77");
                // PhGroup, PhOrder, PhWhere and First come from the base class and must be set
                // before ReadData, because the header query and every child subquery are built
                // from them.
                tablePh77.Group = PhGroup;
                tablePh77.Order = PhOrder;
                tablePh77.Where = PhWhere;
                tablePh77.First = First;
                // Name lookups are registered before the read. dmkh appears twice; the second
                // entry uses ma_kh2, ten_kh2 and dmkh2 in its arguments, so both customer codes on
                // a header can get a name.
                tablePh77.SetDataRelation("ten_kh", "ten_kh", "dmkh", "ma_kh", "dmkh", "ma_kh",
                                                            "Ph77", null, null, false);
                tablePh77.SetDataRelation("ten_kh", "ten_kh2", "dmkh2", "ma_kh", "dmkh", "ma_kh2",
                                                            "Ph77", null, null, false);
                tablePh77.SetDataRelation("ten_nvbh", "ten_nvbh", "dmnvbh", "ma_nvbh", "dmnvbh", "ma_nvbh",
                                                            "Ph77", null, null, false);
                tablePh77.SetDataRelation("ten_nx", "ten_nx", "dmnx", "ma_nx", "dmnx", "ma_nx", 
                                                            "Ph77", null, null, false);
                // This lookup is the only one with two key columns, a filter limiting it to the
                // current voucher type Ma_Ct, and true as its last argument.
                tablePh77.SetDataRelation("ten_gd", "ten_gd", "dmmagd", "ma_gd, ma_ct", "dmmagd", "ma_gd, ma_ct",
                                                            "Ph77", "ma_ct = '" + voucherlib.voucherlib.Ma_Ct + "'", null, true);
                tablePh77.SetDataRelation("ten_httt", "ten_httt", "dmhttt", "ma_httt", "dmhttt", "ma_httt",
                                                            "Ph77", null, null, false);
                tablePh77.SetDataRelation("ten_tt", "ten_tt", "dmtt", "ma_tt", "dmtt", "ma_tt",
                                                            "Ph77", null, null, false);
                ph77 = tablePh77.ReadData();
                // A single-column key on Stt_Rec lets rows be found by document number and rejects
                // duplicate headers, which would raise an error caught below.
                ph77.PrimaryKey = new DataColumn[] { ph77.Columns["Stt_Rec"] };
                Table tableCt77 = new Table("Ct77");
                tableCt77.Group = CtGroup;
                tableCt77.Order = CtOrder;
                // When First is zero or more, the subquery keeps the same ORDER BY and LIMIT as
                // the header read, so with First = 20 the lines belong to the same 20 headers. A
                // negative First reads children for every matching header. The filter is also
                // stored in CtWhere.
                if (tablePh77.First >= 0)
                {
                    tableCt77.Where = CtWhere = " stt_rec IN (SELECT stt_rec from Ph77 where " + 
                                                PhWhere + " ORDER BY " + tablePh77.Order + " LIMIT " + tablePh77.First + ")";
                }
                else
                {
                    tableCt77.Where = CtWhere = " stt_rec IN (SELECT stt_rec from Ph77 where " + PhWhere + " ORDER BY " + tablePh77.Order + ")";
                }
                // Item details come from dmvt in one lookup that carries seven columns, from the
                // name and stock price to the lot flag and part number.
                tableCt77.SetDataRelation("ten_vt, gia_ton, sua_tk_vt, weight, volume, lo_yn, part_no", "ten_vt, gia_ton, sua_tk_vt, weight, volume, lo_yn, part_no",
                                                            "dmvt", "ma_vt", "dmvt", "ma_vt",
                                                            "Ct77", null, null, false);
                ct77 = tableCt77.ReadData();
                // Lines are keyed by document and line number, so each (Stt_Rec, Ln) pair appears
                // once.
                ct77.PrimaryKey = new DataColumn[2] { ct77.Columns["Stt_Rec"], ct77.Columns["Ln"] };
                Table tableSerial = new Table("Ctserial");
                // Serial, lot and location rows carry no group or order settings; only their
                // stt_rec filter follows the header selection.
                if (tablePh77.First >= 0)
                {
                    tableSerial.Where =  " stt_rec IN ( SELECT stt_rec FROM ph77 WHERE " + PhWhere +
                                                " ORDER BY " + tablePh77.Order + " LIMIT " + tablePh77.First + ")";

                }
                else
                {
                    tableSerial.Where = " stt_rec IN ( SELECT stt_rec FROM ph77 WHERE " + PhWhere +
                                                " ORDER BY " + tablePh77.Order + ")";

                }
                serial = tableSerial.ReadData();
                // Serial rows are keyed by document, Ln_Item and their own Ln, so one line item
                // can have several serial rows.
                serial.PrimaryKey = new DataColumn[] { serial.Columns["Stt_Rec"], serial.Columns["Ln_Item"], serial.Columns["Ln"] };
                Table tableLo = new Table("Ctlo");
                if (tablePh77.First >= 0)
                {
                    tableLo.Where =  " stt_rec IN ( SELECT stt_rec FROM ph77 WHERE " + PhWhere + 
                                                " ORDER BY " + tablePh77.Order + " LIMIT " + tablePh77.First + ")";
                }
                else
                {
                    tableLo.Where = "stt_rec IN ( SELECT stt_rec FROM ph77 WHERE " + PhWhere +
                                                " ORDER BY " + tablePh77.Order + ")";
                }
                lo = tableLo.ReadData();
                lo.PrimaryKey = new DataColumn[] { lo.Columns["Stt_Rec"], lo.Columns["Ln_Item"], lo.Columns["Ln"] };
                Table tableVt = new Table("Ctvitri");
                if (tablePh77.First >= 0)
                {
                    tableVt.Where = " stt_rec IN ( SELECT stt_rec FROM ph77 WHERE " + PhWhere +
                                                " ORDER BY " + tablePh77.Order + " LIMIT " + tablePh77.First + ")";

                }
                else
                {
                    tableVt.Where =  "stt_rec IN ( SELECT stt_rec FROM ph77 WHERE " + PhWhere +
                                                " ORDER BY " + tablePh77.Order + ")";
                }
                vt = tableVt.ReadData();
                vt.PrimaryKey = new DataColumn[] { vt.Columns["Stt_Rec"], vt.Columns["Ln_Item"], vt.Columns["Ln"] };
                Table tableCp30 = new Table("Ctcp30");
                tableCp30.Group = CtGroup;
                tableCp30.Order = CtOrder;
                if (tablePh77.First >= 0)
                {
                    tableCp30.Where = " 1 = 1 AND stt_rec IN ( SELECT stt_rec FROM Ph77 WHERE " + PhWhere +
                                                " ORDER BY " + tablePh77.Order + " LIMIT " + tablePh77.First + ")";

                }
                else
                {
                    tableCp30.Where = " 1 = 1 AND stt_rec IN ( SELECT stt_rec FROM Ph77 WHERE " + PhWhere +
                                                " ORDER BY " + tablePh77.Order + ")";
                }
                // Unlike the other lookups, this one passes two different key names, ma_loai and
                // ma_cp, to dmcp.
                tableCp30.SetDataRelation("ten_cp", "ten_cp", "dmcp", "ma_loai", "dmcp", "ma_cp",
                                                        "ctcp30", null, null, false);
                cp30 = tableCp30.ReadData();
                cp30.PrimaryKey = new DataColumn[2] { cp30.Columns["Stt_Rec"], cp30.Columns["Ln"] };
                Table tableCk30 = new Table("Ctck30");
                tableCk30.Group = CtGroup;
                tableCk30.Order = CtOrder;
                if (tablePh77.First >= 0)
                {
                    tableCk30.Where = " 1 = 1 AND stt_rec IN ( SELECT stt_rec FROM ph77 WHERE " + PhWhere +
                                                " ORDER BY " + tablePh77.Order + " LIMIT " + tablePh77.First + ")";

                }
                else
                {
                    tableCk30.Where = " 1 = 1 AND stt_rec IN ( SELECT stt_rec FROM ph77 WHERE " + PhWhere +
                                                " ORDER BY " + tablePh77.Order + ")";
                }
                
                ck30 = tableCk30.ReadData();
                ck30.PrimaryKey = new DataColumn[2] { ck30.Columns["Stt_Rec"], ck30.Columns["Ln"] };
                // All tables are added before any relation is created, so the order in which they
                // are added does not matter.
                ds.Tables.Add(ct77); ds.Tables.Add(ph77); ds.Tables.Add(serial); ds.Tables.Add(lo);
                ds.Tables.Add(vt);
                ds.Tables.Add(cp30); ds.Tables.Add(ck30);
                // These relations use the constructor that creates constraints, which adds a
                // unique constraint on the header stt_rec and a foreign key on each child. A child
                // row whose stt_rec has no loaded header would make Relations.Add throw, ending in
                // the catch block with a partly built DataSet.
                DataRelation phCtRelation = new DataRelation("Ph_Ct", ph77.Columns["stt_rec"],
                                                                ct77.Columns["stt_rec"]);
                DataRelation serialRelation = new DataRelation("Ph_Serial", ph77.Columns["stt_rec"],
                                                                serial.Columns["stt_rec"]);
                DataRelation loRelation = new DataRelation("Ph_Lo", ph77.Columns["stt_rec"],
                                                                lo.Columns["stt_rec"]);
                DataRelation vitriRelation = new DataRelation("Ph_Vitri", ph77.Columns["stt_rec"],
                                                                vt.Columns["stt_rec"]);
                DataRelation cpRelation = new DataRelation("Ph_Cp", ph77.Columns["stt_rec"],
                                                                cp30.Columns["stt_rec"]);
                DataRelation ckRelation = new DataRelation("Ph_Ck", ph77.Columns["stt_rec"],
                                                                ck30.Columns["stt_rec"]);
                ds.Relations.Add(phCtRelation);
                ds.Relations.Add(serialRelation);
                ds.Relations.Add(loRelation);
                ds.Relations.Add(vitriRelation);
                ds.Relations.Add(cpRelation);
                ds.Relations.Add(ckRelation);

                // The reported count is the number of headers only, not of child rows.
                this.AffectedRecords = tablePh77.AffectedRecords;
                // Accepting here marks every loaded row Unchanged, so SaveData's HasChanges and
                // GetChanges see only edits made after loading.
                ds.AcceptChanges();
                return ds;
            }
            catch (Exception loi)
            {
                // The returned DataSet may lack tables or relations after a failure, so callers
                // must check Exception before using it.
                this.Exception = loi;
                this.AffectedRecords = 0;
                return ds;
            }
            finally
            {
                ph77 = null; ct77 = null;
                serial = null; lo = null;
                cp30 = null; vt = null; ck30 = null;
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
                    // Only added and modified headers are stamped; deleted rows are skipped.
                    // Stamping happens before GetChanges, so the date and time are carried in the
                    // copies sent to the database.
                    foreach (DataRow dr in dsDataSet.Tables["Ph77"].Select("", "", DataViewRowState.Added | DataViewRowState.ModifiedCurrent))
                    {
                        dr["date2"] = now;
                        dr["time2"] = now.ToString("HH:mm:ss");
                    }
                    // The name lookups mix letter case, for example ctcp30 for the table added as
                    // Ctcp30; DataSet name lookups fall back to a case-insensitive match when only
                    // one table matches. Each GetChanges returns null when that table has nothing
                    // pending.
                    DataTable ph77 = dsDataSet.Tables["Ph77"].GetChanges();
                    DataTable ct77 = dsDataSet.Tables["Ct77"].GetChanges();
                    DataTable cp30 = dsDataSet.Tables["ctcp30"].GetChanges();
                    DataTable serial = dsDataSet.Tables["ctserial"].GetChanges();
                    DataTable ck30 = dsDataSet.Tables["ctck30"].GetChanges();
                    DataTable lo = dsDataSet.Tables["Ctlo"].GetChanges();
                    DataTable vt = dsDataSet.Tables["ctvitri"].GetChanges();
                    // Nothing is saved, logged or posted when none of the seven tables has
                    // changes.
                    if (ct77 != null || ph77 != null || cp30 != null || ck30 != null || lo != null || vt != null || serial != null)
                    {
                        Table tableCt77 = new Table("Ct77");
                        Table tablePh77 = new Table("Ph77");
                        Table tableCp30 = new Table("Ctcp30");
                        Table tableCk30 = new Table("Ctck30");
                        Table tableSerial = new Table("Ctserial");
                        Table tableLo = new Table("Ctlo");
                        Table tableVt = new Table("Ctvitri"); 
                        // dataChange is set only by header, line or lot changes, so edits limited
                        // to cost, discount, serial or location rows write no log entry.
                        bool dataChange = false;
                        if (ph77 != null)
                        {
                            tablePh77.SaveData(ph77);
                            dataChange = true;
                        }

                        // A header that could not be saved stops the save before its lines, the
                        // log and the posting; so do lines that could not be saved.
                        if (tablePh77.Exception != null)
                        {
                            this.AffectedRecords = 0;
                            throw tablePh77.Exception;
                        }
                        if (ct77 != null)
                        {
                            tableCt77.SaveData(ct77);
                            dataChange = true;
                        }
                        // Lines are checked right away, like the header, before the other child
                        // tables are saved.
                        if (tableCt77.Exception != null)
                        {
                            this.AffectedRecords = 0;
                            throw tableCt77.Exception;
                        }
                        // Cost, discount and serial saves are not checked here; their errors
                        // surface only after posting, in the checks below.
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
                            // The log row holds the machine name, the current user id, an empty
                            // JSON object, the header and line changes serialized to JSON with
                            // quotes doubled, and the database's current date and time.
                            string sqlInsertLog = "insert into logdata values('{0}', '{1}', '{2}'::json, '{3}'::json, current_date, current_time);";
                            var sqlText = string.Format(sqlInsertLog, Environment.MachineName, Global.Session.CurrUserId, "{}",
                                                        SqlText(Newtonsoft.Json.JsonConvert.SerializeObject(new TablePair<DataTable, DataTable>(ph77, ct77))));
                            // The log is written through syscn, a different connection from cn,
                            // which is used for the voucher tables.
                            Sql.SQLExecute(Global.Public.syscn, sqlText);
                        }
                        #endregion

                        // Location rows are saved after the log entry and before posting.
                        if (vt != null)
                            tableVt.SaveData(vt);

                        // When Post returns false, the method returns with AffectedRecords at 0,
                        // Exception still null, and no table accepted, so the saved rows stay
                        // pending in the DataSet.
                        if (!PostPR.Post())
                        {
                            this.AffectedRecords = 0;
                            return;
                        }

                        
                        // After posting, each table is checked in turn. The first failed table
                        // throws; tables accepted before it stay accepted, and the tables after it
                        // keep their pending changes. AffectedRecords is overwritten at each step,
                        // so after a full success it holds the header's count.
                        if (tableCt77.Exception != null)
                        {
                            this.AffectedRecords = 0;
                            throw tableCt77.Exception;
                        }
                        else
                        {
                            this.AffectedRecords = tableCt77.AffectedRecords;
                            // AcceptChanges runs even when this table had no changes, which leaves
                            // it unchanged.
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

                        // The header is checked and accepted last, only after every child table
                        // has been accepted.
                        if (tablePh77.Exception != null)
                        {
                            this.AffectedRecords = 0;
                            throw tablePh77.Exception;
                        }
                        else
                        {
                            this.AffectedRecords = tablePh77.AffectedRecords;
                            dsDataSet.Tables["Ph77"].AcceptChanges();
                        }
                    }


                }
            }
            catch (Exception loi)
            {
                // Every thrown error, including the rethrown data-tier exceptions, ends up in
                // Exception; nothing is shown to the user here.
                this.Exception = loi;
            }
            finally
            {
            }
        }

        
        /// <summary>
        /// Reads the document number, line, quantity and the linked PO document and line from the
        /// row, then returns the integer result of the database function PostPRDetailsCheck. Only
        /// the two text values are quote-escaped, and the numbers are formatted into the SQL as
        /// they stand.
        /// </summary>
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
        /// <summary>
        /// Returns the first ct94 row for the given document and line with the listed price, tax
        /// and discount columns, or null when there is none. The row belongs to a local DataSet and
        /// is not linked to any caller's table.
        /// </summary>
        public static DataRowView GetLnDetailFromPO1(string pstt_rec, int pln)
        {
            string SQL = "SELECT stt_rec, ln, ma_vt,dvt, loai_vt_xuat, so_luong, gia_mua_nt, tien_mua_nt";
            SQL = SQL + ", ma_thue, thue_suat, thue_nt, ma_thue_nk, thue_suat_nk, nk_nt, nk, tk_thue_nk";
            SQL = SQL + ", ma_ck, pt_ck, ck_nt, pt_ck2, ck_nt2, pt_ck3, ck_nt3, dvt_ck4, pt_ck4, ck_nt4, dvt_ck5, pt_ck5, ck_nt5";
            SQL = SQL + " FROM ct94";
            SQL = SQL + " WHERE stt_rec = '" + SqlText(pstt_rec) + "' and ln = " + pln;
            DataSet tempDs = new DataSet();
            Sql.SQLRetrieve(FA.Global.Public.cn, SQL, "ct94", ref tempDs);
            DataView dv1 = new System.Data.DataView(tempDs.Tables["ct94"]);

            if (dv1 != null && dv1.Count > 0) return dv1[0];
            else return null;
        }
        /// <summary>
        /// Returns the first ph94 header row for the document with all its columns, or null when
        /// the document is not found.
        /// </summary>
        public static DataRowView GetDataFromPO1(string pstt_rec)
        {
            string SQL = "SELECT * FROM PH94";
            SQL = SQL + " WHERE stt_rec = '" + SqlText(pstt_rec) + "' ";
            DataSet tempDs = new DataSet();
            Sql.SQLRetrieve(FA.Global.Public.cn, SQL, "ph94", ref tempDs);
            DataView dv1 = new System.Data.DataView(tempDs.Tables["ph94"]);

            if (dv1 != null && dv1.Count > 0) return dv1[0];
            else return null;
        }

        /// <summary>
        /// The loop leaves the last row in result, so if getpoitemprice2 returns three rows, dv[2]
        /// is returned. With no rows, null is returned. The order is whatever the function returns,
        /// since no ORDER BY is added.
        /// </summary>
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
                result = dv[i];
            }
            return result;
        }

        /// <summary>
        /// Runs the caller's SQL exactly as given, so any values in it must already be escaped, for
        /// example with SqlText. An empty result still returns a view with zero rows.
        /// </summary>
        public static DataView GetDataView(string strSQL, string strTable)
        {
            DataSet ds = new DataSet();
            Sql.SQLRetrieve(FA.Global.Public.cn, strSQL, strTable, ref ds);
            System.Data.DataView dv = new System.Data.DataView(ds.Tables[strTable]);

            return dv;
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, turning "it's"
        /// into "it''s". Null stays null, and string.Format renders null as empty.
        /// </summary>
        internal static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
