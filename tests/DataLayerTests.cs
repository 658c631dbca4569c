/*
 * Exercises the Poctpr1 business object against the seeded test database: reading PR1 vouchers
 * with their lines and joined names, and saving new, changed and deleted vouchers, checked by
 * counting rows in ph77, ct77, ct70, ctck30 and logdata. It also checks Security logins and rights
 * for the seeded users. The tests share the connection Public.cn and static settings such as
 * Public.SysID and the current voucher id, so they run in the "db" collection, and the tests that
 * add data or change settings remove or undo that at their end.
 */
using System;
using System.Data;
using FA.Business;
using FA.Global;
using Xunit;

namespace tests
{
    [Collection("db")]
    public class DataLayerTests
    {
        // Reads the PR1 vouchers of unit CTY (or the one voucher stt_rec) as MainApp does.
        static DataSet Read(string stt_rec = null)
        {
            Poctpr1 bo = new Poctpr1();
            bo.PhOrder = "ngay_ct, so_ct";
            bo.CtOrder = "stt_rec, ln";
            // With stt_rec given, the filter narrows the read to one voucher; an id that is not
            // saved yet gives empty tables that still carry the columns the save test fills.
            bo.PhWhere = "status <> '*' AND ma_ct = 'PR1' AND ma_dvcs = 'CTY'" + (stt_rec == null ? "" : " AND stt_rec = '" + stt_rec + "'");
            bo.First = new DmCt("PR1").M_Sl_Ct0;
            DataSet ds = bo.ReadData();
            // ReadData and SaveData report failure in Exception instead of throwing, so each call
            // is followed by a check of it.
            Assert.Null(bo.Exception);
            return ds;
        }

        static void Save(DataSet ds, string stt_rec)
        {
            // The static current voucher id is set to the voucher being saved; the failing save
            // below relies on it still holding this id from the earlier call.
            voucherlib.voucherlib.curVoucherID = stt_rec;
            Poctpr1 bo = new Poctpr1();
            bo.SaveData(ds);
            Assert.Null(bo.Exception);
        }

        static long Count(string sql)
        {
            // A sum over no rows gives DBNull, which Convert.ToInt64 rejects, so sums are only
            // asked for where rows exist.
            return Convert.ToInt64(Public.cn.SQLExecuteScalar(sql));
        }

        [Fact]
        public void ReadDataReturnsSeededVouchersWithLinesAndJoinedNames()
        {
            DataSet ds = Read();
            DataRow ph = ds.Tables["ph77"].Rows.Find("PR10000000001");
            Assert.Equal("Công ty CP Thép Việt", ph["ten_kh"]);
            Assert.NotNull(ds.Tables["ph77"].Rows.Find("PR10000000002"));
            // Ph_Ct links a header to its lines, which come in CtOrder (stt_rec, ln), so lines[0]
            // is the voucher's first line.
            DataRow[] lines = ph.GetChildRows("Ph_Ct");
            Assert.Equal(2, lines.Length);
            Assert.Equal("Thép tấm 2mm", lines[0]["ten_vt"]);
        }

