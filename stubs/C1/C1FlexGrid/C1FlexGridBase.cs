// Stands in for ComponentOne's C1FlexGridBase: a grid over the rows of a bound DataView, shown and edited
// through a DataGridView. As in the original, Rows[0] is the header row and Cols[0] the row-header column,
// so the data cell of DataView row i, column j is (i + 1, j + 1), and the events report that numbering.
// There is no new-row line: with AllowAddNew, Down on the last row or moving across from the last cell adds a row.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public class C1FlexGridBase : Control
    {
        private readonly GridView grid;
        private object dataSource;
        private string dataMember;

        public C1FlexGridBase()
        {
            grid = new GridView(this);
            grid.Dock = DockStyle.Fill;
            grid.AutoGenerateColumns = false;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.StandardTab = true;
            grid.CellBeginEdit += Grid_CellBeginEdit;
            grid.CellEndEdit += Grid_CellEndEdit;
            grid.CellFormatting += Grid_CellFormatting;
            grid.DataError += (s, e) => e.ThrowException = false;
            Controls.Add(grid);
            Cols = new ColumnCollection();
            Rows = new RowCollection(grid);
            Styles = new CellStyleCollection();
            AllowEditing = true;
            AutoResize = true;
        }

        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; Bind(); }
        }

        public string DataMember
        {
            get { return dataMember; }
            set { dataMember = value; Bind(); }
        }

        public bool AllowAddNew { get; set; }
        public bool AllowDelete { get; set; }
        public bool AllowEditing { get; set; }
        public bool AutoResize { get; set; }
        public ColumnCollection Cols { get; private set; }
        public KeyActionEnum KeyActionEnter { get; set; }

        public KeyActionEnum KeyActionTab
        {
            get { return grid.StandardTab ? 0 : KeyActionEnum.MoveAcross; }
            set { grid.StandardTab = value != KeyActionEnum.MoveAcross; }
        }

        public RowCollection Rows { get; private set; }
        public CellStyleCollection Styles { get; private set; }

        public int Row
        {
            get { return grid.CurrentCell == null ? -1 : grid.CurrentCell.RowIndex + 1; }
        }

        public int Col
        {
            get { return grid.CurrentCell == null ? -1 : Cols.IndexOf(grid.CurrentCell.OwningColumn); }
        }

        public event RowColEventHandler AfterEdit;
        public event RowColEventHandler BeforeEdit;
        public event RowColEventHandler BeforeDeleteRow;
        public event RowColEventHandler AfterDeleteRow;

        // Ends an edit and makes (row, col) the current cell; the header row and column, hidden columns and cells
        // out of range are left alone.
        public void Select(int row, int col)
        {
            grid.EndEdit();
            if (row < 1 || row > grid.Rows.Count || col < 1 || col >= Cols.Count || !Cols[col].Visible)
            {
                return;
            }
            grid.CurrentCell = grid[Cols[col].GridColumn.Index, row - 1];
        }

        // One column for each column of the bound view, in its order; the rows follow the view.
        private void Bind()
        {
            DataView view = dataSource as DataView;
            if (dataSource is DataTable)
            {
                view = ((DataTable)dataSource).DefaultView;
            }
            else if (dataSource is DataSet && !string.IsNullOrEmpty(dataMember))
            {
                view = ((DataSet)dataSource).Tables[dataMember].DefaultView;
            }
            grid.DataSource = null;
            grid.Columns.Clear();
            Cols.Clear();
            if (view == null)
            {
                return;
            }
            foreach (DataColumn dc in view.Table.Columns)
            {
                DataGridViewTextBoxColumn gc = new DataGridViewTextBoxColumn();
                gc.CellTemplate = new TextCell();
                gc.Name = dc.ColumnName;
                gc.DataPropertyName = dc.ColumnName;
                gc.HeaderText = dc.ColumnName;
                gc.ValueType = dc.DataType;
                gc.SortMode = DataGridViewColumnSortMode.NotSortable;
                grid.Columns.Add(gc);
                Cols.Add(new Column(gc));
            }
            grid.DataSource = view;
            if (AutoResize)
            {
                grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            }
        }

        private RowColEventArgs Args(int rowIndex, DataGridViewColumn column)
        {
            return new RowColEventArgs { Row = rowIndex + 1, Col = Cols.IndexOf(column) };
        }

        private void Grid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            RowColEventArgs args = Args(e.RowIndex, grid.Columns[e.ColumnIndex]);
            if (!AllowEditing || !Cols[args.Col].AllowEditing)
            {
                e.Cancel = true;
                return;
            }
            if (BeforeEdit != null)
            {
                BeforeEdit(this, args);
            }
            e.Cancel = args.Cancel;
        }

        private void Grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (AfterEdit != null)
            {
                AfterEdit(this, Args(e.RowIndex, grid.Columns[e.ColumnIndex]));
            }
        }

        // A cell of a column with a DataMap shows the map's text for its value.
        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            IDictionary map = e.ColumnIndex < 0 ? null : Cols[Cols.IndexOf(grid.Columns[e.ColumnIndex])].DataMap;
            if (map == null)
            {
                return;
            }
            foreach (DictionaryEntry de in map)
            {
                if (Convert.ToString(de.Key) == Convert.ToString(e.Value))
                {
                    e.Value = Convert.ToString(de.Value);
                    e.FormattingApplied = true;
                    return;
                }
            }
        }

        // A text picked from a DataMap gives its key; text is kept as typed (empty too); typed numbers may carry
        // group separators and typed dates follow the column's format; an empty number or date is null. Null when
        // none of these applies.
        internal static object Parse(DataGridViewCell cell, object formattedValue, DataGridViewCellStyle style)
        {
            C1FlexGridBase owner = ((GridView)cell.DataGridView).Owner;
            IDictionary map = owner.Cols[owner.Cols.IndexOf(cell.OwningColumn)].DataMap;
            Type type = Nullable.GetUnderlyingType(cell.OwningColumn.ValueType) ?? cell.OwningColumn.ValueType;
            string text = formattedValue as string;
            decimal number;
            DateTime date;
            if (text == null)
            {
                return null;
            }
            if (map != null)
            {
                foreach (DictionaryEntry de in map)
                {
                    if (Convert.ToString(de.Value) == text)
                    {
                        return Convert.ChangeType(de.Key, type);
                    }
                }
            }
            if (type == typeof(string))
            {
                return text;
            }
            if (text.Trim() == "")
            {
                return DBNull.Value;
            }
            if ((type.IsPrimitive || type == typeof(decimal)) && decimal.TryParse(text, NumberStyles.Number, style.FormatProvider, out number))
            {
                return Convert.ChangeType(number, type);
            }
            if (type == typeof(DateTime) && ((style.Format != "" && DateTime.TryParseExact(text, style.Format, style.FormatProvider, DateTimeStyles.None, out date))
                || DateTime.TryParse(text, style.FormatProvider, DateTimeStyles.None, out date)))
            {
                return date;
            }
            return null;
        }

        // Delete key: the current row goes from the view when AllowDelete, between BeforeDeleteRow (the row can
        // still be read, and the handler may cancel) and AfterDeleteRow.
        private void DeleteCurrentRow()
        {
            if (!AllowDelete || grid.CurrentCell == null || grid.IsCurrentCellInEditMode)
            {
                return;
            }
            DataRowView drv = grid.CurrentRow.DataBoundItem as DataRowView;
            if (drv == null)
            {
                return;
            }
            RowColEventArgs args = Args(grid.CurrentCell.RowIndex, grid.CurrentCell.OwningColumn);
            if (BeforeDeleteRow != null)
            {
                BeforeDeleteRow(this, args);
            }
            if (args.Cancel)
            {
                return;
            }
            drv.Delete();
            if (AfterDeleteRow != null)
            {
                AfterDeleteRow(this, args);
            }
        }

        internal class TextCell : DataGridViewTextBoxCell
        {
            public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
            {
                return Parse(this, formattedValue, cellStyle) ?? base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
            }
        }

        internal class MapCell : DataGridViewComboBoxCell
        {
            public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
            {
                return Parse(this, formattedValue, cellStyle) ?? base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
            }
        }

        // AllowAddNew: a new row of the view's table, its first visible cell made current.
        private void AddRow()
        {
            DataView view = grid.DataSource as DataView;
            if (view == null)
            {
                return;
            }
            DataRow row = view.Table.NewRow();
            view.Table.Rows.Add(row);
            for (int i = 0; i < grid.Rows.Count; i++)
            {
                DataRowView shown = grid.Rows[i].DataBoundItem as DataRowView;
                for (int c = 1; shown != null && shown.Row == row && c < Cols.Count; c++)
                {
                    if (Cols[c].Visible)
                    {
                        Select(i + 1, c);
                        return;
                    }
                }
            }
        }

        // Enter and Tab move across when KeyActionEnter / KeyActionTab are MoveAcross; Down on the last row, or
        // moving across from the last cell, adds a row when AllowAddNew; Delete removes the current row.
        internal class GridView : DataGridView
        {
            public GridView(C1FlexGridBase owner)
            {
                Owner = owner;
            }

            public C1FlexGridBase Owner { get; private set; }

            // Key and mouse events of the cells are the grid's own, as in the original.
            protected override void OnKeyUp(KeyEventArgs e)
            {
                base.OnKeyUp(e);
                Owner.OnKeyUp(e);
            }

            protected override void OnMouseClick(MouseEventArgs e)
            {
                base.OnMouseClick(e);
                Owner.OnMouseClick(e);
            }

            protected override bool ProcessDialogKey(Keys keyData)
            {
                return MoveKey(keyData) || base.ProcessDialogKey(keyData);
            }

            protected override bool ProcessDataGridViewKey(KeyEventArgs e)
            {
                if (e.KeyData == Keys.Delete && !IsCurrentCellInEditMode)
                {
                    Owner.DeleteCurrentRow();
                    return true;
                }
                return MoveKey(e.KeyData) || base.ProcessDataGridViewKey(e);
            }

            private bool MoveKey(Keys key)
            {
                bool across = key == Keys.Enter && Owner.KeyActionEnter == KeyActionEnum.MoveAcross || key == Keys.Tab && !StandardTab;
                bool lastRow = CurrentCell == null || CurrentCell.RowIndex == Rows.Count - 1;
                bool lastCell = lastRow;
                foreach (DataGridViewColumn c in Columns)
                {
                    lastCell &= CurrentCell == null || !c.Visible || c.DisplayIndex <= CurrentCell.OwningColumn.DisplayIndex;
                }
                if (Owner.AllowAddNew && (key == Keys.Down && lastRow || across && lastCell))
                {
                    EndEdit();
                    Owner.AddRow();
                    return true;
                }
                if (across)
                {
                    EndEdit();
                    return ProcessTabKey(Keys.Tab);
                }
                return false;
            }
        }
    }
}
