namespace FA.Form.Control
{
    public class FACheckBox : System.Windows.Forms.CheckBox
    {
        public FACheckBox() { }
    }
}
