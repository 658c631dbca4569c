namespace SmRightsLib
{
    public static class VoucherRights
    {
        public static string GetBranchRights() { throw new System.NotImplementedException("VoucherRights.GetBranchRights"); }
    }
}
