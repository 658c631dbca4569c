namespace FA.Form.Control
{
    public class FACombo : C1.Win.C1List.C1Combo
    {
        public FACombo() { }
        public FA.Form.Control.FAList[] List { get; set; }
        public object OldValue { get; set; }
        public FA.Form.Control.FAList select { get; set; }
    }
}
