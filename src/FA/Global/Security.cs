using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace FA.Global
{
    public static class Security
    {
        // Whether the logged-in user holds the right ("read", "add", "edit", "delete", "print")
        // on Public.SysID; administrators hold every right.
        public static bool CheckRights(string right)
        {
            // Administrators hold every right without a row in userrights.
            if (Session.Is_Admin)
            {
                return true;
            }
            // A null SysID is sent as an empty string, so it only matches rows whose sysid is
            // empty; a SQL NULL would match no row at all.
            DataTable dt = Public.syscn.Query("SELECT * FROM userrights WHERE user_id = @p0 AND sysid = @p1",
                                              Session.CurrUserId, Public.SysID ?? "");
            // For example, "print" reads column r_print. If the right has no such column, or the
            // user has no row, the right is denied.
            string column = "r_" + right;
            // Only the first row counts when several match.
            return dt.Rows.Count > 0 && dt.Columns.Contains(column) && Public.Get_Bool(dt.Rows[0][column]);
        }

        // Shows the login dialog until the user logs in (true) or cancels (false).
        public static bool isLogin()
        {
            using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
            {
                TextBox user = new TextBox { Location = new Point(100, 12), Width = 160 };
                TextBox password = new TextBox { Location = new Point(100, 40), Width = 160, UseSystemPasswordChar = true };
                Button ok = new Button { Text = "OK", Location = new Point(100, 72) };
                Button cancel = new Button { Text = "Cancel", Location = new Point(185, 72), DialogResult = DialogResult.Cancel };
                // The OK button has no DialogResult, so a failed login keeps the dialog open. Only
                // a successful Login sets OK, which closes the modal form.
                ok.Click += delegate
                {
                    if (Login(user.Text, password.Text))
                    {
                        form.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        Msg.Alert("Wrong user name or password.");
                        password.Focus();
                    }
                };
                form.Text = "Login";
                form.ClientSize = new Size(280, 108);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.MaximizeBox = form.MinimizeBox = false;
                // Enter runs the OK handler and Esc closes the dialog with Cancel.
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                form.Controls.AddRange(new Control[] { new Label { Text = "User name", Location = new Point(12, 15), AutoSize = true }, user,
                                                       new Label { Text = "Password", Location = new Point(12, 43), AutoSize = true }, password, ok, cancel });
                return form.ShowDialog() == DialogResult.OK;
            }
        }

        // Checks the user name and password against the users table; on success fills Session.
        public static bool Login(string user, string password)
        {
            // Both values are bound as parameters, and null becomes an empty string. The password
            // is hashed with md5 in the database before the comparison.
            DataTable dt = Public.syscn.Query("SELECT user_id, ma_dvcs, is_admin FROM users WHERE user_name = @p0 AND password = md5(@p1)",
                                              user ?? "", password ?? "");
            // On failure Session keeps whatever it held before.
            if (dt.Rows.Count == 0)
            {
                return false;
            }
            // If several users match, the first row fills Session.
            Session.CurrUserId = Public.Get_Int(dt.Rows[0]["user_id"]);
            Session.DfUnit = Public.Get_String(dt.Rows[0]["ma_dvcs"]);
            Session.Is_Admin = Public.Get_Bool(dt.Rows[0]["is_admin"]);
            return true;
        }
    }
}
