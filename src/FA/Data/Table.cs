namespace FA.Data
{
    public class Table
    {
        public Table(string tableName) { }
        public System.Data.DataTable ReadData() { throw new System.NotImplementedException("Table.ReadData"); }
        public void SaveData(System.Data.DataTable table) { throw new System.NotImplementedException("Table.SaveData"); }
        public void SetDataRelation(string fields, string aliases, string table, string keys, string alias, string foreignKeys, string parentTable, string where, string order, bool distinct) { throw new System.NotImplementedException("Table.SetDataRelation"); }
        public long AffectedRecords { get; set; }
        public System.Exception Exception { get; set; }
        public int First { get; set; }
        public string Group { get; set; }
        public string Order { get; set; }
        public string Where { get; set; }
    }
}
