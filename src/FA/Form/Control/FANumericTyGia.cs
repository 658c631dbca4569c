namespace FA.Form.Control
{
    public class FANumericTyGia : FA.Form.Control.FANumeric
    {
        public FANumericTyGia() { }
    }
}
