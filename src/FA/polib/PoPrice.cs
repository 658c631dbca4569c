namespace polib
{
    public static class PoPrice
    {
        public static System.Data.DataRowView GetLastPurchasePrice(string ma_dvcs, string ma_vt) { throw new System.NotImplementedException("PoPrice.GetLastPurchasePrice"); }
    }
}
