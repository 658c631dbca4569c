namespace C1.Win.C1FlexGrid
{
    public class CellStyleCollection
    {
        public C1.Win.C1FlexGrid.CellStyle this[string name] { get { throw new System.NotImplementedException(); } }
    }
}
