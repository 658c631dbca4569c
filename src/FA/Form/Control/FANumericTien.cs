namespace FA.Form.Control
{
    /// <summary>
    /// The suite's number box for an amount in the local currency.
    /// </summary>
    public class FANumericTien : FA.Form.Control.FANumeric
    {
    }
}
