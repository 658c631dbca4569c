namespace FA.Form.Control
{
    public class FADateTimeFormula : FA.Form.Control.FADateTime
    {
        public FADateTimeFormula() { }
    }
}
