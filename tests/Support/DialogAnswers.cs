using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace QuataFen.Tests.Support
{
    /// <summary>Answers the dialogs that code on the UI thread opens, as a user would.</summary>
    public static class DialogAnswers
    {
        /// <summary>
        /// Runs action on the UI thread while a timer offers each newly shown form to answer once;
        /// answer returns false for the forms it leaves alone.
        /// </summary>
        public static void Answering(Func<Form, bool> answer, Action action)
        {
            HashSet<Form> seen = new HashSet<Form>();
            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    foreach (Form form in new List<Form>(OpenForms()))
                    {
                        if (!form.Visible || seen.Contains(form))
                            continue;
                        seen.Add(form);
                        if (!answer(form))
                            seen.Remove(form);
                    }
                };
                timer.Start();
                action();
            }
        }

        /// <summary>Chooses a file in an open file dialog's form and opens it.</summary>
        public static void ChooseFile(Form dialogForm, string path)
        {
            object dialog = Field(dialogForm, "owner");
            ((Control)Field(dialog, "fileNameComboBox")).Text = path;
            MethodInfo open = typeof(FileDialog).GetMethod("OnClickOpenSaveButton", BindingFlags.Instance | BindingFlags.NonPublic);
            open.Invoke(dialog, new object[] { dialog, EventArgs.Empty });
        }

        public static bool IsFileDialog(Form form)
        {
            return form.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm";
        }

        public static object Field(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (field != null)
                    return field.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public static void SetText(Form form, string field, string text)
        {
            ((Control)Field(form, field)).Text = text;
        }

        public static void Press(Form form, string button)
        {
            ((Button)Field(form, button)).PerformClick();
        }

        private static IEnumerable<Form> OpenForms()
        {
            foreach (Form form in Application.OpenForms)
                yield return form;
        }
    }
}
