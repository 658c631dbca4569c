using System.Data;
using FA.Global;

namespace auditamount
{
    public static class auditamount
    {
        /// <summary>
        /// Puts the rounding remainder (total less the sum of field over the view's rows) on the
        /// row with the largest amount in field, so the rows add up to total. Rows that all hold
        /// zero received no share and are left as they are.
        /// </summary>
        public static void AuditAmounts(decimal total, string field, DataView view, int round)
        {
            DataRowView largest = null;
            decimal sum = 0;
            foreach (DataRowView row in view)
            {
                decimal amount = Public.Get_Decimal(row[field]);
                sum += amount;
                if (amount != 0 && (largest == null || System.Math.Abs(amount) > System.Math.Abs(Public.Get_Decimal(largest[field]))))
                {
                    largest = row;
                }
            }
            decimal diff = System.Math.Round(total - sum, round);
            if (largest == null || diff == 0)
            {
                return;
            }
            largest[field] = Public.Get_Decimal(largest[field]) + diff;
            largest.EndEdit();
        }
    }
}
