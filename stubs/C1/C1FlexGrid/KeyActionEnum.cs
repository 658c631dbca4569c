// Stands in for ComponentOne's C1FlexGrid KeyActionEnum: MoveAcross makes Enter or Tab go to the next cell
// of the row, then to the next row; any other value keeps the key's usual action.
namespace C1.Win.C1FlexGrid
{
    public enum KeyActionEnum
    {
        MoveAcross = 2,
    }
}
