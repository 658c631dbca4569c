namespace voucherlib
{
    public class voucherlib
    {
        public voucherlib() { }
        public static bool CheckRights(string right) { throw new System.NotImplementedException("voucherlib.CheckRights"); }
        public static bool CheckRowColEmpty() { throw new System.NotImplementedException("voucherlib.CheckRowColEmpty"); }
        public static string GetPhWhere(string where) { throw new System.NotImplementedException("voucherlib.GetPhWhere"); }
        public static void SetDBindings() { throw new System.NotImplementedException("voucherlib.SetDBindings"); }
        public static void SetGridDefine(string ma_ct, string gridId, FA.Form.Control.FAGrid grid) { throw new System.NotImplementedException("voucherlib.SetGridDefine"); }
        public static void SetNotify(string text) { throw new System.NotImplementedException("voucherlib.SetNotify"); }
        public static void View() { throw new System.NotImplementedException("voucherlib.View"); }
        public static void VoucherInit(bool first) { throw new System.NotImplementedException("voucherlib.VoucherInit"); }
        public static void cmPh_PositionChanged(object sender, System.EventArgs e) { throw new System.NotImplementedException("voucherlib.cmPh_PositionChanged"); }
        public void frmVoucher_Init(FA.Form.Control.FAForm form) { throw new System.NotImplementedException("voucherlib.frmVoucher_Init"); }
        public void frmVoucher_Refresh_Menu(System.Collections.BitArray state, object menuItems, object toolBarButtons) { throw new System.NotImplementedException("voucherlib.frmVoucher_Refresh_Menu"); }
        public static string CtOrderDefault;
        public static bool FinishedLoad;
        public static System.Data.DataTable[] ListDataTables;
        public static System.Data.DataView[] ListDataViews;
        public static FA.Form.Control.FAGrid[] ListGridDetails;
        public static string[] ListTableNames;
        public static char M_MODE;
        public static string Ma_Ct;
        public static string Ma_Nt;
        public object MenuItems;
        public static string PhOrderDefault;
        public object ToolBarButtons;
        public static decimal Ty_Gia;
        public static FA.Business.DmCt boDmct;
        public static Language boLanguage;
        public static FA.Business.BusinessTier boVoucher;
        public static System.Windows.Forms.CurrencyManager cmPh;
        public System.Collections.BitArray curMenuItemEnableState;
        public static string curVoucherID;
        public static System.Data.DataRowView drvPh;
        public static System.Data.DataSet dsVoucher;
        public static System.Windows.Forms.Form frmSearch;
        public static FA.Form.Control.FAForm frmVoucher;
        public static System.Windows.Forms.Control frmVoucherFirstControl;
        public static int posPh;
        public static FA.Form.Control.FANumericTyGia txtTy_Gia;
        public static voucherlib vlib;
    }
}
