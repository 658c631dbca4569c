namespace MgBatch
{
    public class frmDetail : System.Windows.Forms.Form
    {
        public frmDetail() { }
        public static char M_MODE;
        public static System.Data.DataView dv;
        public static System.Data.DataView dvCt;
        public static string gridid;
        public static string grididCt;
    }
}
