using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QuataFen.Objects;
using QuataFen.Professional;

namespace QuataFen.Tests.Support
{
    /// <summary>Runs form code on its own STA thread and closes the message boxes it shows.</summary>
    public static class Ui
    {
        public static T Run<T>(Func<T> action)
        {
            T result = default(T);
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                // An exception in an event handler (Load, Paint) reaches the message loop, not the caller.
                ThreadExceptionEventHandler caught = (sender, e) => { if (error == null) error = e.Exception; };
                Application.ThreadException += caught;
                try { result = action(); }
                catch (Exception e) { error = e; }
                finally { Application.ThreadException -= caught; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromMinutes(2)))
                throw new TimeoutException("UI action did not finish");
            if (error != null)
                throw new TargetInvocationException(error);
            return result;
        }

        /// <summary>
        /// Runs check, behind the licence, on a control of the given size shown on a form 100
        /// pixels larger each way.
        /// </summary>
        public static T OnControl<T>(int width, int height, Func<QuataFenCtrl, sdDocument, T> check)
        {
            using (Licence.Granted())
            {
                return Run(() =>
                {
                    using (Form form = new Form())
                    {
                        QuataFenCtrl control = new QuataFenCtrl();
                        control.ClientSize = new Size(width, height);
                        form.ClientSize = new Size(width + 100, height + 100);
                        form.Controls.Add(control);
                        form.Show();
                        Application.DoEvents();
                        T result = check(control, control.Document);
                        form.Close();
                        return result;
                    }
                });
            }
        }

        /// <summary>
        /// Runs action on the UI thread while a timer answers every message box with its default
        /// button; returns the texts of the boxes in the order they were shown.
        /// </summary>
        public static List<string> AnsweringMessageBoxes(Action action)
        {
            List<string> shown = new List<string>();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    foreach (Form form in new List<Form>(EnumerateForms()))
                    {
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        if (text == null || !form.Visible)
                            continue;
                        shown.Add((string)text.GetValue(form));
                        form.DialogResult = DialogResult.OK;
                        form.Close();
                    }
                };
                timer.Start();
                action();
            }
            return shown;
        }

        private static IEnumerable<Form> EnumerateForms()
        {
            foreach (Form form in Application.OpenForms)
                yield return form;
        }

        public static Form WaitForForm(string typeName)
        {
            DateTime until = DateTime.Now.AddMinutes(1);
            while (DateTime.Now < until)
            {
                foreach (Form form in EnumerateForms())
                {
                    if (form.GetType().Name == typeName && form.Visible)
                        return form;
                }
                Thread.Sleep(50);
            }
            throw new TimeoutException(typeName + " did not open");
        }

        public static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true)[0];
        }
    }
}
