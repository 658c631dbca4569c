namespace FA.Data
{
    public class DataTier
    {
        // The table's name as PostgreSQL folds it (lower case).
        protected readonly string TableName;

        public DataTier(string tablename)
        {
            TableName = tablename.ToLowerInvariant();
            ConstructDataAdapter();
        }

        protected virtual void ConstructDataAdapter()
        {
        }
    }
}
