/*
 * Looks up a code in a table described by a lookupdef row, either at once in a value constructor
 * or each time a bound code control is validated. Find filters the table by the definition's
 * where_default and the caller's where, tries an exact match on the key as text, and otherwise may
 * open the Pick dialog over every filtered row ordered by key. Code_Validated writes the found
 * row's key into the code control and its name into the name control. The definition is read again
 * on each lookup. ListGrid is the dialog's list; Enter or a double click closes the dialog as OK.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FA.Global;

namespace FA.Form
{
    /// <summary>
    /// A code lookup on a table of lookupdef. A code that exists and passes the filter returns
    /// its row at once; otherwise, when the picker may show, a list of the table's rows opens at
    /// the typed prefix, and a cancel returns null.
    /// </summary>
    public class LookUpLib
    {
        /// <summary>
        /// The row found by the last lookup, or null; set by a value constructor or at each
        /// validation of the code control.
        /// </summary>
        public DataRowView drvReturn { get; set; }

        private readonly string where;
        private readonly string id;
        /// <summary>
        /// Set only by the control constructors and read by Code_Validated; value lookups pass
        /// their flags straight to Find.
        /// </summary>
        private readonly bool showForm, checkValue;
        private readonly System.Windows.Forms.Control nameControl;

        public LookUpLib(string value, bool showForm, bool checkValue, string table)
            : this(value, showForm, checkValue, "", table)
        {
        }

        public LookUpLib(string value, bool showForm, bool checkValue, string where, string table)
        {
            this.where = where;
            id = table;
            // The lookup runs here, so the picker may open from the constructor.
            drvReturn = Find(Public.Get_String(value), showForm, checkValue);
        }

        public LookUpLib(System.Windows.Forms.Control code, System.Windows.Forms.Control name, bool showForm, bool checkValue, string table)
            : this(code, name, showForm, checkValue, "", table)
        {
        }

        /// <summary>
        /// Joins the code control: when it is left, the code is looked up and the name control
        /// shows the row's name. An unknown code opens the picker when checkValue is set; showForm
        /// also opens it for an empty code.
        /// </summary>
        public LookUpLib(System.Windows.Forms.Control code, System.Windows.Forms.Control name, bool showForm, bool checkValue, string where, string table)
        {
            this.where = where;
            id = table;
            this.showForm = showForm;
            this.checkValue = checkValue;
            nameControl = name;
            code.Validated += Code_Validated;
        }

        private void Code_Validated(object sender, EventArgs e)
        {
            System.Windows.Forms.Control code = (System.Windows.Forms.Control)sender;
            string value = code.Text.Trim();
            // An empty code with showForm off clears the result without a query. Anything else
            // searches with show and check both on; e.g. an empty code with showForm set skips the
            // exact match and opens the picker at once.
            drvReturn = value == "" && !showForm ? null : Find(value, true, true);
            if (drvReturn == null && value != "" && checkValue)
            {
                // A code neither found nor picked is cleared only with checkValue; without it the
                // typed text stays and the name is cleared.
                code.Text = "";
            }
            DataRow def = Definition();
            if (drvReturn != null)
            {
                // Rewritten from the row's key column, so a picked row replaces a partial typed
                // code.
                code.Text = Public.Get_String(drvReturn[Public.Get_String(def["key_field"])]);
            }
            if (nameControl != null)
            {
                nameControl.Text = drvReturn == null ? "" : Public.Get_String(drvReturn[NameField(def)]);
            }
        }

        private DataRow Definition()
        {
            DataTable dt = Public.cn.Query("SELECT * FROM lookupdef WHERE lookupid = @p0", id);
            if (dt.Rows.Count == 0)
            {
                throw new ArgumentException("Lookup " + id + " is not defined.");
            }
            return dt.Rows[0];
        }

        private static string NameField(DataRow def)
        {
            // name_field is used when M_LAN is "V" or name_field2 is empty; otherwise name_field2.
            return Public.Get_String(def[Public.M_LAN == "V" || Public.Get_String(def["name_field2"]) == "" ? "name_field" : "name_field2"]);
        }

        private DataRowView Find(string value, bool show, bool check)
        {
            DataRow def = Definition();
            string key = Public.Get_String(def["key_field"]);
            string filter = "1=1";
            // Each non-blank filter is wrapped in parentheses after "1=1", so an OR stays inside
            // its own filter; e.g. "active = 1" and "kind = 'A' OR kind = 'B'" give 1=1 AND
            // (active = 1) AND (kind = 'A' OR kind = 'B').
            foreach (string w in new string[] { Public.Get_String(def["where_default"]), where })
            {
                if (!string.IsNullOrWhiteSpace(w))
                {
                    filter += " AND (" + w + ")";
                }
            }
            string sql = "SELECT * FROM " + Public.Get_String(def["table_name"]) + " WHERE " + filter;
            if (check && value != "")
            {
                // The key is cast to text so it compares with the typed code; the first matching
                // row is returned.
                DataTable found = Public.cn.Query(sql + " AND " + key + "::text = @p0", value);
                if (found.Rows.Count > 0)
                {
                    return found.DefaultView[0];
                }
            }
            if (!show)
            {
                return null;
            }
            // The picker lists every filtered row; the typed code only sets its starting filter.
            DataTable rows = Public.cn.Query(sql + " ORDER BY " + key);
            return Pick(rows, id, key, NameField(def), Public.Get_String(def["fields"]), value);
        }

        /// <summary>
        /// The picker: a filter box over the rows (codes starting with the text, or names
        /// containing it) and OK/Cancel.
        /// </summary>
        private static DataRowView Pick(DataTable rows, string title, string key, string name, string fields, string value)
        {
            using (System.Windows.Forms.Form frm = new System.Windows.Forms.Form())
            {
                TextBox txt = new TextBox { Dock = DockStyle.Top, Text = value };
                ListGrid grid = new ListGrid();
                // Only names in fields that are columns of the result get a grid column; no other
                // columns are generated.
                foreach (string f in fields.Split(','))
                {
                    if (rows.Columns.Contains(f.Trim()))
                    {
                        grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = f.Trim(), HeaderText = f.Trim() });
                    }
                }
                DataView dv = new DataView(rows);
                grid.DataSource = dv;
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                Button cancel = new Button { Text = Public.M_LAN == "V" ? "Hủy" : "Cancel", DialogResult = DialogResult.Cancel };
                FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
                buttons.Controls.AddRange(new System.Windows.Forms.Control[] { cancel, ok });
                // Docking takes the controls from last to first, so the buttons and the text box
                // claim their edges before the grid fills the rest.
                frm.Controls.AddRange(new System.Windows.Forms.Control[] { grid, txt, buttons });
                frm.Text = title;
                frm.Size = new Size(560, 380);
                frm.StartPosition = FormStartPosition.CenterScreen;
                frm.AcceptButton = ok;
                frm.CancelButton = cancel;
                frm.KeyPreview = true;
                EventHandler refilter = (s, e) =>
                {
                    // Escapes the text for DataView filter syntax: quotes are doubled, and [, *
                    // and % are bracketed to match literally.
                    string t = txt.Text.Trim().Replace("'", "''").Replace("[", "[[]").Replace("*", "[*]").Replace("%", "[%]");
                    // Keys must start with the text and names contain it, both compared as
                    // strings; e.g. "AB" keeps a row with key "AB01" or a name containing "AB".
                    dv.RowFilter = t == "" ? "" : string.Format("Convert({0}, 'System.String') LIKE '{2}*' OR Convert({1}, 'System.String') LIKE '*{2}*'", key, name, t);
                };
                txt.TextChanged += refilter;
                frm.KeyDown += (s, e) =>
                {
                    // Up or Down in the text box moves the focus to the list; KeyPreview lets the
                    // form see these keys first.
                    if ((e.KeyCode == Keys.Down || e.KeyCode == Keys.Up) && txt.Focused && grid.Rows.Count > 0)
                    {
                        grid.Focus();
                    }
                };
                frm.Shown += (s, e) => { txt.Focus(); txt.SelectionStart = txt.Text.Length; };
                // Applied by hand because Text was set before the handler was attached.
                refilter(null, null);
                // When the typed prefix matches nothing, clearing the text raises TextChanged,
                // which clears the filter and shows every row.
                if (dv.Count == 0)
                {
                    txt.Text = "";
                }
                // Cancel, closing the window, or OK with no current row all return null.
                if (frm.ShowDialog() != DialogResult.OK || grid.CurrentRow == null)
                {
                    return null;
                }
                return grid.CurrentRow.DataBoundItem as DataRowView;
            }
        }
    }

    /// <summary>
    /// A read-only list of rows; Enter or a double click accepts its form with the current row.
    /// </summary>
    internal class ListGrid : DataGridView
    {
        public ListGrid()
        {
            Dock = DockStyle.Fill;
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
            RowHeadersVisible = false;
            AutoGenerateColumns = false;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            CellDoubleClick += (s, e) =>
            {
                if (e.RowIndex >= 0)
                {
                    // Setting DialogResult closes the modal form; a header click (row -1) is
                    // ignored.
                    FindForm().DialogResult = DialogResult.OK;
                }
            };
        }

        /// <summary>
        /// Enter would otherwise move the grid to the next row; here it accepts the current row
        /// instead.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData != Keys.Enter)
            {
                return base.ProcessDialogKey(keyData);
            }
            FindForm().DialogResult = DialogResult.OK;
            return true;
        }

        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            // Enter reaching the grid's own key handling goes the same way, so both paths close
            // with the current row.
            return e.KeyData == Keys.Enter ? ProcessDialogKey(Keys.Enter) : base.ProcessDataGridViewKey(e);
        }
    }
}
