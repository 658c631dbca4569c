namespace FA.Form.Control
{
    /// <summary>
    /// The suite's tab control; a "#L=xxx#" tag gives it its caption (see FAForm).
    /// </summary>
    public class FATabControl : System.Windows.Forms.TabControl
    {
    }
}
