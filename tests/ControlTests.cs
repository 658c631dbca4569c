/*
 * Checks FAGrid and FAForm on forms that are really shown. The grid tests edit cells and press
 * keys through the DataGridView inside FAGrid, as a user would. Their handlers read the bound row
 * back through grid.Rows and grid.Cols, where index 0 is a header and data row or column i - 1
 * sits at index i. The last test checks that captions tagged with message ids are filled from the
 * loaded messages when the form loads.
 */
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using FA.Form.Control;
using Message = FA.Global.Message;
using Xunit;

namespace tests
{
    public class ControlTests
    {
        // A shown form holding a grid bound to three item rows (ma_vt, so_luong).
        static FAGrid ShowGrid(Form form)
        {
            DataTable dt = new DataTable("ct77");
            dt.Columns.Add("ma_vt", typeof(string));
            dt.Columns.Add("so_luong", typeof(decimal));
            dt.Rows.Add("VT01", 10m);
            dt.Rows.Add("VT02", 2.5m);
            dt.Rows.Add("VT03", 4m);
            FAGrid grid = new FAGrid { Dock = DockStyle.Fill };
            form.Controls.Add(grid);
            grid.SetDataBinding(new DataView(dt), null, false);
            form.Show();
            return grid;
        }

        /// <summary>
        /// Select(2, 2) picks the second data row (VT02) and the so_luong column, because row and
        /// column 0 are headers, so the old value found in Tag is 2.5.
        /// </summary>
        [Fact]
        public void EditingACellRaisesAfterEditWithTheOldValueInTagAndTheNewInTheRow()
        {
            using (Form form = new Form())
            {
                FAGrid grid = ShowGrid(form);
                object tag = null, now = null;
                grid.AfterEdit += (s, e) =>
                {
                    tag = grid.Tag;
                    now = ((DataRowView)grid.Rows[e.Row].DataSource)[grid.Cols[e.Col].Name];
                };
                DataGridView view = (DataGridView)grid.Controls[0];
                grid.Select(2, 2);
                view.BeginEdit(true);
                // The typed text uses a comma to group thousands and a point for decimals, and the
                // assertion expects 1234.5, so the test depends on a current culture that reads it
                // that way.
                view.EditingControl.Text = "1,234.5";
                view.EndEdit();
                Assert.Equal(2.5m, tag);
                Assert.Equal(1234.5m, now);
            }
        }

        [Fact]
        public void DeletingARowRaisesBeforeDeleteRowWhileTheRowCanStillBeRead()
        {
            using (Form form = new Form())
            {
                FAGrid grid = ShowGrid(form);
                grid.AllowDelete = true;
                string deleted = null;
                // The handler reads ma_vt from the bound row, which works only if the event comes
                // before the row leaves the view.
                grid.BeforeDeleteRow += (s, e) => deleted = (string)((DataRowView)grid.Rows[e.Row].DataSource)["ma_vt"];
                grid.Select(2, 1);
                DataGridView view = (DataGridView)grid.Controls[0];
                // OnKeyDown is protected, so it is called by reflection to press Delete on the
                // inner view without a keyboard message; with AllowDelete set, BeforeDeleteRow
                // must fire and the view must then hold 2 of the 3 rows.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { new KeyEventArgs(Keys.Delete) });
                Assert.Equal("VT02", deleted);
                Assert.Equal(2, ((DataView)view.DataSource).Count);
            }
        }
    }

    /// <summary>
    /// Collection("db") groups this test with the others that use the shared database and global
    /// settings, and xUnit runs the tests of one collection one at a time.
    /// </summary>
    [Collection("db")]
    public class FormCaptionTests
    {
        [Fact]
        public void CaptionsTaggedWithAMessageIdAreFilledWhenTheFormLoads()
        {
            // The message texts for PRTran are loaded before the form is built; Show runs the
            // form's Load, which replaces the tagged captions, so the label's "Action" is
            // overwritten.
            Message.InitMessage("PRTran");
            using (FAForm form = new FAForm())
            {
                TabControl tabs = new FATabControl();
                TabPage page = new TabPage { Tag = "#L=016#" };
                FALabel label = new FALabel { Tag = "#LS033#", Value = "Action" };
                tabs.Controls.Add(page);
                page.Controls.Add(label);
                form.Controls.Add(tabs);
                form.Show();
                Assert.Equal("Chi tiết", page.Text);
                Assert.Equal("Xử lý", label.Text);
            }
        }
    }
}
