namespace FA.Data
{
    public class TablePair<T1, T2>
    {
        public TablePair(T1 a, T2 b) { }
    }
}
