using System;
using System.Data;
using C1.Win.C1FlexGrid;
using FA.Global;

namespace FA.Form.Control
{
    /// <summary>
    /// The suite's grid. SetDataBinding binds it to a DataView (or a DataSet and a table name), SetGridDefine
    /// lays out its columns from griddef; while a cell is edited, Tag holds the cell's value from before the edit.
    /// </summary>
    public class FAGrid : C1FlexGrid
    {
        public FAGrid()
        {
            BeforeEdit += (s, e) =>
            {
                DataRowView drv = Rows[e.Row].DataSource as DataRowView;
                Tag = drv == null ? null : drv[Cols[e.Col].Name];
            };
        }

        public void SetDataBinding(object dataSource, string dataMember)
        {
            SetDataBinding(dataSource, dataMember, false);
        }

        // The flag (keep the column layout) is false at every caller: the columns are made anew from the source.
        public void SetDataBinding(object dataSource, string dataMember, bool holdFields)
        {
            DataMember = dataMember;
            DataSource = dataSource;
        }

        /// <summary>
        /// Shows the columns of griddef rows gridid = gridId, ma_ct = '' in stt order, each with its caption in
        /// the user's language, width, visibility, editability and format; the view's other columns are hidden.
        /// </summary>
        public void SetGridDefine(string gridId)
        {
            SetGridDefine(Public.cn.Query("SELECT field, caption_v, caption_e, width, visible, editable, format FROM griddef WHERE gridid = @p0 AND ma_ct = '' ORDER BY stt", gridId));
        }

        /// <summary>
        /// Lays the columns out by the griddef rows given, as above.
        /// </summary>
        internal void SetGridDefine(DataTable dt)
        {
            for (int i = 1; i < Cols.Count; i++)
            {
                Cols[i].Visible = false;
            }
            int pos = 1;
            foreach (DataRow dr in dt.Rows)
            {
                for (int i = pos; i < Cols.Count; i++)
                {
                    if (string.Equals(Cols[i].Name, Public.Get_String(dr["field"]), StringComparison.OrdinalIgnoreCase))
                    {
                        Cols.Move(i, pos);
                        Column c = Cols[pos++];
                        c.Caption = Public.Get_String(dr[Public.M_LAN == "E" ? "caption_e" : "caption_v"]);
                        c.Width = Public.Get_Int(dr["width"]);
                        c.Visible = Public.Get_Int(dr["visible"]) == 1;
                        c.AllowEditing = Public.Get_Int(dr["editable"]) == 1;
                        c.Format = Public.Get_String(dr["format"]);
                        break;
                    }
                }
            }
        }
    }
}
