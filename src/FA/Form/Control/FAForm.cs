using System;
using FA.Global;

namespace FA.Form.Control
{
    /// <summary>
    /// The suite's base form. When it loads, every control (tab pages too) tagged "#L=xxx#" takes its text from
    /// Message.Str("xxx"), and one tagged "#LSxxx#" from SysMessage.Str("xxx"); an empty message leaves the text
    /// the designer gave.
    /// </summary>
    public class FAForm : System.Windows.Forms.Form
    {
        protected override void OnLoad(EventArgs e)
        {
            SetCaptions(this);
            base.OnLoad(e);
        }

        private static void SetCaptions(System.Windows.Forms.Control control)
        {
            string tag = control.Tag as string, text = null;
            if (tag != null && tag.Length > 4 && tag.EndsWith("#"))
            {
                if (tag.StartsWith("#L="))
                {
                    text = Message.Str(tag.Substring(3, tag.Length - 4));
                }
                else if (tag.StartsWith("#LS"))
                {
                    text = SysMessage.Str(tag.Substring(3, tag.Length - 4));
                }
            }
            if (!string.IsNullOrEmpty(text))
            {
                control.Text = text;
            }
            foreach (System.Windows.Forms.Control child in control.Controls)
            {
                SetCaptions(child);
            }
        }
    }
}
