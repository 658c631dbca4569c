namespace FA.Form.Control
{
    /// <summary>
    /// The suite's number box for a conversion factor.
    /// </summary>
    public class FANumericHeSo : FA.Form.Control.FANumeric
    {
    }
}
