/*
 * Runs one command through the external UAFI program and turns its answer into a response object.
 * The command line is written to the command file, and the program is started with the config
 * path, the command and response file names, and the mailbox credentials. The response file is
 * then parsed. Any failure, including a non-zero exit code, is logged with the captured output and
 * returned as a response from ParseException instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tellevik.Service.X400.Job.Shared;
using Tellevik.Service.X400.Job.Shared.BO;
using System.Text;
using Tellevik.Service.X400.Job.Shared.Parser;

namespace Tellevik.Service.X400.Job.Impl
{
    internal class UAFIProcess : Shared.IUAFIProcess
    {
        private IConsoleProcess ConsoleProcess { get; set; }

        private IJobConfiguration JobConfiguration { get; set; }

        private IJobLogger JobLogger { get; set; }

        private IFileManager FileManager { get; set; }

        private IUAFIResponseParser ResponseParser { get; set; }

        public UAFIProcess(IConsoleProcess consoleProcess, IJobConfiguration jobConfiguration, IJobLogger jobLogger, IFileManager fileManager, IUAFIResponseParser responseParser)
        {
            this.ConsoleProcess = consoleProcess;
            this.JobConfiguration = jobConfiguration;
            this.JobLogger = jobLogger;
            this.FileManager = fileManager;
            this.ResponseParser = responseParser;
        }


        public IUAFIResponse Call(IUAFICommand Command)
        {

            if (Command == null)
                throw new ArgumentNullException("Command");

            // Cleanup runs first because it deletes the command and response files, so the new
            // command file must be written after it.
            this.FileManager.CleanupTempDirectory();

            this.FileManager.CreateCommandTextFile(Command.CommandLine);

            var output = new List<String>();
            var error = new List<String>();

            // Stays 99 in the error log when the process never returned an exit code.
            var rc = 99;

            var sb = new StringBuilder();

            sb.Append("-v");
            sb.AppendFormat(" -path \"{0}\"", JobConfiguration.UAFIConfigPath);
            // Command and response file names are relative. They resolve because the process runs
            // with UAFIWorkingPath as its working directory.
            sb.AppendFormat(" {0}", Constants.CommandFileName);
            sb.AppendFormat(" {0}", Constants.ResponseFileName);

            // The logged copy stops before the password and shows four asterisks in its place.
            var loggedArguments = String.Format("{0} {1} ****", sb, JobConfiguration.UAFIMailboxUser);

            sb.AppendFormat(" {0} {1}", JobConfiguration.UAFIMailboxUser, JobConfiguration.UAFIMailboxPassword);


            try
            {
                rc = this.ConsoleProcess.Call(JobConfiguration.UAFICommandPath, sb.ToString(), JobConfiguration.UAFIWorkingPath, output, error);

                if (rc != 0)
                    throw new SystemException("ConsoleProcess.Call Returns " + rc);

                var text = this.FileManager.ReadResponseTextFile();

                return ResponseParser.Parse(text);
            }
            catch (Exception exception)
            {

                #region Log Error

                JobLogger.Error("ConsoleProcess.Call rc={0}, command={1} arguments={2} WorkingPath={3}",
                    rc,
                    JobConfiguration.UAFICommandPath,
                    loggedArguments,
                    JobConfiguration.UAFIWorkingPath);

                foreach (var line in output)
                    JobLogger.Info("{0}", line);

                foreach (var line in error)
                    JobLogger.Error("{0}", line);

                #endregion

                return ResponseParser.ParseException(exception);

            }


        }

    }
}
