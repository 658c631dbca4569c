namespace FA.Business
{
    // Base of the business objects: the filters of the read and the outcome of the last read or save.
    public class BusinessTier
    {
        public BusinessTier()
        {
        }

        public virtual System.Data.DataSet ReadData()
        {
            return new System.Data.DataSet();
        }

        public virtual void SaveData(System.Data.DataSet ds)
        {
        }

        public long AffectedRecords { get; set; }
        public string CtGroup { get; set; }
        public string CtOrder { get; set; }
        public string CtWhere { get; set; }
        public System.Exception Exception { get; set; }
        public int First { get; set; }
        public string PhGroup { get; set; }
        public string PhOrder { get; set; }
        public string PhWhere { get; set; }
        public string Where { get; set; }
    }
}
