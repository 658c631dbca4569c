namespace FA.Form.Control
{
    /// <summary>
    /// The suite's number box for an exchange rate.
    /// </summary>
    public class FANumericTyGia : FA.Form.Control.FANumeric
    {
    }
}
