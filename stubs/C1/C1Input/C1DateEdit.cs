// Stands in for ComponentOne's C1DateEdit: the Value is a DateTime (DBNull for empty text), shown as a short
// date.
using System;
using System.Globalization;

namespace C1.Win.C1Input
{
    public class C1DateEdit : C1.Win.C1Input.C1DropDownControl
    {
        public C1DateEdit()
        {
            Value = DBNull.Value;
        }

        internal override string Format
        {
            get { return "d"; }
        }

        internal override object Parse(string text)
        {
            DateTime d;
            if (text.Trim() == "")
            {
                return DBNull.Value;
            }
            return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out d) ? (object)d : null;
        }
    }
}
