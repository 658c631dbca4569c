namespace C1.Win.C1List
{
    public class Style
    {
        public Style() { }
    }
}
