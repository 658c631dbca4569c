/*
 * Fetches price-comparison rows for the current voucher and unit code from the database function
 * sopricecompare, and writes pending row changes of a table named Dmgiabanct back through the data
 * tier. ReadData and SaveData never throw; both record a failure in Exception and otherwise return
 * or finish normally, so callers must check Exception after each call.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Microsoft.VisualBasic;
using C1.Win.C1FlexGrid;
using FA.Data;
using FA.Global;

namespace FA.Business
{
    public class Dmgiabanct : BusinessTier
    {
        public Dmgiabanct()
            : base()
        {
        }

        private string _stt_rec;
        public string Stt_rec
        {
            get { return _stt_rec; }
            set { _stt_rec = value; }
        }

        private string _ma_dvcs;
        public string Ma_dvcs
        {
            get { return _ma_dvcs; }
            set { _ma_dvcs = value; }
        }

        private DataView _dvSource;
        public DataView DvSource
        {
            get { return _dvSource; }
            set { _dvSource = value; }
        }

        public override DataSet ReadData()
        {
            DataSet ds = new DataSet("Dmgiabanct");

            try
            {
                this.Exception = null;
                // The unit code has its quotes doubled by Poctpr1.SqlText, so "a'b" becomes
                // "a''b". A null unit code comes back null, and string.Format renders null as
                // empty, so the function gets ''. Rows are ordered by ln and land in a table named
                // phxx.
                string SQL = string.Format(" SELECT * FROM sopricecompare( '{0}', '{1}') ORDER BY ln", voucherlib.voucherlib.curVoucherID, Poctpr1.SqlText(_ma_dvcs));
                Sql.SQLRetrieve(FA.Global.Public.cn, SQL, "phxx", ref ds);

                return ds;
            }
            catch (Exception loi)
            {
                // A failed read still returns the DataSet, possibly empty, so the caller can only
                // tell a failure from an empty result by checking Exception.
                this.Exception = loi;
                this.AffectedRecords = 0;
                return ds;
            }
        }

        public override void SaveData(DataSet dsDataSet)
        {
            try
            {
                this.Exception = null;
                if ((dsDataSet != null) && dsDataSet.HasChanges())
                {
                    // GetChanges copies only added, modified and deleted rows and returns null
                    // when there are none, which skips the save.
                    DataTable dtCt = dsDataSet.Tables["Dmgiabanct"].GetChanges();

                    if (dtCt != null)
                    {
                        Table tbCt = new Table("Dmgiabanct");
                        tbCt.SaveData(dtCt);
                        if (tbCt.Exception != null)
                        {
                            this.AffectedRecords = 0;
                            // Rethrowing sends the data-tier error into this method's own catch,
                            // where it is stored in Exception; AcceptChanges is skipped, so the
                            // rows stay pending and a later save sends them again.
                            throw tbCt.Exception;
                        }
                        else
                        {
                            this.AffectedRecords = tbCt.AffectedRecords;
                            // Row states are cleared only after a successful save, so the same
                            // changes are not sent twice.
                            dsDataSet.Tables["Dmgiabanct"].AcceptChanges();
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
    }
}
