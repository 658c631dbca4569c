namespace FA.Data
{
    public class DataTier
    {
        public DataTier(string tablename) { }
        protected virtual void ConstructDataAdapter() { throw new System.NotImplementedException("DataTier.ConstructDataAdapter"); }
    }
}
