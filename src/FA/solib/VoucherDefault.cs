namespace solib
{
    public class VoucherDefault
    {
        public VoucherDefault(string ma_dvcs, string ma_ct) { }
        public int check_seri;
        public string ma_ck;
        public string ma_nx;
        public string ma_thue;
    }
}
