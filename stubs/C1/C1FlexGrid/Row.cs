// Stands in for ComponentOne's C1FlexGrid Row: DataSource is the bound row (a DataRowView), null for the
// header row and for the new-row line.
namespace C1.Win.C1FlexGrid
{
    public class Row
    {
        internal Row(object dataSource)
        {
            DataSource = dataSource;
        }

        public object DataSource { get; private set; }
    }
}
