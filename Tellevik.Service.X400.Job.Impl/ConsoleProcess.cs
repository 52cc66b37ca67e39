/*
 * Runs an external console command without a window and waits for it to exit. Every line the
 * command writes to standard output or standard error is added to the caller's matching list, and
 * the exit code is returned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Tellevik.Service.X400.Job.Impl
{
    internal class ConsoleProcess : Shared.IConsoleProcess
    {
        public int Call(string Command, string Arguments, string WorkingDirectory, IList<string> output, IList<string> error)
        {
            if (String.IsNullOrWhiteSpace(Command))
                throw new ArgumentNullException("Command");

            if (String.IsNullOrWhiteSpace(Arguments))
                throw new ArgumentNullException("Arguments");

            if (output == null)
                throw new ArgumentNullException("output");

            if (error == null)
                throw new ArgumentNullException("error");

            #region ProcessStartInfo

            var startInfo = new ProcessStartInfo();
            startInfo.FileName = Command;
            // The arguments are passed with one leading space. Blank arguments are rejected above,
            // so a command with no arguments can't be run through this method.
            startInfo.Arguments = " " + Arguments;
            // Redirecting the output streams requires UseShellExecute to be false.
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            startInfo.CreateNoWindow = true;

            if (WorkingDirectory != null)
                startInfo.WorkingDirectory = WorkingDirectory;

            #endregion

            using (var process = Process.Start(startInfo))
            {
                #region Register Event Handler

                process.ErrorDataReceived += (sender, errorLine) =>
                {
                    // A null Data marks the end of the stream and is not added.
                    if (errorLine.Data != null)
                        error.Add(errorLine.Data);
                };

                process.OutputDataReceived += (sender, outputLine) =>
                {
                    if (outputLine.Data != null)
                        output.Add(outputLine.Data);
                };

                #endregion


                // Asynchronous reading starts before WaitForExit so both pipes keep draining.
                // Without it, a child that writes more than the pipe buffer holds would block and
                // never exit.
                process.BeginErrorReadLine();
                process.BeginOutputReadLine();

                process.WaitForExit();

                return process.ExitCode;
            }




        }

    }

}
