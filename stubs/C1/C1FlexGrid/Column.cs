// Stands in for ComponentOne's C1FlexGrid Column: one grid column (a DataGridView column; none for the
// row-header column Cols[0]).
using System;
using System.Collections;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    /// <summary>
    /// Wraps one DataGridViewColumn, or none, and forwards its properties to it; without one,
    /// caption and visibility are kept locally, while name, width and format read as empty or zero.
    /// Setting a DataMap on a column in a grid replaces it at the same index with a combo column
    /// listing the map's texts.
    /// </summary>
    public class Column
    {
        private string caption;
        private bool visible = true;
        private IDictionary dataMap;

        internal Column(DataGridViewColumn gridColumn)
        {
            GridColumn = gridColumn;
            AllowEditing = true;
        }

        internal DataGridViewColumn GridColumn { get; private set; }

        public string Name
        {
            get { return GridColumn == null ? "" : GridColumn.Name; }
        }

        public bool AllowEditing { get; set; }
        public CellStyle Style { get; set; }

        public string Caption
        {
            get { return GridColumn == null ? caption : GridColumn.HeaderText; }
            set
            {
                caption = value;
                if (GridColumn != null)
                {
                    GridColumn.HeaderText = value;
                }
            }
        }

        public bool Visible
        {
            get { return GridColumn == null ? visible : GridColumn.Visible; }
            set
            {
                visible = value;
                if (GridColumn != null)
                {
                    GridColumn.Visible = value;
                }
            }
        }

        public int Width
        {
            get { return GridColumn == null ? 0 : GridColumn.Width; }
            set
            {
                if (GridColumn != null)
                {
                    GridColumn.Width = System.Math.Max(value, GridColumn.MinimumWidth);
                }
            }
        }

        public string Format
        {
            get { return GridColumn == null ? "" : GridColumn.DefaultCellStyle.Format; }
            set
            {
                if (GridColumn != null)
                {
                    GridColumn.DefaultCellStyle.Format = value;
                }
            }
        }

        // The cells show the map's text for their value; editing picks among the map's texts (see C1FlexGridBase).
        public IDictionary DataMap
        {
            get { return dataMap; }
            set
            {
                dataMap = value;
                DataGridView grid = GridColumn == null ? null : GridColumn.DataGridView;
                if (grid == null || value == null)
                {
                    return;
                }
                DataGridViewComboBoxColumn combo = new DataGridViewComboBoxColumn();
                combo.CellTemplate = new C1FlexGridBase.MapCell();
                combo.Name = GridColumn.Name;
                combo.DataPropertyName = GridColumn.DataPropertyName;
                combo.HeaderText = GridColumn.HeaderText;
                combo.ValueType = GridColumn.ValueType;
                combo.Width = GridColumn.Width;
                combo.Visible = GridColumn.Visible;
                combo.SortMode = DataGridViewColumnSortMode.NotSortable;
                foreach (DictionaryEntry de in value)
                {
                    combo.Items.Add(Convert.ToString(de.Value));
                }
                int index = GridColumn.Index;
                grid.Columns.RemoveAt(index);
                grid.Columns.Insert(index, combo);
                GridColumn = combo;
            }
        }
    }
}
