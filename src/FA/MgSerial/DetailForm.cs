using System;
using System.Data;
using System.Windows.Forms;
using FA.Form.Control;
using FA.Global;

namespace MgSerial
{
    /// <summary>
    /// The dialog of the serial and the lot details: the voucher lines that need them on top, the rows of
    /// the current line below, OK and Cancel. A row added below belongs to the current line. In mode 'U'
    /// nothing can be changed and only Cancel closes it.
    /// </summary>
    public class DetailForm : System.Windows.Forms.Form
    {
        protected DataView dvLines;
        protected DataView dvRows;
        protected FAGrid gridLines = new FAGrid();
        protected FAGrid gridRows = new FAGrid();
        protected DataRowView line;

        public DetailForm(DataView dv, DataView dvCt, string gridid, string grididCt, char mode, string title)
        {
            dvLines = dv;
            dvRows = dvCt;
            Text = title;
            bool edit = mode != 'U';

            Panel bottom = new Panel();
            bottom.Dock = DockStyle.Bottom;
            bottom.Height = 36;
            Button btOk = new Button();
            btOk.Text = FA.Global.Message.Str("205");
            btOk.SetBounds(6, 6, 75, 24);
            btOk.Enabled = edit;
            btOk.Click += (s, e) => { Validate(); BindingContext[dvRows].EndCurrentEdit(); Accept(); DialogResult = DialogResult.OK; };
            Button btCancel = new Button();
            btCancel.Text = FA.Global.Message.Str("206");
            btCancel.SetBounds(87, 6, 75, 24);
            btCancel.DialogResult = DialogResult.Cancel;
            bottom.Controls.Add(btOk);
            bottom.Controls.Add(btCancel);
            CancelButton = btCancel;

            gridLines.Dock = DockStyle.Top;
            gridLines.Height = 180;
            gridLines.AllowEditing = gridLines.AllowAddNew = gridLines.AllowDelete = false;
            gridRows.Dock = DockStyle.Fill;
            gridRows.AllowEditing = gridRows.AllowAddNew = gridRows.AllowDelete = edit;
            Controls.Add(gridRows);
            Controls.Add(gridLines);
            Controls.Add(bottom);

            gridLines.SetDataBinding(dvLines, "");
            gridLines.SetGridDefine(gridid);
            gridRows.SetDataBinding(dvRows, "");
            gridRows.SetGridDefine(grididCt);

            BindingContext[dvLines].PositionChanged += (s, e) => ShowLine();
            dvRows.Table.TableNewRow += (s, e) => { if (line != null) NewRow(e.Row); };
            dvRows.ListChanged += (s, e) => Count();
            ShowLine();
        }

        /// <summary>
        /// Shows the rows of the current line only.
        /// </summary>
        void ShowLine()
        {
            BindingContext[dvRows].EndCurrentEdit();
            int i = BindingContext[dvLines].Position;
            line = i < 0 || i >= dvLines.Count ? null : dvLines[i];
            dvRows.RowFilter = line == null ? "1 = 0" : "ln_item = " + Public.Get_Int(line["ln_item"]);
        }

        /// <summary>
        /// Fills a new row from the current line.
        /// </summary>
        protected virtual void NewRow(DataRow dr)
        {
            foreach (string field in new string[] { "stt_rec", "ln_item", "ma_vt", "dvt", "ma_kho" })
            {
                dr[field] = line[field];
            }
        }

        /// <summary>
        /// Recomputes t_opened of the lines.
        /// </summary>
        protected virtual void Count()
        {
        }

        /// <summary>
        /// Runs on OK, once the rows are committed.
        /// </summary>
        protected virtual void Accept()
        {
            Count();
        }
    }
}
