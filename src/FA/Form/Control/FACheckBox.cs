namespace FA.Form.Control
{
    /// <summary>
    /// The suite's check box; a "#L=xxx#" tag gives it its caption (see FAForm).
    /// </summary>
    public class FACheckBox : System.Windows.Forms.CheckBox
    {
    }
}
