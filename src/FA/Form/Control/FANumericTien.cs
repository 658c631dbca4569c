namespace FA.Form.Control
{
    public class FANumericTien : FA.Form.Control.FANumeric
    {
        public FANumericTien() { }
    }
}
