namespace FA.Form.Control
{
    public class FANumericTienNt : FA.Form.Control.FANumeric
    {
        public FANumericTienNt() { }
    }
}
