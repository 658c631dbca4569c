// Stands in for ComponentOne's C1List Style: a look setting of the designer, kept, not applied.
namespace C1.Win.C1List
{
    public class Style
    {
        public Style() { }
    }
}
