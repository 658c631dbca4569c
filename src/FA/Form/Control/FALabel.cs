namespace FA.Form.Control
{
    public class FALabel : C1.Win.C1Input.C1Label
    {
        public FALabel() { }
    }
}
