using System;
using System.Data;
using System.Windows.Forms;
using FA.Form.Control;
using FA.Global;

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
                System.Windows.Forms.Binding binding = c.DataBindings.Add(property, view, col.ColumnName, true, DataSourceUpdateMode.Never);
                if (c is FATextBoxPadL)
                {
                    binding.Parse += PadLeft;
                }
                c.Validating -= WriteBack;
                c.Validating += WriteBack;
                c.Validated -= WriteBack;
                c.Validated += WriteBack;
            }
        }

        // A box is written to its row as it is validated, and again after the form's own Validated handler,
        // which may put a refused code back; only a value that differs from the row's is written, so a
        // voucher that is only viewed stays unchanged.
        private static void WriteBack(object sender, EventArgs e)
        {
            foreach (System.Windows.Forms.Binding b in ((System.Windows.Forms.Control)sender).DataBindings)
            {
                if (b.BindingManagerBase.Position < 0)
                {
                    continue;
                }
                ConvertEventArgs box = new ConvertEventArgs(b.Control.GetType().GetProperty(b.PropertyName).GetValue(b.Control, null), null);
                if (b.Control is FATextBoxPadL)
                {
                    PadLeft(b, box);
                }
                object value = box.Value, stored = ((DataRowView)b.BindingManagerBase.Current)[b.BindingMemberInfo.BindingField];
                if (value != null && value.GetType() == stored.GetType() ? !Equals(value, stored) : Public.Get_String(value) != Public.Get_String(stored))
                {
                    b.WriteValue();
                }
            }
        }

        // A voucher number is stored padded left to the width of its column, as a new voucher's number is.
        private static void PadLeft(object sender, ConvertEventArgs e)
        {
            string field = ((System.Windows.Forms.Binding)sender).BindingMemberInfo.BindingField;
            e.Value = Public.Get_String(e.Value).PadLeft(Public.Get_Int(Public.cn.Query("SELECT length FROM columns WHERE column_name = @p0", field).Rows[0][0]));
        }
    }
}
