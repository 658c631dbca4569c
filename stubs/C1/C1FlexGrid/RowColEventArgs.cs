namespace C1.Win.C1FlexGrid
{
    public class RowColEventArgs : System.EventArgs
    {
        public bool Cancel { get; set; }
        public int Col { get; set; }
        public int Row { get; set; }
    }
}
