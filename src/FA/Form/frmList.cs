namespace FA.Form
{
    public class frmList : System.Windows.Forms.Form
    {
        public frmList() { }
        public static void Refresh() { throw new System.NotImplementedException("frmList.Refresh"); }
        public string MenuItemsPics { get; set; }
        public string MenuItemsShortCuts { get; set; }
        public string MenuItemsTexts { get; set; }
        public bool SetSecurity { get; set; }
        public System.Windows.Forms.CurrencyManager cm { get; set; }
        public FA.Form.Control.FAGrid grdLookUp { get; set; }
        public static FA.Form.frmList FormList;
        public static FA.Business.BusinessTier boObject;
        public static System.Data.DataRowView drv;
        public static System.Data.DataSet ds;
        public static System.Data.DataView dv;
        public static System.EventHandler menuEventHandler;
        public static System.Windows.Forms.ToolBarButtonClickEventHandler toolbarButtonClickEventHandler;
    }
}
