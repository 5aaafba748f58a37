/*
 * Launches the repository's programs through mono with all three standard streams redirected, and
 * gathers each program's stdout and stderr lines into one locked buffer in its Run. Start records
 * every Run it creates so that Dispose can stop it later. Call builds on Start and waits for the
 * program to exit. Tests can poll a Run's text with WaitFor or read its exit code. Dispose sends
 * each program still running a blank line on standard input, waits three seconds, then kills it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace Enterprise.Tests
{
    // Runs the project's programs under Mono as a user does, and stops what it started.
    public sealed class Programs : IDisposable
    {
        /// <summary>
        /// Computed once, when the class is first used; every path from Exe is built on it.
        /// </summary>
        public static readonly string Root = FindRoot();

        public sealed class Run
        {
            public Process Process;
            readonly StringBuilder output = new StringBuilder();
            /// <summary>
            /// Returns a snapshot; the lock keeps reads and appends from the reader threads apart.
            /// </summary>
            public string Output { get { lock (output) return output.ToString(); } }
            /// <summary>
            /// Null data marks the end of a stream, so it is skipped rather than added as a line.
            /// </summary>
            internal void Add(string line) { if (line != null) lock (output) output.AppendLine(line); }

            /// <summary>
            /// Polls every 100 ms and rebuilds the whole text each time; a match anywhere in stdout
            /// or stderr counts.
            /// </summary>
            public bool WaitFor(string text, int ms = 20000)
            {
                DateTime end = DateTime.Now.AddMilliseconds(ms);
                while (DateTime.Now < end)
                {
                    if (Output.Contains(text)) return true;
                    Thread.Sleep(100);
                }
                return false;
            }
        }

        readonly System.Collections.Generic.List<Run> started = new System.Collections.Generic.List<Run>();

        static string FindRoot()
        {
            // Walks up one parent at a time from the test binaries' folder until it reaches the
            // folder that holds the solution file.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Enterprise.sln"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        public static string Exe(string relative) { return Path.Combine(Root, relative); }

        // Starts a program (relative to the repository root) and keeps reading its output.
        public Run Start(string exe, string args = "", string workDir = null)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "--debug \"" + Exe(exe) + "\" " + args)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = workDir ?? Path.GetDirectoryName(Exe(exe)),
            };
            Run run = new Run();
            run.Process = new Process { StartInfo = info };
            run.Process.OutputDataReceived += (s, e) => run.Add(e.Data);
            run.Process.ErrorDataReceived += (s, e) => run.Add(e.Data);
            run.Process.Start();
            run.Process.BeginOutputReadLine();
            run.Process.BeginErrorReadLine();
            lock (started) started.Add(run);
            return run;
        }

        // Runs a program to its end and returns it, with its output and exit code.
        public Run Call(string exe, string args = "", string workDir = null, int ms = 60000)
        {
            Run run = Start(exe, args, workDir);
            if (!run.Process.WaitForExit(ms)) throw new TimeoutException(exe + " did not end:\n" + run.Output);
            // The untimed wait lets the asynchronous readers finish, so Output holds the last
            // lines.
            run.Process.WaitForExit();
            return run;
        }

        public static string NewFolder()
        {
            // Each call makes a new uniquely named folder under the temp directory; nothing here
            // deletes it.
            string dir = Path.Combine(Path.GetTempPath(), "enterprise-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public void Dispose()
        {
            foreach (Run run in started)
            {
                try
                {
                    if (!run.Process.HasExited)
                    {
                        // A blank line on standard input asks the program to stop; one that
                        // ignores it is killed, and any errors are swallowed so the rest still get
                        // stopped.
                        run.Process.StandardInput.WriteLine();
                        if (!run.Process.WaitForExit(3000)) run.Process.Kill();
                    }
                }
                catch (Exception) { }
            }
        }
    }
}
