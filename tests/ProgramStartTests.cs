using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using QuataFen.Professional;
using QuataFen.Tests.Support;
using Xunit;

namespace QuataFen.Tests
{
    public class ProgramStartTests
    {
        private static string Bin
        {
            get { return Path.GetDirectoryName(new Uri(typeof(ProgramStartTests).Assembly.CodeBase).LocalPath); }
        }

        [Theory]
        [InlineData("Samples.exe")]
        [InlineData("Selection.exe")]
        [InlineData("Solid.exe")]
        [InlineData("Transformation.exe")]
        public void WithoutALicenceTheProgramStopsWithTheLicenceException(string program)
        {
            using (Licence folder = Licence.Folder(null, false))
            {
                ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, program) + "\"");
                start.UseShellExecute = false;
                start.RedirectStandardError = true;
                start.RedirectStandardOutput = true;
                start.EnvironmentVariables["XDG_CONFIG_HOME"] = folder.AppData;
                using (Process process = Process.Start(start))
                {
                    process.StandardOutput.ReadToEndAsync();
                    string errors = process.StandardError.ReadToEnd();
                    Assert.True(process.WaitForExit(60000));
                    Assert.NotEqual(0, process.ExitCode);
                    Assert.Contains("System.ComponentModel.LicenseException", errors);
                    Assert.Contains("QuataFen.Objects.sdDocument..ctor", errors);
                }
            }
        }

        [Theory]
        [InlineData(typeof(Samples.Form1), true)]
        [InlineData(typeof(Selection.Form1), false)]
        [InlineData(typeof(Solid.Form1), true)]
        [InlineData(typeof(Transformation.Form1), false)]
        public void BehindTheLicenceEachFormHoldsANewEmptyDocument(Type formType, bool show)
        {
            using (Licence.Granted())
            {
                int entities = Ui.Run(() =>
                {
                    using (Form form = (Form)System.Activator.CreateInstance(formType))
                    {
                        QuataFenCtrl control = Forms.Control(form);
                        if (show)
                        {
                            form.Show();
                            Application.DoEvents();
                        }
                        int count = control.Document.Entities.Count;
                        form.Close();
                        return count;
                    }
                });
                Assert.Equal(0, entities);
            }
        }
    }
}
