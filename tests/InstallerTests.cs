/*
 * Runs the installer exe under mono against a throwaway install folder and AppData folder, then
 * inspects the licence file it leaves in AppData. Each test instance builds its own folder tree
 * under the temp directory, and Dispose deletes it. Run starts the program, watches through
 * xdotool for a window named OK, and reports whether one appeared, so each test checks both the
 * file outcome and whether a message was shown.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace QuataFen.Tests
{
    /// <summary>002 run as a process: copies the licence from the install folder into AppData.</summary>
    public class InstallerTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID per test instance keeps repeated or concurrent runs from sharing files.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "quatafen-install-" + Guid.NewGuid().ToString("N"));
        private readonly string installDir;
        private readonly string appData;

        public InstallerTests()
        {
            // The space in this folder name is what the first test exercises.
            installDir = Path.Combine(root, "my install dir");
            appData = Path.Combine(root, "appdata");
            Directory.CreateDirectory(installDir);
            Directory.CreateDirectory(appData);
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        private string Installed
        {
            get { return Path.Combine(appData, "quataFen", "quatafen.license"); }
        }

        private static string Bin
        {
            // CodeBase gives the test assembly's original location as a URI; the exe is looked up
            // in that directory.
            get { return Path.GetDirectoryName(new Uri(typeof(InstallerTests).Assembly.CodeBase).LocalPath); }
        }

        /// <summary>Runs 002 with the install folder unquoted; clicks OK on its message box if one opens.</summary>
        private bool Run()
        {
            // The install folder is appended without quotes, so mono passes its space-separated
            // pieces as separate arguments. XDG_CONFIG_HOME is where Mono resolves the
            // application-data folder, so it is pointed at this test's appData.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "ConsoleApplication1.exe") + "\" " + installDir);
            start.UseShellExecute = false;
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = appData;
            using (Process program = Process.Start(start))
            {
                bool reported = false;
                // Polls every 500 ms, and 120 polls bound the wait to about a minute. A found
                // window is clicked at 5,5 inside the first matching id, and polling goes on until
                // the process exits.
                for (int wait = 0; !program.WaitForExit(500); wait++)
                {
                    Assert.True(wait < 120, "002 did not exit");
                    string button = Xdotool("search --name ^OK$");
                    if (button.Length == 0)
                        continue;
                    reported = true;
                    Xdotool("mousemove --window " + button.Split('\n')[0] + " 5 5 click 1");
                }
                Assert.Equal(0, program.ExitCode);
                return reported;
            }
        }

        private static string Xdotool(string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo("xdotool", arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            using (Process tool = Process.Start(start))
            {
                // Output is read to the end before waiting, so a full pipe cannot block the tool;
                // an empty string means no window matched.
                string output = tool.StandardOutput.ReadToEnd().Trim();
                tool.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void CopiesTheLicenceFromAnInstallFolderWithSpaces()
        {
            File.WriteAllText(Path.Combine(installDir, "quatafen.license"), "LICENCE");

            Assert.False(Run());
            Assert.Equal("LICENCE", File.ReadAllText(Installed));
        }

        [Fact]
        public void KeepsAnExistingCopy()
        {
            File.WriteAllText(Path.Combine(installDir, "quatafen.license"), "NEW");
            Directory.CreateDirectory(Path.GetDirectoryName(Installed));
            File.WriteAllText(Installed, "OLD");

            Assert.False(Run());
            Assert.Equal("OLD", File.ReadAllText(Installed));
        }

        [Fact]
        public void AMissingSourceIsReportedAndTheProgramStillExitsNormally()
        {
            // With no licence in the install folder a message appears, yet the exit code is still
            // 0 and nothing is written.
            Assert.True(Run());
            Assert.False(File.Exists(Installed));
        }
    }
}
