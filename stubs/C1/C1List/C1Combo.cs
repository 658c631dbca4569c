// Stands in for ComponentOne's C1Combo: a ComboBox listing the items of DataSource, each shown by its
// DisplayMember and valued by its ValueMember; SelectedValue, SelectedIndex and Text follow the choice
// (SelectedValueChanged tells data bindings). The designer's look settings are kept, not applied.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1List
{
    public class C1Combo : Control, ISupportInitialize
    {
        private readonly ComboBox box = new ComboBox();
        private IList dataSource;
        private string displayMember = "";
        private string valueMember = "";

        public C1Combo()
        {
            box.Dock = DockStyle.Fill;
            box.SelectedIndexChanged += (s, e) => OnSelectedValueChanged();
            Controls.Add(box);
            RowDivider = new GridLines();
            Images = new ImageCollection();
        }

        public char AddItemSeparator { get; set; }
        public string Caption { get; set; }
        public int CaptionHeight { get; set; }
        public Style CaptionStyle { get; set; }
        public CharacterCasing CharacterCasing { get; set; }
        public int ColumnCaptionHeight { get; set; }
        public int ColumnFooterHeight { get; set; }
        public int ContentHeight { get; set; }
        public Color DeadAreaBackColor { get; set; }
        public Color EditorBackColor { get; set; }
        public Font EditorFont { get; set; }
        public Color EditorForeColor { get; set; }
        public int EditorHeight { get; set; }
        public Style EvenRowStyle { get; set; }
        public Style FooterStyle { get; set; }
        public Style HeadingStyle { get; set; }
        public Style HighLightRowStyle { get; set; }
        public ImageCollection Images { get; private set; }
        public int ItemHeight { get; set; }
        public string ItemsString { get; set; }
        public long MatchEntryTimeout { get; set; }
        public short MaxDropDownItems { get; set; }
        public int MaxLength { get; set; }
        public Cursor MouseCursor { get; set; }
        public Style OddRowStyle { get; set; }
        public string PropBag { get; set; }
        public GridLines RowDivider { get; private set; }
        public Color RowSubDividerColor { get; set; }
        public Style SelectedStyle { get; set; }
        public Style Style { get; set; }

        public event EventHandler SelectedValueChanged;

        public ComboStyleEnum ComboStyle
        {
            get { return box.DropDownStyle == ComboBoxStyle.DropDownList ? ComboStyleEnum.DropdownList : 0; }
            set { box.DropDownStyle = value == ComboStyleEnum.DropdownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        public IList DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                Fill();
            }
        }

        public string DisplayMember
        {
            get { return displayMember; }
            set
            {
                displayMember = value;
                Fill();
            }
        }

        public string ValueMember
        {
            get { return valueMember; }
            set
            {
                valueMember = value;
                Fill();
            }
        }

        public int SelectedIndex
        {
            get { return box.SelectedIndex; }
            set { box.SelectedIndex = value; }
        }

        // Setting a value selects the first item of that value (compared as text); an unknown value leaves the choice.
        public object SelectedValue
        {
            get { return box.SelectedIndex < 0 ? null : ((Item)box.SelectedItem).Value; }
            set
            {
                for (int i = 0; i < box.Items.Count; i++)
                {
                    if (Convert.ToString(((Item)box.Items[i]).Value) == Convert.ToString(value))
                    {
                        box.SelectedIndex = i;
                        return;
                    }
                }
            }
        }

        // Setting a text selects the item showing it; other text leaves the choice.
        public override string Text
        {
            get { return box.Text; }
            set
            {
                int i = box.FindStringExact(value);
                if (i >= 0)
                {
                    box.SelectedIndex = i;
                }
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        private void OnSelectedValueChanged()
        {
            if (SelectedValueChanged != null)
            {
                SelectedValueChanged(this, EventArgs.Empty);
            }
        }

        private void Fill()
        {
            box.Items.Clear();
            if (dataSource == null)
            {
                return;
            }
            foreach (object o in dataSource)
            {
                box.Items.Add(new Item(Member(o, displayMember), Member(o, valueMember)));
            }
        }

        private static object Member(object o, string name)
        {
            PropertyDescriptor pd = name == "" ? null : TypeDescriptor.GetProperties(o).Find(name, true);
            return pd == null ? o : pd.GetValue(o);
        }

        private class Item
        {
            public Item(object text, object value)
            {
                Text = Convert.ToString(text);
                Value = value;
            }

            public string Text { get; private set; }
            public object Value { get; private set; }

            public override string ToString()
            {
                return Text;
            }
        }
    }
}
