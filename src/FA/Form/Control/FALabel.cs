namespace FA.Form.Control
{
    /// <summary>
    /// The suite's label: shows its Value; a "#L=xxx#" tag gives it its caption (see FAForm).
    /// </summary>
    public class FALabel : C1.Win.C1Input.C1Label
    {
    }
}
