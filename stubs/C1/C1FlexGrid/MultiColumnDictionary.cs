// Stands in for ComponentOne's C1FlexGrid MultiColumnDictionary: a column's DataMap from the key column of a
// table to the text of the given columns (joined by " - " when there are several).
using System.Data;
using System.Linq;

namespace C1.Win.C1FlexGrid
{
    public class MultiColumnDictionary : System.Collections.Specialized.ListDictionary
    {
        public MultiColumnDictionary(DataTable table, string keyColumn, string[] columns, int displayColumn)
        {
            foreach (DataRow dr in table.Rows)
            {
                this[dr[keyColumn]] = string.Join(" - ", columns.Select(c => dr[c].ToString()));
            }
        }
    }
}
