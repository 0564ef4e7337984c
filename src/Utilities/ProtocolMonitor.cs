/*
 * Reads a config file whose first line is the program path and optional second line its arguments,
 * then runs that program, passing each line of its standard output and error to writeInfo and
 * writeError. runService starts it again one second after it exits or fails to start, until canRun
 * is cleared. shutdown kills the running process.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using static ProtocolMonitorService.ProtocolMonitorService;

namespace Utilities
{
    /// <summary>
    /// Runs the configured program, reports it to the event log and starts it again when it ends.
    /// </summary>
    public class ProtocolMonitor
    {
        public Process process = new Process();
        public volatile bool canRun = true;
        public ProtocolMonitor(string config)
        {
            // An empty config file makes lines[0] throw.
            string[] lines = File.ReadAllLines(config);
            process.StartInfo.FileName = lines[0];
            if (lines.Length > 1)
                process.StartInfo.Arguments = lines[1];
            // Redirected output requires UseShellExecute to be false.
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardError = true;
            // Null Data marks the end of the stream, so it is skipped.
            process.OutputDataReceived += (sender, e) => { if (e.Data != null) writeInfo(e.Data); };
            process.ErrorDataReceived += (sender, e) => { if (e.Data != null) writeError(e.Data); };
        }
        public void runService()
        {
            while (canRun)
            {
                try
                {
                    process.Start();
                    // OnStop may have run while the program started.
                    if (!canRun)
                        shutdown();
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();
                    process.WaitForExit();
                    // Cancelling the reads lets the same Process begin them again after the next
                    // Start.
                    process.CancelOutputRead();
                    process.CancelErrorRead();
                    // When canRun is cleared the exit is expected, so no warning is written.
                    if (canRun)
                        writeWarinig(process.StartInfo.FileName + " ended with exit code " + process.ExitCode);
                }
                catch (Win32Exception e)
                {
                    writeError(process.StartInfo.FileName + " can't be started: " + e.Message);
                }
                // The pause keeps repeated start failures from spinning the loop.
                Thread.Sleep(1000);
            }
        }
        public void shutdown()
        {
            try
            {
                // HasExited throws InvalidOperationException if nothing was started, which the
                // empty catch ignores.
                if (!process.HasExited)
                    process.Kill();
            }
            catch (InvalidOperationException)
            {
            }
        }
    }
}
