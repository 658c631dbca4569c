namespace FA.Form.Control
{
    public class FANumericSoLuong : FA.Form.Control.FANumeric
    {
        public FANumericSoLuong() { }
    }
}
