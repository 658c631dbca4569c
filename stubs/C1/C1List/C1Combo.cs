namespace C1.Win.C1List
{
    public class C1Combo : System.Windows.Forms.Control
    {
        public char AddItemSeparator { get; set; }
        public string Caption { get; set; }
        public int CaptionHeight { get; set; }
        public C1.Win.C1List.Style CaptionStyle { get; set; }
        public System.Windows.Forms.CharacterCasing CharacterCasing { get; set; }
        public int ColumnCaptionHeight { get; set; }
        public int ColumnFooterHeight { get; set; }
        public C1.Win.C1List.ComboStyleEnum ComboStyle { get; set; }
        public int ContentHeight { get; set; }
        public System.Drawing.Color DeadAreaBackColor { get; set; }
        public System.Drawing.Color EditorBackColor { get; set; }
        public System.Drawing.Font EditorFont { get; set; }
        public System.Drawing.Color EditorForeColor { get; set; }
        public int EditorHeight { get; set; }
        public C1.Win.C1List.Style EvenRowStyle { get; set; }
        public C1.Win.C1List.Style FooterStyle { get; set; }
        public C1.Win.C1List.Style HeadingStyle { get; set; }
        public C1.Win.C1List.Style HighLightRowStyle { get; set; }
        public C1.Win.C1List.ImageCollection Images { get; set; }
        public int ItemHeight { get; set; }
        public string ItemsString { get; set; }
        public long MatchEntryTimeout { get; set; }
        public short MaxDropDownItems { get; set; }
        public int MaxLength { get; set; }
        public System.Windows.Forms.Cursor MouseCursor { get; set; }
        public C1.Win.C1List.Style OddRowStyle { get; set; }
        public string PropBag { get; set; }
        public C1.Win.C1List.GridLines RowDivider { get; set; }
        public System.Drawing.Color RowSubDividerColor { get; set; }
        public C1.Win.C1List.Style SelectedStyle { get; set; }
        public object SelectedValue { get; set; }
        public C1.Win.C1List.Style Style { get; set; }
    }
}
