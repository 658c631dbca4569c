namespace FA.Form.Control
{
    /// <summary>
    /// The suite's button; a "#L=xxx#" tag gives it its caption (see FAForm).
    /// </summary>
    public class FAButton : System.Windows.Forms.Button
    {
    }
}
