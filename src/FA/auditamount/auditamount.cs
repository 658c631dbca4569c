namespace auditamount
{
    public static class auditamount
    {
        public static void AuditAmounts(decimal total, string field, System.Data.DataView view, int round) { throw new System.NotImplementedException("auditamount.AuditAmounts"); }
    }
}
