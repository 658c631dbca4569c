namespace FA.Form.Control
{
    public class FATextBoxPadL : FA.Form.Control.FATextBox
    {
        public FATextBoxPadL() { }
        public bool TrimStart { get; set; }
    }
}
