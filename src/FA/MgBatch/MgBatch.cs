namespace MgBatch
{
    public class MgBatch
    {
        public static System.Data.DataSet GetItemBatch(string ma_ct, System.Data.DataView detail, System.Data.DataView ct, bool mode) { throw new System.NotImplementedException("MgBatch.GetItemBatch"); }
    }
}
