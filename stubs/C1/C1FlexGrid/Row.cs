namespace C1.Win.C1FlexGrid
{
    public class Row
    {
        public object DataSource { get; set; }
    }
}
