namespace Processlib
{
    public static class ProcessData
    {
        public static void GetDataFromPrevious(int type, string ph, string ct, string phWhere, string ctWhere, string qtyField, string ph2, string ct2, string phWhere2, string ctWhere2, string qtyField2, string sttRecField, string lnField, string soCtField, string s1, string s2, string extraSelect, string extraJoin) { throw new System.NotImplementedException("ProcessData.GetDataFromPrevious"); }
        public static System.DateTime DfDFrom;
        public static System.DateTime DfDTo;
        public static string DfMa_kh;
        public static string Gridid;
        public static string SysID;
        public static System.Data.DataSet dsImp;
        public static System.Data.DataView dvImp;
        public static System.Data.DataView dvImp1;
    }
}
