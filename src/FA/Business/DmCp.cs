/*
 * Reads the dmcp table into a data set named DmCp, passing this object's Where and First to a
 * Table reader. Any failure, kept by Table or thrown, is stored in Exception with AffectedRecords
 * zero.
 */
using System;
using System.Data;
using FA.Data;

namespace FA.Business
{
    public class DmCp : BusinessTier
    {
        public DmCp()
            : base()
        {
        }

        public override DataSet ReadData()
        {
            DataSet ds = new DataSet("DmCp");
            try
            {
                this.Exception = null;
                Table tbDmCp = new Table("dmcp");
                tbDmCp.Where = Where;
                tbDmCp.First = First;
                DataTable dt = tbDmCp.ReadData();
                if (tbDmCp.Exception != null)
                {
                    throw tbDmCp.Exception;
                }
                dt.TableName = "dmcp";
                ds.Tables.Add(dt);
                this.AffectedRecords = dt.Rows.Count;
                return ds;
            }
            catch (Exception loi)
            {
                this.Exception = loi;
                this.AffectedRecords = 0;
                // The set returned on failure holds no dmcp table, so callers check Exception, not
                // the result.
                return ds;
            }
        }
    }
}
