namespace FA.Form.Control
{
    public class FAForm : System.Windows.Forms.Form
    {
        public static decimal Get_Decimal(object value) { throw new System.NotImplementedException("FAForm.Get_Decimal"); }
        public static int Get_Int(object value) { throw new System.NotImplementedException("FAForm.Get_Int"); }
    }
}
