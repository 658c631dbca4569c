namespace FA.Form.Control
{
    /// <summary>
    /// The suite's number box for a quantity.
    /// </summary>
    public class FANumericSoLuong : FA.Form.Control.FANumeric
    {
    }
}
