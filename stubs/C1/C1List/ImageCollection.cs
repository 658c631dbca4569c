// Stands in for ComponentOne's C1List ImageCollection: the images the designer adds, kept, not shown.
using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.C1List
{
    public class ImageCollection
    {
        private readonly List<Image> images = new List<Image>();

        public int Add(Image image)
        {
            images.Add(image);
            return images.Count - 1;
        }
    }
}
