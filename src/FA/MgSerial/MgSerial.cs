namespace MgSerial
{
    public class MgSerial
    {
        public static System.Data.DataSet GetItemSeris(string ma_ct, System.Data.DataView detail, System.Data.DataView ct, bool mode) { throw new System.NotImplementedException("MgSerial.GetItemSeris"); }
    }
}
