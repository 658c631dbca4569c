namespace FA.Form.Control
{
    /// <summary>
    /// The suite's number box for an amount in the voucher's currency.
    /// </summary>
    public class FANumericTienNt : FA.Form.Control.FANumeric
    {
    }
}
