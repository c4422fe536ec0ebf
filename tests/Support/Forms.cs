using System;
using System.Reflection;
using System.Windows.Forms;
using QuataFen.Objects;
using QuataFen.Professional;

namespace QuataFen.Tests.Support
{
    /// <summary>Drives a program's own Form1: shown, its handlers called as its buttons would.</summary>
    public static class Forms
    {
        /// <summary>Creates and shows the form on a UI thread, runs test on it, then closes it.</summary>
        public static T Run<T>(Func<Form> create, Func<Form, T> test)
        {
            return Ui.Run(() =>
            {
                using (Form form = create())
                {
                    form.Show();
                    Application.DoEvents();
                    T result = test(form);
                    form.Close();
                    return result;
                }
            });
        }

        /// <summary>Calls the form's event handler of that name, as its control's event would.</summary>
        public static void Click(Form form, string handler)
        {
            MethodInfo method = form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            try
            {
                method.Invoke(form, new object[] { form, EventArgs.Empty });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
            Application.DoEvents();
        }

        public static QuataFenCtrl Control(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                QuataFenCtrl found = child as QuataFenCtrl ?? Control(child);
                if (found != null)
                    return found;
            }
            return null;
        }

        public static sdDocument Document(Form form)
        {
            return Control(form).Document;
        }
    }
}
