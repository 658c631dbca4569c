using System;
using System.Data;
using System.Windows.Forms;
using FA.Form.Control;

namespace FA.Form
{
    public static class DBindings
    {
        /// <summary>
        /// Binds every control named prefix + column (at any depth, case ignored) to that column
        /// of the view: "SelectedValue" of a combo, "Value" of the other editors and labels.
        /// Check boxes are left to the form.
        /// </summary>
        public static void Set(string prefix, System.Windows.Forms.Form form, DataView view)
        {
            Bind(prefix, form.Controls, view);
        }

        private static void Bind(string prefix, System.Windows.Forms.Control.ControlCollection controls, DataView view)
        {
            foreach (System.Windows.Forms.Control c in controls)
            {
                Bind(prefix, c.Controls, view);
                if (c is FACheckBox || c.Name.Length <= prefix.Length || !c.Name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                DataColumn col = view.Table.Columns[c.Name.Substring(prefix.Length)];
                string property = c is C1.Win.C1List.C1Combo ? "SelectedValue" : "Value";
                if (col == null || c.GetType().GetProperty(property) == null)
                {
                    continue;
                }
                c.DataBindings.Clear();
                c.DataBindings.Add(property, view, col.ColumnName, true);
                c.Validated -= WriteBack;
                c.Validated += WriteBack;
            }
        }

        // The binding writes the box to the row as the box is validated; a value the form's own Validated
        // handler then puts back into the box (a refused code) is written to the row as well.
        private static void WriteBack(object sender, EventArgs e)
        {
            foreach (System.Windows.Forms.Binding b in ((System.Windows.Forms.Control)sender).DataBindings)
            {
                b.WriteValue();
            }
        }
    }
}
