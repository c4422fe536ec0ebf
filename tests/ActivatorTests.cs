using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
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
        /// <summary>
        /// Runs entirely on the form's own thread through Invoke. Element 0 of the result is the
        /// rich text box text after the click; the rest is whatever Ui.AnsweringMessageBoxes
        /// collected while the click ran.
        /// </summary>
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
            // Close has to run on the form's thread; once the form is gone, the program thread can
            // return, which Dispose waits for with Join.
            form.Invoke(new Action(form.Close));
        }
    }

    public class ActivatorTests : IDisposable
    {
        /// <summary>
        /// The tests read folder.AppData to check which licence files were written.
        /// </summary>
        private readonly Licence folder = Licence.Folder(null, false);
        private readonly Process server;
        private readonly AppDomain domain;
        private readonly ActivatorDriver driver;
        private readonly Thread program;

        public ActivatorTests()
        {
            string bin = Path.GetDirectoryName(new Uri(typeof(ActivatorDriver).Assembly.CodeBase).LocalPath);
            // The licence server stand-in started as the README's line does, from a script in the background.
            ProcessStartInfo start = new ProcessStartInfo("bash", "-c 'mono \"$0\" > /dev/null & echo $!' \"" + Path.Combine(bin, "LicenseServer.exe") + "\"");
            // Redirecting output needs UseShellExecute off. The script prints the background job's
            // process id with echo $!, and ReadToEnd waits until the script exits; that id is what
            // server.Kill later ends.
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process script = Process.Start(start))
                server = Process.GetProcessById(int.Parse(script.StandardOutput.ReadToEnd().Trim()));
            // Run before the Activator starts, so that its first request finds the server
            // listening.
            WaitForServer();
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = bin;
            // Without this, the new domain would read the test host's configuration instead of
            // Activator.exe.config.
            setup.ConfigurationFile = Path.Combine(bin, "Activator.exe.config");
            domain = AppDomain.CreateDomain("Activator", null, setup);
            // ExecuteAssembly blocks until the program's Main returns, so it gets its own thread.
            program = new Thread(() => domain.ExecuteAssembly(Path.Combine(bin, "Activator.exe")));
            program.Start();
            // ActivatorDriver derives from MarshalByRefObject, so this is a proxy and Press and
            // Close run inside the Activator's domain.
            driver = (ActivatorDriver)domain.CreateInstanceAndUnwrap(typeof(ActivatorDriver).Assembly.FullName, typeof(ActivatorDriver).FullName);
        }

        public void Dispose()
        {
            driver.Close();
            program.Join();
            AppDomain.Unload(domain);
            server.Kill();
            folder.Dispose();
        }

        private void WaitForServer()
        {
            // Polls every 100 ms for up to 30 s. Each pass fails at once if the server process has
            // exited; otherwise a connect that succeeds returns, and a refused connect retries
            // until the deadline fails the assertion.
            for (DateTime until = DateTime.Now.AddSeconds(30); ; Thread.Sleep(100))
            {
                Assert.False(server.HasExited, "the licence server stand-in stopped");
                try
                {
                    using (new TcpClient("127.0.0.1", 48780))
                        return;
                }
                catch (SocketException)
                {
                    Assert.True(DateTime.Now < until, "the licence server stand-in does not listen");
                }
            }
        }

        [Theory]
        [InlineData("A-100", "a@b.c")]
        [InlineData("", "a@b.c")]
        public void ActivationWithAnUnknownOrderIsRefusedAndSavesNothing(string order, string email)
        {
            string[] seen = driver.Press("buActiva", order, email);

            // The box shows the refusal, and it also appears among the message boxes.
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
            // Exactly two texts, both equal: the box and a single message box saying the same.
            Assert.Equal(new[] { seen[0], seen[0] }, seen);
        }
    }
}
