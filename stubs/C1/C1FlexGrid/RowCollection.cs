namespace C1.Win.C1FlexGrid
{
    public class RowCollection
    {
        public C1.Win.C1FlexGrid.Row this[int index] { get { throw new System.NotImplementedException(); } }
    }
}
