using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using QuataFen.Tests.Support;
using Xunit;

namespace QuataFen.Tests
{
    /// <summary>
    /// Drives 001 after its own Main has started it in an application domain, so that it reads
    /// its own app.config.
    /// </summary>
    public class ActivatorDriver : MarshalByRefObject
    {
        public string[] Press(string button, string order, string email)
        {
            Form form = Ui.WaitForForm("Form1");
            return (string[])form.Invoke(new Func<string[]>(() =>
            {
                Ui.Find(form, "txtOrder").Text = order;
                Ui.Find(form, "txtEmail").Text = email;
                List<string> seen = Ui.AnsweringMessageBoxes(() => ((Button)Ui.Find(form, button)).PerformClick());
                seen.Insert(0, Ui.Find(form, "richTextBox1").Text);
                return seen.ToArray();
            }));
        }

        public void Close()
        {
            Form form = Ui.WaitForForm("Form1");
            form.Invoke(new Action(form.Close));
        }
    }

    public class ActivatorTests : IDisposable
    {
        private readonly Licence folder = Licence.Folder(null, false);
        private readonly LicenseServer.LicenseServer server = new LicenseServer.LicenseServer(LicenseServer.LicenseServer.DefaultPrefix);
        private readonly AppDomain domain;
        private readonly ActivatorDriver driver;
        private readonly Thread program;

        public ActivatorTests()
        {
            server.Start();
            string bin = Path.GetDirectoryName(new Uri(typeof(ActivatorDriver).Assembly.CodeBase).LocalPath);
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = bin;
            setup.ConfigurationFile = Path.Combine(bin, "Activator.exe.config");
            domain = AppDomain.CreateDomain("Activator", null, setup);
            program = new Thread(() => domain.ExecuteAssembly(Path.Combine(bin, "Activator.exe")));
            program.Start();
            driver = (ActivatorDriver)domain.CreateInstanceAndUnwrap(typeof(ActivatorDriver).Assembly.FullName, typeof(ActivatorDriver).FullName);
        }

        public void Dispose()
        {
            driver.Close();
            program.Join();
            AppDomain.Unload(domain);
            server.Stop();
            folder.Dispose();
        }

        [Theory]
        [InlineData("A-100", "a@b.c")]
        [InlineData("", "a@b.c")]
        public void ActivationWithAnUnknownOrderIsRefusedAndSavesNothing(string order, string email)
        {
            string[] seen = driver.Press("buActiva", order, email);

            Assert.Equal("Invalid Order No", seen[0]);
            Assert.Contains("Invalid Order No", seen);
            Assert.False(File.Exists(Path.Combine(folder.AppData, "quataFen", "quataFen.txt")));
            Assert.False(File.Exists(Path.Combine(folder.AppData, "quataFen", "Confirmation_Code.txt")));
        }

        [Fact]
        public void DeactivationOfAnUnknownOrderIsRefused()
        {
            string[] seen = driver.Press("butDeactive", "A-100", "a@b.c");

            Assert.Equal("This is not a valid order no and email address.", seen[0]);
            Assert.Equal(new[] { seen[0], seen[0] }, seen);
        }
    }
}
