// Stands in for ComponentOne's C1NumericEdit: the Value is a decimal (0 for empty text, DBNull when
// EmptyAsNull), shown through CustomFormat (e.g. "#,##0.00") when one is set.
using System;
using System.Globalization;

namespace C1.Win.C1Input
{
    public class C1NumericEdit : C1.Win.C1Input.C1DropDownControl
    {
        private string customFormat;

        public C1NumericEdit()
        {
            Value = 0m;
        }

        public string CustomFormat
        {
            get { return customFormat; }
            set
            {
                customFormat = value;
                ShowValue();
            }
        }

        internal override string Format
        {
            get { return string.IsNullOrEmpty(customFormat) ? base.Format : customFormat; }
        }

        internal override object Parse(string text)
        {
            decimal d;
            if (text.Trim() == "")
            {
                return EmptyAsNull ? (object)DBNull.Value : 0m;
            }
            return decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out d) ? (object)d : null;
        }
    }
}
