/*
 * Starts the sample programs with and without a licence and checks what they do on start. Without
 * a licence, each exe runs under mono and must stop with a LicenseException from the document
 * constructor. With one, Transformation runs from its own Main in a separate application domain.
 * Meanwhile TransformationDriver, created in that domain, waits for the form and sends the results
 * back across the boundary. The last test builds each form directly and checks that it starts with
 * an empty document.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using QuataFen.Objects;
using QuataFen.Professional;
using QuataFen.Tests.Support;
using Xunit;

namespace QuataFen.Tests
{
    /// <summary>
    /// Reads 007 after its own Main has started it in an application domain, with its exe as the
    /// entry assembly.
    /// </summary>
    public class TransformationDriver : MarshalByRefObject
    {
        /// <summary>
        /// Static fields are per application domain, so this holds only exceptions raised in the
        /// Transformation domain.
        /// </summary>
        private static Exception failure;

        /// <summary>Behind the licence, an exception that leaves a handler is kept to be reported.</summary>
        public static void Grant()
        {
            // Runs through DoCallBack inside the new domain before Main starts, so the licence is
            // accepted and the handler is in place for the form's Load. With a ThreadException
            // handler attached, WinForms passes UI-thread exceptions to it instead of showing its
            // own error dialog.
            Client.LicenseClient.Accept = true;
            Application.ThreadException += (sender, e) => failure = e.Exception;
        }

        /// <summary>The entities and projection, the status bar after a mouse move, the error log's path and text.</summary>
        public string[] AfterLoad()
        {
            Form form = Ui.WaitForForm("Form1");
            // Invoke runs the checks on the form's UI thread and carries the array back; a stored
            // exception is rethrown here so it surfaces in the test.
            return (string[])form.Invoke(new Func<string[]>(() =>
            {
                if (failure != null)
                    throw new InvalidOperationException(failure.ToString());
                sdDocument document = Forms.Document(form);
                // the pointer's own position comes in first
                Thread.Sleep(200);
                Application.DoEvents();
                // Moving to 100,80 makes the status bar show those coordinates, which the test
                // expects as "100  80 world".
                Pointer.Move(Forms.Control(form), 100, 80);
                // The logger's static directory and file-name methods are reached through
                // reflection by type name.
                Type logger = typeof(sdDrawArea).Assembly.GetType("App.Logging.ErrorLogger");
                // where WriteToLog writes it
                string log = Path.Combine((string)logger.GetMethod("GetLogDirectory").Invoke(null, null), (string)logger.GetMethod("GetLogFileName").Invoke(null, null));
                string[] seen = { document.Entities.Count + " " + document.ActiveView.Projection,
                    ((StatusStrip)Ui.Find(form, "statusStrip1")).Items[0].Text, log, File.ReadAllText(log) };
                // Closing the form ends the message loop, so Main returns and the program thread
                // can finish.
                form.Close();
                return seen;
            }));
        }
    }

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
                    // Standard output is drained asynchronously while standard error is read to
                    // the end, so neither pipe can fill and stall the child.
                    process.StandardOutput.ReadToEndAsync();
                    string errors = process.StandardError.ReadToEnd();
                    Assert.True(process.WaitForExit(60000));
                    Assert.NotEqual(0, process.ExitCode);
                    Assert.Contains("System.ComponentModel.LicenseException", errors);
                    Assert.Contains("QuataFen.Objects.sdDocument..ctor", errors);
                }
            }
        }

        [Fact]
        public void TransformationStartedByItsMainRunsItsLoadToTheEnd()
        {
            using (Licence folder = Licence.Granted())
            {
                string previous = Environment.CurrentDirectory;
                // The working directory and ApplicationBase both point at Bin so the exe and its
                // dependencies load from there.
                Environment.CurrentDirectory = Bin;
                AppDomainSetup setup = new AppDomainSetup();
                setup.ApplicationBase = Bin;
                AppDomain domain = AppDomain.CreateDomain("Transformation", null, setup);
                Exception error = null;
                try
                {
                    domain.DoCallBack(TransformationDriver.Grant);
                    // ExecuteAssembly blocks in the program's message loop until the form closes,
                    // so it runs on its own thread, and any exception is kept for the assertion.
                    Thread program = new Thread(() =>
                    {
                        try { domain.ExecuteAssembly(Path.Combine(Bin, "Transformation.exe")); }
                        catch (Exception e) { error = e; }
                    });
                    program.Start();
                    // The driver is created inside the domain and used through a proxy, since it
                    // derives from MarshalByRefObject.
                    TransformationDriver driver = (TransformationDriver)domain.CreateInstanceAndUnwrap(typeof(TransformationDriver).Assembly.FullName, typeof(TransformationDriver).FullName);
                    string[] seen = driver.AfterLoad();
                    Assert.True(program.Join(60000));
                    Assert.Null(error);
                    // the four rectangles of the bounding box
                    Assert.Equal("4 Orthographic", seen[0]);
                    Assert.StartsWith("100  80 world ", seen[1]);
                    Assert.StartsWith(folder.AppData, seen[2]);
                    Assert.Contains("Transformation", seen[2].Substring(folder.AppData.Length));
                    // The log must hold an ArgumentException while the program still finishes
                    // without error; afterwards the log's folder under AppData is removed.
                    Assert.Contains("System.ArgumentException", seen[3]);
                    Directory.Delete(Path.GetDirectoryName(seen[2]), true);
                }
                finally
                {
                    // Unloading the domain and restoring the directory happen even when an
                    // assertion fails.
                    AppDomain.Unload(domain);
                    Environment.CurrentDirectory = previous;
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
                        // Forms marked to show are displayed and their events pumped before
                        // counting, so their count is taken after Load; the others are only
                        // constructed.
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
