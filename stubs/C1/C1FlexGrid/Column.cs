namespace C1.Win.C1FlexGrid
{
    public class Column
    {
        public bool AllowEditing { get; set; }
        public string Caption { get; set; }
        public System.Collections.IDictionary DataMap { get; set; }
        public string Name { get; set; }
        public C1.Win.C1FlexGrid.CellStyle Style { get; set; }
        public bool Visible { get; set; }
    }
}
