// Stands in for ComponentOne's C1FlexGrid CellStyleCollection: the grid's styles by name, made on first use.
using System;
using System.Collections.Generic;

namespace C1.Win.C1FlexGrid
{
    public class CellStyleCollection
    {
        private readonly Dictionary<string, CellStyle> styles = new Dictionary<string, CellStyle>(StringComparer.OrdinalIgnoreCase);

        public CellStyle this[string name]
        {
            get
            {
                CellStyle s;
                if (!styles.TryGetValue(name, out s))
                {
                    styles[name] = s = new CellStyle();
                }
                return s;
            }
        }
    }
}
