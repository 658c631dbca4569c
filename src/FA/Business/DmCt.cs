namespace FA.Business
{
    public class DmCt
    {
        public DmCt(string ma_ct) { }
        public static void CheckSaveVoucher() { throw new System.NotImplementedException("DmCt.CheckSaveVoucher"); }
        public string M_Ct { get; set; }
        public int M_Ngay_Ct { get; set; }
        public string M_Ph { get; set; }
        public int M_Sl_Ct0 { get; set; }
        public int So_Lien { get; set; }
        public string Tieu_De_Ct { get; set; }
        public string Tieu_De_Ct2 { get; set; }
    }
}
