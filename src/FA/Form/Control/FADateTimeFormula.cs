namespace FA.Form.Control
{
    /// <summary>
    /// The suite's date box of the header's formula dates (a FADateTime).
    /// </summary>
    public class FADateTimeFormula : FA.Form.Control.FADateTime
    {
    }
}
