namespace FA.Data
{
    // Two tables written together, serialised as {"First": ..., "Second": ...}.
    public class TablePair<T1, T2>
    {
        public TablePair(T1 a, T2 b)
        {
            First = a;
            Second = b;
        }

        public T1 First;
        public T2 Second;
    }
}
