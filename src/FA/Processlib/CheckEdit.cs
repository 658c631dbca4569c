namespace Processlib
{
    public static class CheckEdit
    {
        public static bool PoProcess(string stt_rec, string ma_ct, ref int is_edit) { throw new System.NotImplementedException("CheckEdit.PoProcess"); }
    }
}
