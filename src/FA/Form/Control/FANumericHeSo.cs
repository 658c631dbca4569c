namespace FA.Form.Control
{
    public class FANumericHeSo : FA.Form.Control.FANumeric
    {
        public FANumericHeSo() { }
    }
}