        [Fact]
        public void SaveDataStoresChangesAndDeletesAndPosts()
        {
            // The id is PR1 followed by the sequence value padded to 10 digits, e.g. 42 gives
            // PR10000000042.
            string stt_rec = (string)Public.cn.SQLExecuteScalar("SELECT 'PR1' || lpad(nextval('stt_rec_seq')::text, 10, '0')");
            DataSet ds = Read(stt_rec);
            DataTable ph = ds.Tables["ph77"], ct = ds.Tables["ct77"];
            DataRow h = ph.NewRow();
            h["stt_rec"] = stt_rec; h["ma_ct"] = "PR1"; h["ma_dvcs"] = "CTY"; h["status"] = "2"; h["so_ct"] = "T1";
            h["ngay_ct"] = DateTime.Today; h["ma_kh"] = "NCC01"; h["ma_nt"] = "VND"; h["ty_gia"] = 1m; h["ten_kh"] = "not saved";
            ph.Rows.Add(h);
            for (int ln = 1; ln <= 2; ln++)
            {
                DataRow l = ct.NewRow();
                l["stt_rec"] = stt_rec; l["ln"] = ln; l["ma_ct"] = "PR1"; l["ma_vt"] = "VT01"; l["ma_kho"] = "K01";
                l["he_so"] = 1m; l["so_luong"] = 10m; l["tien"] = 1000m;
                ct.Rows.Add(l);
            }
            Save(ds, stt_rec);
            string where = " WHERE stt_rec = '" + stt_rec + "'";
            // Substring(7) drops the leading " WHERE " for GetValue; ten_kh reads back empty
            // because the save does not store the name set on the header.
            Assert.Equal("", Public.cn.GetValue("ph77", "ten_kh", where.Substring(7)));
            Assert.Equal(2, Count("SELECT count(*) FROM ct77" + where));
            // Each of the two lines holds 10, so the posting in ct70 totals 20; after the second
            // line drops to 5 it totals 15.
            Assert.Equal(20, Count("SELECT sum(so_luong) FROM ct70" + where));

            ct.Rows[1]["so_luong"] = 5m;
            Save(ds, stt_rec);
            Assert.Equal(15, Count("SELECT sum(so_luong) FROM ct70" + where));

            // A header that cannot be saved (a number longer than its column) stops the save before
            // its lines, the log and the posting.
            long logs = Count("SELECT count(*) FROM logdata");
            ph.Rows[0]["so_ct"] = "1234567890123";
            ct.Rows[1]["so_luong"] = 1m;
            Poctpr1 bo = new Poctpr1();
            bo.SaveData(ds);
            Assert.NotNull(bo.Exception);
            Assert.Equal(15, Count("SELECT sum(so_luong) FROM ct77" + where));
            Assert.Equal(15, Count("SELECT sum(so_luong) FROM ct70" + where));
            Assert.Equal(logs, Count("SELECT count(*) FROM logdata"));
            // RejectChanges drops the failed edits, so the next save carries only the header's
            // deletion, which must also remove its lines and postings.
            ds.RejectChanges();

            ph.Rows[0].Delete();
            Save(ds, stt_rec);
            Assert.Equal(0, Count("SELECT count(*) FROM ph77" + where) + Count("SELECT count(*) FROM ct77" + where)
                            + Count("SELECT count(*) FROM ct70" + where));
        }

        [Fact]
        public void SaveDataWritesAChangeMadeOnlyToDiscountLines()
        {
            // ln 99 keeps the added discount line apart from the seeded ones, and the finally
            // block deletes it so the seeded voucher stays as the other tests expect.
            const string where = " WHERE stt_rec = 'PR10000000001' AND ln = 99";
            try
            {
                DataSet ds = Read("PR10000000001");
                DataTable ck = ds.Tables["ctck30"];
                DataRow dr = ck.NewRow();
                dr["stt_rec"] = "PR10000000001"; dr["ln"] = 99; dr["ma_ct"] = "PR1"; dr["tien_ck"] = 1000m;
                ck.Rows.Add(dr);
                // Only ctck30 changes here, so the count shows that a voucher whose only change is
                // a discount line is still written.
                Save(ds, "PR10000000001");
                Assert.Equal(1, Count("SELECT count(*) FROM ctck30" + where));
            }
            finally
            {
                Public.cn.SQLExecuteNonQuery("DELETE FROM ctck30" + where);
            }
        }

        [Fact]
        public void LoginRefusesAWrongPassword()
        {
            // A wrong password gives false rather than an exception.
            Assert.False(Security.Login("admin", "viewer"));
        }

        [Fact]
        public void RightsAndBranchesFollowTheSeededUser()
        {
            try
            {
                Assert.True(Security.Login("viewer", "viewer"));
                Assert.True(Security.CheckRights("read"));
                Assert.False(Security.CheckRights("edit"));
                Assert.Equal("CTY", SmRightsLib.VoucherRights.GetBranchRights());
                // Rights are looked up for the current Public.SysID, so under PRTran2 the same
                // user loses read.
                Public.SysID = "PRTran2";
                Assert.False(Security.CheckRights("read"));
            }
            finally
            {
                // Puts back the system id and the admin login that the other db tests expect.
                Public.SysID = "PRTran";
                Security.Login("admin", "admin");
            }
        }
    }
}
