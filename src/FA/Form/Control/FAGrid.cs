namespace FA.Form.Control
{
    public class FAGrid : C1.Win.C1FlexGrid.C1FlexGrid
    {
        public FAGrid() { }
        public void SetDataBinding(object dataSource, string dataMember) { throw new System.NotImplementedException("FAGrid.SetDataBinding"); }
        public void SetDataBinding(object dataSource, string dataMember, bool b) { throw new System.NotImplementedException("FAGrid.SetDataBinding"); }
        public void SetGridDefine(string gridId) { throw new System.NotImplementedException("FAGrid.SetGridDefine"); }
    }
}
