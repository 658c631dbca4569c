namespace FA.Form.Control
{
    public class FAList
    {
        public FAList() { }
        public string Display { get; set; }
        public string Value { get; set; }
    }
}
