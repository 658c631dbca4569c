namespace C1.Win.C1FlexGrid
{
    public class C1FlexGridBase : System.Windows.Forms.Control
    {
        public void Select(int row, int col) { throw new System.NotImplementedException("C1FlexGridBase.Select"); }
        public bool AllowAddNew { get; set; }
        public bool AllowDelete { get; set; }
        public bool AllowEditing { get; set; }
        public bool AutoResize { get; set; }
        public int Col { get; set; }
        public C1.Win.C1FlexGrid.ColumnCollection Cols { get; set; }
        public C1.Win.C1FlexGrid.KeyActionEnum KeyActionEnter { get; set; }
        public C1.Win.C1FlexGrid.KeyActionEnum KeyActionTab { get; set; }
        public int Row { get; set; }
        public C1.Win.C1FlexGrid.RowCollection Rows { get; set; }
        public C1.Win.C1FlexGrid.CellStyleCollection Styles { get; set; }
        public event C1.Win.C1FlexGrid.RowColEventHandler AfterEdit;
        public event C1.Win.C1FlexGrid.RowColEventHandler BeforeEdit;
        public event C1.Win.C1FlexGrid.RowColEventHandler BeforeDeleteRow;
        public event C1.Win.C1FlexGrid.RowColEventHandler AfterDeleteRow;
    }
}
