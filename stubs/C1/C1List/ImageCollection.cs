namespace C1.Win.C1List
{
    public class ImageCollection
    {
        public int Add(System.Drawing.Image image) { throw new System.NotImplementedException("ImageCollection.Add"); }
    }
}
