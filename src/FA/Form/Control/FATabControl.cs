namespace FA.Form.Control
{
    public class FATabControl : System.Windows.Forms.TabControl
    {
        public FATabControl() { }
    }
}
