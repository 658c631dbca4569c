using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FA.Form.Control;
using FA.Global;

namespace FA.Form
{
    // List form: a grid over the "phxx" table that boObject.ReadData() returns, with a menu and a
    // toolbar built from MenuItemsTexts/ShortCuts/Pics (one entry each, "-" a separator). Menu
    // items and toolbar buttons carry their position as Index and ImageIndex; their clicks go to
    // menuEventHandler and toolbarButtonClickEventHandler. The grid layout is the griddef of
    // Public.SysID at the time the form loads.
    public class frmList : System.Windows.Forms.Form
    {
        public static frmList FormList;
        public static FA.Business.BusinessTier boObject;
        public static DataRowView drv;
        public static DataSet ds;
        public static DataView dv;
        public static EventHandler menuEventHandler;
        public static ToolBarButtonClickEventHandler toolbarButtonClickEventHandler;

        public string MenuItemsTexts { get; set; }
        public string MenuItemsShortCuts { get; set; }
        public string MenuItemsPics { get; set; }
        // Kept for the callers; both pass false and no rights are checked here.
        public bool SetSecurity { get; set; }
        public CurrencyManager cm { get; private set; }
        public FAGrid grdLookUp { get; private set; }

        private ToolBar tbFile = new ToolBar();
        private string gridId;

        public frmList()
        {
            grdLookUp = new FAGrid();
            grdLookUp.Dock = DockStyle.Fill;
            tbFile.Appearance = ToolBarAppearance.Flat;
            tbFile.TextAlign = ToolBarTextAlign.Right;
            tbFile.ButtonClick += delegate (object s, ToolBarButtonClickEventArgs e) { Commit(); if (toolbarButtonClickEventHandler != null) toolbarButtonClickEventHandler(s, e); };
            Controls.Add(grdLookUp);
            Controls.Add(tbFile);
            StartPosition = FormStartPosition.CenterScreen;
        }

        protected override void OnLoad(EventArgs e)
        {
            string[] texts = (MenuItemsTexts ?? "").Split(',');
            string[] keys = (MenuItemsShortCuts ?? "").Split(',');
            string[] pics = (MenuItemsPics ?? "").Split(',');
            MenuItem top = new MenuItem(Public.M_LAN == "V" ? "&Chức năng" : "&Functions");
            tbFile.ImageList = new ImageList();
            for (int i = 0; i < texts.Length; i++)
            {
                MenuItem item = new MenuItem(texts[i], delegate (object s, EventArgs a) { Commit(); if (menuEventHandler != null) menuEventHandler(s, a); });
                int key;
                if (i < keys.Length && int.TryParse(keys[i], out key) && key != 0)
                {
                    item.Shortcut = (Shortcut)key;
                }
                top.MenuItems.Add(item);
                string pic = i < pics.Length ? Path.Combine(Public.AppPath ?? "", pics[i].Trim()) : "";
                tbFile.ImageList.Images.Add(File.Exists(pic) ? Image.FromFile(pic) : new Bitmap(16, 16));
                ToolBarButton btn = new ToolBarButton(texts[i] == "-" ? "" : texts[i].Replace("&", ""));
                btn.ImageIndex = i;
                btn.Style = texts[i] == "-" ? ToolBarButtonStyle.Separator : ToolBarButtonStyle.PushButton;
                tbFile.Buttons.Add(btn);
            }
            Menu = new MainMenu(new MenuItem[] { top });
            gridId = Public.SysID;
            Refresh();
            base.OnLoad(e);
        }

        // Rows still in edit in the grids (a tag just typed) are committed before a command runs.
        private static void Commit()
        {
            foreach (DataTable t in ds.Tables)
            {
                foreach (DataRow r in t.Rows)
                {
                    r.EndEdit();
                }
            }
        }

        // Reads boObject again into ds/dv and binds the grid of the open list to it.
        public static new void Refresh()
        {
            ds = boObject.ReadData();
            dv = new DataView(ds.Tables["phxx"]);
            FormList.grdLookUp.SetDataBinding(dv, null);
            FormList.grdLookUp.SetGridDefine(FormList.gridId);
            CurrencyManager cm = FormList.cm = (CurrencyManager)FormList.BindingContext[dv];
            EventHandler moved = delegate { drv = cm.Position < 0 ? null : (DataRowView)cm.Current; };
            cm.PositionChanged += moved;
            moved(cm, EventArgs.Empty);
        }
    }
}
