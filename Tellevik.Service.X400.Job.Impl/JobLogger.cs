/*
 * Writes INFO and ERROR lines to the job's log file through the file manager, stamped with the
 * local time.
 */
using System;
using Tellevik.Service.X400.Job.Shared;
using Tellevik.Service.X400.Job.Shared.Locator;
using Tellevik.Service.X400.Job.Shared.BO;

namespace Tellevik.Service.X400.Job.Impl
{
    internal class JobLogger : IJobLogger
    {
        private IFileManager FileManager { get; set; }


        public JobLogger(IFileManager fileManager)
        {
            this.FileManager = fileManager;
        }

        /// <summary>
        /// The format string goes through String.Format, so literal braces in it must be doubled.
        /// Callers pass raw text as an argument to "{0}" for this reason.
        /// </summary>
        public void Info(String format, params Object[] args)
        {
            var message = String.Format(format, args);

            FileManager.AppendLogFile("INFO", DateTime.Now, message);
        }

        public void Error(String format, params Object[] args)
        {
            var message = String.Format(format, args);

            FileManager.AppendLogFile("ERROR", DateTime.Now, message);
        }
    }
}
