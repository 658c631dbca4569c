namespace FA.Form.Control
{
    public class FAButton : System.Windows.Forms.Button
    {
        public FAButton() { }
    }
}
