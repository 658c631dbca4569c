using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using FA.Business;
using FA.Global;
using Xunit;
using Message = FA.Global.Message;
using V = voucherlib.voucherlib;

namespace tests
{
    // The receipt form of PR1 opened as MainApp opens it, its menu commands, and the answers to the
    // dialogs it shows: each modal dialog gets the next answer given; one not looked for is closed
    // and fails the test.
    public abstract class VoucherForm : IDisposable
    {
        readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
        readonly List<string> unasked = new List<string>();
        readonly HashSet<Form> shown = new HashSet<Form>();
        readonly Timer timer = new Timer { Interval = 100 };

        // The caption of the last dialog closed by Answer.
        protected string dialog;

        protected VoucherForm()
        {
            timer.Tick += (s, e) =>
            {
                if (Application.OpenForms.Count == 0)
                {
                    return;
                }
                Form f = Application.OpenForms[Application.OpenForms.Count - 1];
                if (!f.Modal || !shown.Add(f))
                {
                    return;
                }
                f.VisibleChanged += (s2, e2) => shown.Remove(f);
                Action<Form> answer = answers.Count > 0 ? answers.Dequeue() : null;
                f.BeginInvoke((Action)(() =>
                {
                    try
                    {
                        answer(f);
                    }
                    catch (Exception)
                    {
                        unasked.Add(f.Text + ": " + f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f));
                        f.Close();
                    }
                }));
            };
            timer.Start();
        }

        public virtual void Dispose()
        {
            timer.Dispose();
            Assert.Empty(unasked);
            Assert.Empty(answers);
        }

        // The voucher form of PR1 as MainApp.Main builds it after the login, shown.
        protected static voucher.voucher Open()
        {
            Public.SysID = "PRTran";
            Message.InitMessage(Public.SysID);
            BusinessTier bo = new Poctpr1 { PhOrder = V.PhOrderDefault, CtOrder = V.CtOrderDefault };
            voucher.voucher frm = new voucher.voucher();
            DmCt dmct = new DmCt("PR1");
            V.Ma_Ct = "PR1";
            V.boDmct = dmct;
            V.boVoucher = bo;
            V.M_MODE = 'U';
            V.frmSearch = null;
            bo.PhWhere = V.GetPhWhere("status <> '*'  AND ma_ct = 'PR1' AND ma_dvcs = '" + Session.DfUnit + "'");
            bo.First = dmct.M_Sl_Ct0;
            V.dsVoucher = bo.ReadData();
            V.ListTableNames = new string[] { "ph77", "ct77", "ctcp30", "ctck30", "ctlo" };
            V.frmVoucher = frm;
            V.frmVoucherFirstControl = frm.txtMa_Kh;
            V.vlib = new V();
            V.VoucherInit(true);
            V.vlib.frmVoucher_Init(frm);
            frm.Text = Message.Str("000");
            V.ListDataViews[0].RowFilter = "status <> '*'";
            V.ListDataViews[1].Sort = "stt_rec, ln";
            V.ListDataViews[2].Sort = "stt_rec, ln";
            frm.Show();
            return frm;
        }

        // A command of the voucher menu: 0 New, 2 Edit, 3 Save, 4 Cancel, 5 Delete, 6 Search, 11 Previous, 12 Next.
        protected static void Run(int command)
        {
            ((MenuItem[])V.vlib.MenuItems)[command].PerformClick();
        }

        // Runs answer on the next modal dialog.
        protected void When(Action<Form> answer)
        {
            answers.Enqueue(answer);
        }

        // Closes the next modal dialog with the result, keeping its caption.
        protected void Answer(DialogResult result)
        {
            dialog = null;
            When(f =>
            {
                dialog = f.Text;
                f.DialogResult = result;
            });
        }
    }
}
