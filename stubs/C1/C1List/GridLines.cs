// Stands in for ComponentOne's C1List GridLines: the designer's row divider setting, kept, not applied.
namespace C1.Win.C1List
{
    public class GridLines
    {
        public System.Drawing.Color Color { get; set; }
        public C1.Win.C1List.LineStyleEnum Style { get; set; }
    }
}
