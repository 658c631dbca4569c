namespace FA.Form.Control
{
    /// <summary>
    /// The suite's combo: List gives its items (Display shown, Value chosen), select is the chosen item (set: the
    /// item of the same Value), SelectedValue its Value.
    /// </summary>
    public class FACombo : C1.Win.C1List.C1Combo
    {
        private FAList[] list;

        public object OldValue { get; set; }

        public FAList[] List
        {
            get { return list; }
            set
            {
                list = value;
                DisplayMember = "Display";
                ValueMember = "Value";
                DataSource = value;
            }
        }

        public FAList select
        {
            get { return SelectedIndex < 0 ? null : list[SelectedIndex]; }
            set { SelectedValue = value == null ? null : value.Value; }
        }
    }
}
