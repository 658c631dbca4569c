/*
 * Runs a voucher form from static state that the form and these methods share: the data set, the
 * header's currency manager and current row, the mode and the menu state. VoucherInit needs
 * dsVoucher, ListTableNames and frmVoucher set, and must run before frmVoucher_Init, whose first
 * refresh reads cmPh. vlib must hold the instance whose frmVoucher_Init ran. Every header position
 * change goes through Current, which re-reads the current row and filters the details, and then,
 * once menus exist, through the form's SetDBindings and Refresh. Menu and toolbar clicks reach Run
 * by their index in mainTexts, and the form's own commands reach its methods by name through Call.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FA.Business;
using FA.Form.Control;
using FA.Global;
using Npgsql;

namespace voucherlib
{
    /// <summary>
    /// The voucher engine: it holds the voucher's data and current record, builds the form's
    /// menu, toolbar and detail grids, and runs the commands. It cannot name the form's type, so
    /// it reaches the form's own methods by name.
    /// </summary>
    public class voucherlib
    {
        public static string PhOrderDefault = "ngay_ct, so_ct";
        public static string CtOrderDefault = "stt_rec, ln";
        /// <summary>
        /// The mode: 'U' viewing, 'A' adding, 'E' editing. New sets 'A', a successful Edit sets
        /// 'E', and a successful Save or any Cancel returns to 'U'. MenuState, CheckRights("edit")
        /// and the rate handler all read it.
        /// </summary>
        public static char M_MODE = 'U';
        /// <summary>
        /// Turns true only after the form's Load handler has run its position refresh.
        /// </summary>
        public static bool FinishedLoad;
        /// <summary>
        /// The voucher type. New uses it as the prefix of a new key and to read the next number
        /// from dmct, and new detail rows take it in ma_ct.
        /// </summary>
        public static string Ma_Ct = "";
        /// <summary>
        /// Ma_Nt and Ty_Gia are the current header's currency and rate. Current resets them, and
        /// Header_ColumnChanged and txtTy_Gia_Validated keep them in step with edits. With no
        /// header they fall back to the base currency M_MA_NT0 and a rate of 1.
        /// </summary>
        public static string Ma_Nt = "";
        public static decimal Ty_Gia = 1;
        /// <summary>
        /// The stt_rec of the current header, or "" when there is none. Detail views filter on it
        /// and new detail rows take it.
        /// </summary>
        public static string curVoucherID = "";
        /// <summary>
        /// The position and the row of the current header in cmPh. drvPh is null when the header
        /// view is empty.
        /// </summary>
        public static int posPh;
        public static DataRowView drvPh;
        /// <summary>
        /// Index 0 of the table, view and grid lists is the header or the lines grid. The rest are
        /// detail tables in ListTableNames order. vFCRate reads ListDataViews[1] as the lines and
        /// ListDataViews[2] as the rows holding tien_cp_nt.
        /// </summary>
        public static DataSet dsVoucher;
        public static string[] ListTableNames;
        public static DataTable[] ListDataTables;
        public static DataView[] ListDataViews;
        /// <summary>
        /// Made once by VoucherInit(true), one grid per page: the lines, the Cp page, the Ck page
        /// and the lots page.
        /// </summary>
        public static FAGrid[] ListGridDetails;
        /// <summary>
        /// The form's manager over ListDataViews[0]. Its position picks the current voucher, and
        /// its PositionChanged event drives each refresh.
        /// </summary>
        public static CurrencyManager cmPh;
        public static DmCt boDmct;
        public static BusinessTier boVoucher;
        public static Language boLanguage;
        public static Form frmSearch;
        /// <summary>
        /// The form that Call invokes methods on by name. It must be set before VoucherInit, which
        /// searches its controls.
        /// </summary>
        public static FAForm frmVoucher;
        /// <summary>
        /// Gets the focus after New, after a successful Edit and after a missing supplier. It may
        /// be null.
        /// </summary>
        public static Control frmVoucherFirstControl;
        public static FANumericTyGia txtTy_Gia;
        /// <summary>
        /// The instance whose menus were built. The static refreshes skip the form's part while it
        /// or its MenuItems is null.
        /// </summary>
        public static voucherlib vlib;

        /// <summary>
        /// Typed as object. They hold a MenuItem[] and a ToolBarButton[] in mainTexts order, and
        /// frmVoucher_Refresh_Menu casts them back.
        /// </summary>
        public object MenuItems;
        public object ToolBarButtons;
        /// <summary>
        /// One bit per mainTexts entry. Run checks its bit again before acting, so a click or
        /// shortcut on a command whose bit is clear does nothing.
        /// </summary>
        public BitArray curMenuItemEnableState;

        /// <summary>
        /// Created by frmVoucher_Init. Until then SetNotify shows nothing.
        /// </summary>
        private static StatusBar statusBar;
        /// <summary>
        /// One menu item per row of commands, in the same order, so row i gives the enable rule of
        /// item i.
        /// </summary>
        private MenuItem[] commandItems;

        // The voucher menu and toolbar, in the order of curMenuItemEnableState; "-" is a separator.
        private static readonly string[] mainTexts =
        {
            "Mới|New", "-", "Sửa|Edit", "Lưu|Save", "Hủy|Cancel", "Xóa|Delete", "Tìm|Find", "In|Print",
            "Xem|List", "-", "Đầu|First", "Trước|Previous", "Sau|Next", "Cuối|Last", "Thoát|Close"
        };
        /// <summary>
        /// Parallel to mainTexts: both hold 15 entries, and index i of each is the same command and
        /// the same Run case.
        /// </summary>
        private static readonly Shortcut[] mainShortcuts =
        {
            Shortcut.CtrlN, Shortcut.None, Shortcut.CtrlE, Shortcut.CtrlS, Shortcut.None, Shortcut.CtrlDel,
            Shortcut.CtrlF, Shortcut.CtrlP, Shortcut.CtrlL, Shortcut.None, Shortcut.None, Shortcut.None,
            Shortcut.None, Shortcut.None, Shortcut.None
        };

        // The form's own commands: method name, caption, and when it is open (AE adding or
        // editing, U viewing, * any).
        private static readonly string[,] commands =
        {
            { "AllocateCharge", "Phân bổ chi phí|Allocate charges", "AE" },
            { "EditAllocatedCharge", "Sửa chi phí phân bổ|Edit allocated charges", "AE" },
            { "AllocateDiscount", "Phân bổ chiết khấu|Allocate the discount", "AE" },
            { "RetrieveItemsFromPO1", "Lấy từ đơn hàng (PO1)|Lines from a purchase order (PO1)", "AE" },
            { "RetrieveItemsFromHDA", "Lấy từ hợp đồng (HDA)|Lines from a contract (HDA)", "AE" },
            { "RetrieveItemsFromPXC", "Lấy từ phiếu xuất (PXC)|Lines from an issue (PXC)", "AE" },
            { "RetrieveItemsFromTO2", "Lấy từ lệnh vận chuyển (TO2)|Lines from a transfer order (TO2)", "AE" },
            { "RetrieveItemsFromQC1", "Lấy từ phiếu QC (QC1)|Lines from a quality check (QC1)", "AE" },
            { "SoPriceCompare", "So sánh giá mua|Compare purchase prices", "U" },
            { "ShowDetailSerial", "Số serial|Serial numbers", "*" },
            { "ShowDetailBatch", "Lô hàng|Lots", "*" },
            { "ItemAvailabilityByPeriod", "Tồn kho mặt hàng theo kho|Item stock in the warehouse", "*" },
            { "ItemAvailabilityByWarehouse", "Tồn kho mặt hàng các kho|Item stock by warehouse", "*" },
            { "ItemPhysicalAvailabilityByWarehouse", "Tồn kho thực tế|Physical stock", "*" },
            { "VoucherTransfer", "Chuyển chứng từ|Transfer the voucher", "U" }
        };

        public voucherlib()
        {
        }

        /// <summary>
        /// Picks the part before "|" when M_LAN is "V" or the text has no "|", and otherwise the
        /// part after it. For example, "Lưu|Save" gives "Save" in any other language, and "-" stays
        /// "-" either way.
        /// </summary>
        private static string Text(string pair)
        {
            string[] s = pair.Split('|');
            return Public.M_LAN == "V" || s.Length == 1 ? s[0] : s[1];
        }

        /// <summary>
        /// Calls a method of the form by name (private ones too), with no arguments or, for an
        /// event handler, with (sender, e).
        /// </summary>
        private static object Call(string name, object sender = null, EventArgs e = null)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            Type t = frmVoucher.GetType();
            // Tries a (object, EventArgs) signature first, so a handler such as
            // RetrieveItemsFromPO1 receives the clicked menu item as its sender.
            MethodInfo m = t.GetMethod(name, flags, null, new Type[] { typeof(object), typeof(EventArgs) }, null);
            object[] args = new object[] { sender, e ?? EventArgs.Empty };
            if (m == null)
            {
                // When no handler signature exists, it takes the parameterless method and calls it
                // with no arguments.
                m = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
                args = null;
            }
            try
            {
                return m.Invoke(frmVoucher, args);
            }
            catch (TargetInvocationException ex)
            {
                // Rethrows the form's own exception in place of the reflection wrapper, so
                // PrintError in Run and Command reports the real error.
                throw ex.InnerException;
            }
        }

        private static object Scalar(string sql, params object[] args)
        {
            using (NpgsqlCommand cmd = Sql.Command(Public.cn, sql, args))
            {
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Searches the whole control tree of the form, not just its top level. Returns null when
        /// no control has that name.
        /// </summary>
        private static Control Find(string name)
        {
            return frmVoucher.Controls.Find(name, true).FirstOrDefault();
        }

        public static string GetPhWhere(string where)
        {
            return where;
        }

        /// <summary>
        /// "edit": the voucher is being added or edited and the user has the add or edit right;
        /// any other right is the user's right on the program.
        /// </summary>
        public static bool CheckRights(string right)
        {
            // "edit" needs both the mode and the matching right. Adding with only the edit right
            // gives false, and viewing always gives false.
            if (right == "edit")
            {
                return (M_MODE == 'A' && Security.CheckRights("add")) || (M_MODE == 'E' && Security.CheckRights("edit"));
            }
            return Security.CheckRights(right);
        }

        /// <summary>
        /// Builds the tables and views from dsVoucher in ListTableNames order and the currency
        /// manager of the header view; the first call also makes the detail grids.
        /// </summary>
        public static void VoucherInit(bool first)
        {
            // Built only once: KeyName is "Language1" for Vietnamese and "Language2" otherwise.
            boLanguage = boLanguage ?? new Language { KeyName = "Language" + (Public.M_LAN == "V" ? 1 : 2) };
            // Tables are looked up by name, so ListTableNames[0] must name the header table.
            ListDataTables = ListTableNames.Select(n => dsVoucher.Tables[n]).ToArray();
            ListDataViews = ListDataTables.Select(t => new DataView(t)).ToArray();
            foreach (DataTable t in ListDataTables)
            {
                foreach (DataColumn c in t.Columns)
                {
                    // Gives string, primitive and decimal columns that have no default a default
                    // of "" or 0, so new rows start with those instead of DBNull.
                    // Convert.ChangeType turns the int 0 into the column's type: 0m for decimal,
                    // false for bool.
                    if (c.DefaultValue == DBNull.Value && (c.DataType == typeof(string) || c.DataType.IsPrimitive || c.DataType == typeof(decimal)))
                    {
                        c.DefaultValue = c.DataType == typeof(string) ? (object)"" : Convert.ChangeType(0, c.DataType);
                    }
                }
            }
            // Starts at 1 because index 0 is the header. Only detail tables stamp their new rows.
            for (int i = 1; i < ListDataTables.Length; i++)
            {
                ListDataTables[i].TableNewRow += Detail_TableNewRow;
            }
            ListDataTables[0].ColumnChanged += Header_ColumnChanged;
            // Unhooks the previous manager, so a later VoucherInit does not keep reacting to an
            // old manager's position changes.
            if (cmPh != null)
            {
                cmPh.PositionChanged -= cmPh_PositionChanged;
            }
            // The BindingContext gives one manager per data source, so controls bound to this same
            // view move with its position.
            cmPh = (CurrencyManager)frmVoucher.BindingContext[ListDataViews[0]];
            cmPh.PositionChanged += cmPh_PositionChanged;
            if (first)
            {
                TabControl tabs = (TabControl)Find("tabCt");
                TabPage lots = new TabPage(Text("Lô hàng|Lots")) { Name = "tabPageLo" };
                tabs.TabPages.Add(lots);
                // The page order fixes the grid indexes: 0 for the lines (grpGrid when present,
                // else tabPageCt), 1 for Cp, 2 for Ck and 3 for lots.
                Control[] pages = { Find("grpGrid") ?? Find("tabPageCt"), Find("tabPageCp"), Find("tabPageCk"), lots };
                ListGridDetails = new FAGrid[pages.Length];
                for (int i = 0; i < pages.Length; i++)
                {
                    // With this setting, Enter moves across the row rather than down.
                    ListGridDetails[i] = new FAGrid { Dock = DockStyle.Fill, Name = "grdDetail" + i, KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross };
                    pages[i].Controls.Add(ListGridDetails[i]);
                }
                txtTy_Gia = (FANumericTyGia)Find("txtTy_Gia");
                // Rate edits go through txtTy_Gia_Validated, which converts the voucher's
                // base-currency amounts.
                txtTy_Gia.Validated += txtTy_Gia_Validated;
            }
            // Sets the current voucher and the detail filters before any position event, so the
            // first header and its lines match.
            Current();
        }

        /// <summary>
        /// A new detail row belongs to the current voucher and takes the next line number.
        /// </summary>
        private static void Detail_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            DataTable t = (DataTable)sender;
            // Single quotes are doubled so a key cannot break the filter expression. For example,
            // A'B becomes 'A''B'.
            string filter = "stt_rec = '" + curVoucherID.Replace("'", "''") + "'";
            e.Row["stt_rec"] = curVoucherID;
            // The voucher's first line gets Int16.MinValue (-32768), and each later line gets
            // MAX(ln) + 8. For example, lines -32768 and -32760 give -32752 next, and a maximum of
            // 16 gives 24.
            e.Row["ln"] = t.Select(filter).Length == 0 ? Int16.MinValue : Public.Get_Int(t.Compute("MAX(ln)", filter)) + 8;
            // Only tables that have a ma_ct column get the voucher type.
            if (t.Columns.Contains("ma_ct"))
            {
                e.Row["ma_ct"] = Ma_Ct;
            }
        }

        /// <summary>
        /// Ma_Nt and Ty_Gia follow the header as it is typed; a new currency lays the form out again.
        /// </summary>
        private static void Header_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // Reacts only to the current header row, so changes to other header rows leave Ma_Nt
            // and Ty_Gia alone.
            if (drvPh == null || e.Row != drvPh.Row)
            {
                return;
            }
            string oldMa_Nt = Ma_Nt;
            Ma_Nt = Public.Get_String(drvPh["ma_nt"]);
            Ty_Gia = Public.Get_Decimal(drvPh["ty_gia"]);
            // A rate change alone only updates Ty_Gia. A new currency re-runs Refresh once the
            // menus exist, which lays the form out for that currency.
            if (Ma_Nt != oldMa_Nt && vlib != null && vlib.MenuItems != null)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Follows the current header: its key, currency and rate, and the detail views narrowed
        /// to its lines.
        /// </summary>
        private static void Current()
        {
            posPh = cmPh.Position;
            // Position is -1 when the view is empty. In that case there is no current row, and
            // everything after falls back to its empty values.
            drvPh = cmPh.Count > 0 && posPh >= 0 ? (DataRowView)cmPh.Current : null;
            curVoucherID = drvPh == null ? "" : Public.Get_String(drvPh["stt_rec"]);
            Ma_Nt = drvPh == null ? Options.Str("M_MA_NT0") : Public.Get_String(drvPh["ma_nt"]);
            Ty_Gia = drvPh == null ? 1 : Public.Get_Decimal(drvPh["ty_gia"]);
            // Each detail view then shows only this voucher's lines. With no header the key is "",
            // so only rows with an empty stt_rec match.
            for (int i = 1; i < ListDataViews.Length; i++)
            {
                ListDataViews[i].RowFilter = "stt_rec = '" + curVoucherID.Replace("'", "''") + "'";
            }
        }

        public static void cmPh_PositionChanged(object sender, EventArgs e)
        {
            Current();
            // Before frmVoucher_Init builds the menus, only the shared state above is updated. The
            // form's bindings and refresh wait.
            if (vlib == null || vlib.MenuItems == null)
            {
                return;
            }
            // The form's SetDBindings runs before Refresh, which copies the controls' values into
            // their OldValue.
            Call("SetDBindings");
            Refresh();
        }

        /// <summary>
        /// Shows the mode: the menu state, then the form's own refresh of old values and of what
        /// may be edited.
        /// </summary>
        private static void Refresh()
        {
            // The menu state is computed here. The form's vCaptionRefresh then masks it and
            // applies it to the menu and toolbar.
            vlib.curMenuItemEnableState = vlib.MenuState();
            if (txtTy_Gia != null)
            {
                // Makes the current rate the old one, so txtTy_Gia_Validated sees no change until
                // the user types a new rate.
                txtTy_Gia.OldValue = txtTy_Gia.Value;
            }
            Call("vTextRefresh");
            Call("vCaptionRefresh");
        }

        public static void SetDBindings()
        {
            Call("SetDBindings");
        }

        private static void txtTy_Gia_Validated(object sender, EventArgs e)
        {
            // Does nothing while viewing, with no header, or when the value equals OldValue. This
            // means tabbing through the box does not recompute the amounts.
            if (M_MODE == 'U' || drvPh == null || Public.Get_Decimal(txtTy_Gia.Value) == Public.Get_Decimal(txtTy_Gia.OldValue))
            {
                return;
            }
            Ty_Gia = Public.Get_Decimal(txtTy_Gia.Value);
            // vFCRate acts only while the box's Value differs from its OldValue. OldValue is
            // therefore updated after this call, not before.
            Call("vFCRate");
            txtTy_Gia.OldValue = txtTy_Gia.Value;
        }

        /// <summary>
        /// Lays a grid out by the rows of griddef for the voucher type (or, when it has none, the
        /// common ones), as FAGrid.SetGridDefine does with the common ones.
        /// </summary>
        public static void SetGridDefine(string ma_ct, string gridId, FAGrid grid)
        {
            // Among the voucher type's own rows and the common rows (ma_ct ''), max(ma_ct) picks
            // the type's code whenever it has rows, because any non-empty code sorts after ''. The
            // outer query keeps that one ma_ct, so the two sets are never mixed. A null ma_ct is
            // treated as ''.
            grid.SetGridDefine(Public.cn.Query("SELECT * FROM griddef WHERE gridid = @p0 AND ma_ct = " +
                "(SELECT max(ma_ct) FROM griddef WHERE gridid = @p0 AND ma_ct IN (@p1, '')) ORDER BY stt", gridId, ma_ct ?? ""));
        }

        /// <summary>
        /// True when the voucher has its supplier and at least one line; otherwise says what is
        /// missing and returns false.
        /// </summary>
        public static bool CheckRowColEmpty()
        {
            // With no header it returns false without a message.
            if (drvPh == null)
            {
                return false;
            }
            // Trimmed, so a supplier code of only spaces counts as missing.
            if (Public.Get_String(drvPh["ma_kh"]).Trim() == "")
            {
                Msg.Alert(Text("Chưa nhập nhà cung cấp.|The supplier is required."));
                if (frmVoucherFirstControl != null)
                {
                    frmVoucherFirstControl.Focus();
                }
                return false;
            }
            // ListDataViews[1] is already narrowed to the current voucher by Current, so this
            // counts only its lines.
            if (ListDataViews[1].Count == 0)
            {
                Msg.Alert(Text("Chứng từ chưa có dòng chi tiết.|The voucher has no lines."));
                return false;
            }
            return true;
        }

        public static void SetNotify(string text)
        {
            if (statusBar != null)
            {
                statusBar.Text = text;
                // Repaints at once, so the text shows even while the caller keeps the UI thread
                // busy.
                statusBar.Refresh();
            }
        }

        /// <summary>
        /// The list of the vouchers read; Enter or a double click goes to the chosen one.
        /// </summary>
        public static void View()
        {
            using (Form frm = new Form())
            {
                FA.Form.ListGrid grid = new FA.Form.ListGrid();
                string[] fields = { "so_ct", "ngay_ct", "ma_kh", "ten_kh", "ma_nt", "t_tt_nt", "dien_giai" };
                string[] captions = { "Số|No.", "Ngày|Date", "Mã NCC|Supplier", "Tên nhà cung cấp|Supplier name", "NT|Cur.", "Tổng tiền|Total", "Diễn giải|Description" };
                for (int i = 0; i < fields.Length; i++)
                {
                    grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = fields[i], HeaderText = Text(captions[i]) });
                }
                // Column 1 is ngay_ct and column 5 is t_tt_nt.
                grid.Columns[1].DefaultCellStyle.Format = "dd/MM/yyyy";
                grid.Columns[5].DefaultCellStyle.Format = "#,##0.##";
                // Bound to the same header view that cmPh manages, so grid row i is position i.
                // Both the Shown handler and the OK branch rely on this.
                grid.DataSource = ListDataViews[0];
                frm.Controls.Add(grid);
                frm.Text = frmVoucher == null ? "" : frmVoucher.Text;
                frm.Size = new Size(720, 420);
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.Shown += (s, e) =>
                {
                    // Selects the current voucher when the list opens.
                    if (cmPh.Position >= 0 && cmPh.Position < grid.Rows.Count)
                    {
                        grid.CurrentCell = grid.Rows[cmPh.Position].Cells[0];
                    }
                };
                // Only an OK result moves to the chosen voucher. Any other close leaves the
                // position as it was.
                if (frm.ShowDialog(frmVoucher) == DialogResult.OK && grid.CurrentRow != null)
                {
                    cmPh.Position = grid.CurrentRow.Index;
                }
            }
        }

        /// <summary>
        /// Gives the form its voucher menu and toolbar, the menu of its own commands and a status
        /// bar, then shows the current voucher.
        /// </summary>
        public void frmVoucher_Init(FAForm form)
        {
            MenuItem[] items = new MenuItem[mainTexts.Length];
            ToolBar bar = new ToolBar { Appearance = ToolBarAppearance.Flat, TextAlign = ToolBarTextAlign.Right, Wrappable = false, ButtonSize = new Size(60, 24) };
            for (int i = 0; i < mainTexts.Length; i++)
            {
                // The index is copied per iteration, so each item's lambda runs its own command
                // and not the loop's last value.
                int n = i;
                items[i] = new MenuItem(Text(mainTexts[i]), (s, e) => Run(n), mainShortcuts[i]);
                // Tag holds the same index the menu item passes, so a toolbar click and a menu
                // click reach the same Run case.
                ToolBarButton b = new ToolBarButton(Text(mainTexts[i])) { Tag = i };
                // A menu item captioned "-" shows as a separator. The matching button gets the
                // separator style and loses its text.
                if (mainTexts[i] == "-")
                {
                    b.Style = ToolBarButtonStyle.Separator;
                    b.Text = "";
                }
                bar.Buttons.Add(b);
            }
            bar.ButtonClick += (s, e) => Run((int)e.Button.Tag);
            commandItems = new MenuItem[commands.GetLength(0)];
            for (int i = 0; i < commandItems.Length; i++)
            {
                string name = commands[i, 0];
                commandItems[i] = new MenuItem(Text(commands[i, 1]), (s, e) => Command(s, name));
            }
            MenuItems = items;
            // The buttons are copied into an array in mainTexts order, so index i matches menu
            // item i in frmVoucher_Refresh_Menu.
            ToolBarButtons = bar.Buttons.Cast<ToolBarButton>().ToArray();
            form.Menu = new MainMenu(new MenuItem[]
            {
                new MenuItem(Text("Chứng từ|Voucher"), items),
                new MenuItem(Text("Chức năng|Functions"), commandItems)
            });
            statusBar = new StatusBar();
            form.Controls.Add(bar);
            form.Controls.Add(statusBar);
            // Refreshes again once the form has loaded, then marks the load as finished.
            form.Load += (s, e) =>
            {
                cmPh_PositionChanged(null, null);
                FinishedLoad = true;
            };
            cmPh_PositionChanged(null, null);
        }

        private BitArray MenuState()
        {
            // While adding or editing, only Save, Cancel and Close are on. While viewing, Find is
            // always on, but Edit, Delete, Print and List also need a current voucher, and New,
            // Edit, Delete and Print need the matching right. For example, viewing the first of
            // three vouchers (pos 0, last 2) turns off First and Previous and leaves Next and Last
            // on.
            bool view = M_MODE == 'U', has = drvPh != null;
            int pos = cmPh.Position, last = cmPh.Count - 1;
            return new BitArray(new bool[]
            {
                view && Security.CheckRights("add"), false,
                view && has && Security.CheckRights("edit"), !view, !view,
                view && has && Security.CheckRights("delete"), view,
                view && has && Security.CheckRights("print"), view && has, false,
                view && pos > 0, view && pos > 0, view && pos < last, view && pos < last, true
            });
        }

        /// <summary>
        /// Enables the voucher menu and toolbar by the state, and the form's own commands by the
        /// mode.
        /// </summary>
        public void frmVoucher_Refresh_Menu(BitArray state, object menuItems, object toolBarButtons)
        {
            MenuItem[] items = (MenuItem[])menuItems;
            ToolBarButton[] buttons = (ToolBarButton[])toolBarButtons;
            // Stops at the shorter of the state and the items. The items and the buttons are taken
            // to have the same length.
            for (int i = 0; i < state.Count && i < items.Length; i++)
            {
                items[i].Enabled = state[i];
                buttons[i].Enabled = state[i];
            }
            for (int i = 0; i < commandItems.Length; i++)
            {
                string when = commands[i, 2];
                // Every form command needs a current voucher. "*" is open in any mode and "U" only
                // while viewing. Any other value, such as "AE", needs CheckRights("edit"), meaning
                // adding or editing with the matching right.
                commandItems[i].Enabled = drvPh != null && (when == "*" || (when == "U" ? M_MODE == 'U' : CheckRights("edit")));
            }
        }

        private static void Command(object sender, string name)
        {
            try
            {
                Call(name, sender, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                // Errors are reported here and not passed on to the menu's event loop.
                Public.PrintError(ex);
            }
        }

        private void Run(int command)
        {
            // Rechecks the state computed by MenuState and masked by vCaptionRefresh.
            if (!curMenuItemEnableState[command])
            {
                return;
            }
            try
            {
                switch (command)
                {
                    case 0:
                        New();
                        break;
                    case 2:
                        // The form's Edit returns whether editing may start. Only true switches to
                        // mode 'E'.
                        if ((bool)Call("Edit"))
                        {
                            M_MODE = 'E';
                            Refresh();
                            frmVoucherFirstControl?.Focus();
                        }
                        break;
                    case 3:
                        // Leaving the control being typed in validates it and writes its value to the row.
                        frmVoucher.SelectNextControl(frmVoucher.ActiveControl, true, true, true, true);
                        // Ends pending edits on every view's manager, so rows hold what was typed
                        // in controls and grids before the form's Save reads them.
                        for (int i = 0; i < ListDataViews.Length; i++)
                        {
                            frmVoucher.BindingContext[ListDataViews[i]].EndCurrentEdit();
                        }
                        // Only a successful Save returns to viewing. A failed Save keeps the mode
                        // and the user's edits.
                        if ((bool)Call("Save"))
                        {
                            M_MODE = 'U';
                            cmPh_PositionChanged(null, null);
                        }
                        break;
                    case 4:
                        // Rolls back every table of the data set to its last accepted state,
                        // including removing a header just added by New. The refresh that follows
                        // re-reads the position.
                        M_MODE = 'U';
                        cmPh.CancelCurrentEdit();
                        dsVoucher.RejectChanges();
                        cmPh_PositionChanged(null, null);
                        break;
                    case 5:
                        Call("Delete");
                        // Refreshes after the form's Delete whatever its result, since the current
                        // row may be gone.
                        cmPh_PositionChanged(null, null);
                        break;
                    case 6:
                        Call("Search");
                        break;
                    case 7:
                        Call("Print");
                        break;
                    case 8:
                        View();
                        break;
                    case 10:
                        // Setting Position raises PositionChanged when the position changes, which
                        // runs the refresh.
                        cmPh.Position = 0;
                        break;
                    case 11:
                        cmPh.Position--;
                        break;
                    case 12:
                        cmPh.Position++;
                        break;
                    case 13:
                        cmPh.Position = cmPh.Count - 1;
                        break;
                    case 14:
                        frmVoucher.Close();
                        break;
                }
            }
            catch (Exception ex)
            {
                Public.PrintError(ex);
            }
        }

        /// <summary>
        /// Adds a header row with a new key and the next voucher number, goes to it in mode 'A'
        /// and lets the form fill its defaults.
        /// </summary>
        private static void New()
        {
            DataRow r = ListDataTables[0].NewRow();
            // The key is Ma_Ct followed by the next value of stt_rec_seq, left-padded with zeros
            // to 10 digits. For example, "AB" and 42 give "AB0000000042".
            r["stt_rec"] = Public.Get_String(Scalar("SELECT @p0 || lpad(nextval('stt_rec_seq')::text, 10, '0')", Ma_Ct));
            // The number is dmct.so_ct + 1, left-padded with spaces to the width stored for so_ct
            // in columns. For example, a width of 12 and so_ct 41 give ten spaces followed by
            // "42".
            int width = Public.Get_Int(Scalar("SELECT length FROM columns WHERE column_name = 'so_ct'"));
            r["so_ct"] = Public.Get_String(Scalar("SELECT so_ct + 1 FROM dmct WHERE ma_ct = @p0", Ma_Ct)).PadLeft(width);
            r["ma_ct"] = Ma_Ct;
            r["ma_dvcs"] = Session.DfUnit;
            r["status"] = "1";
            r["ngay_ct"] = r["ngay_lct"] = DateTime.Today;
            r["ma_nt"] = Options.Str("M_MA_NT0");
            r["ty_gia"] = 1;
            r["user_id0"] = Session.CurrUserId;
            ListDataTables[0].Rows.Add(r);
            // The mode is set before the position moves, so the refresh that the move triggers
            // shows the adding menus.
            M_MODE = 'A';
            // Finds the new row's index in the header view rather than assuming it is last.
            for (int i = 0; i < ListDataViews[0].Count; i++)
            {
                if (ListDataViews[0][i].Row == r)
                {
                    cmPh.Position = i;
                }
            }
            // Runs Current directly as well, so curVoucherID is the new key before the form's
            // AddNew fills its defaults and adds any lines.
            Current();
            Call("AddNew");
            // Refreshes again, so the controls and menus show the values AddNew set.
            cmPh_PositionChanged(null, null);
            frmVoucherFirstControl?.Focus();
        }
    }
}
