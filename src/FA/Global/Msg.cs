using System.Windows.Forms;

namespace FA.Global
{
    public static class Msg
    {
        public static void Alert(string text)
        {
            Alert(text, Application.ProductName);
        }

        public static void Alert(string text, string caption)
        {
            MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        // 1 for Yes, 0 for No; defaultButton 2 makes No the default.
        public static int Question(string text, int defaultButton)
        {
            DialogResult result = MessageBox.Show(text, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                                  defaultButton == 2 ? MessageBoxDefaultButton.Button2 : MessageBoxDefaultButton.Button1);
            return result == DialogResult.Yes ? 1 : 0;
        }
    }
}
