namespace FA.Form.Control
{
    public class FAGroupBox : System.Windows.Forms.GroupBox
    {
        public FAGroupBox() { }
    }
}
