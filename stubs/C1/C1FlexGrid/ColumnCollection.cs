namespace C1.Win.C1FlexGrid
{
    public class ColumnCollection
    {
        public int Count { get; set; }
        public C1.Win.C1FlexGrid.Column this[string name] { get { throw new System.NotImplementedException(); } }
        public C1.Win.C1FlexGrid.Column this[int index] { get { throw new System.NotImplementedException(); } }
    }
}
