namespace FA.Form.Control
{
    /// <summary>
    /// One item of a FACombo: the text shown and the value chosen.
    /// </summary>
    public class FAList
    {
        public string Display { get; set; }
        public string Value { get; set; }
    }
}
