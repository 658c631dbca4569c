namespace FA.Form.Control
{
    /// <summary>
    /// The suite's group box; a "#L=xxx#" tag gives it its caption (see FAForm).
    /// </summary>
    public class FAGroupBox : System.Windows.Forms.GroupBox
    {
    }
}
