/*
 * Writes scheduler messages to the Windows event log as information or error entries, formatted
 * with string.Format. Every write reads EventSource, which first registers the source under the
 * Application log if it is missing.
 */
using Tellevik.Service.X400.Scheduler.Shared;
using System.Runtime.CompilerServices;

namespace Tellevik.Service.X400.Scheduler.Impl {
    class SchedulerLogger: ISchedulerLogger {
        private string sSource = "Tellevik.Service.X400.Scheduler";

        /// <summary>
        /// The event log source, created in the Application log when it does not exist yet.
        /// </summary>
        public string EventSource {
            get {
                // This existence check runs on every Info or Error call.
                if (!System.Diagnostics.EventLog.SourceExists(this.sSource)) {
                    System.Diagnostics.EventLog.CreateEventSource(this.sSource, "Application");
                }

                return this.sSource;
            }
        }

        public void Info(string format, params object[] args) {
            // A format whose braces are not valid placeholders for the given args makes
            // string.Format throw.
            string txt = string.Format(format, args);

            System.Diagnostics.EventLog.WriteEntry(this.EventSource, txt, System.Diagnostics.EventLogEntryType.Information);
        }

        public void Error(string format, params object[] args) {
            string txt = string.Format(format, args);

            System.Diagnostics.EventLog.WriteEntry(this.EventSource, txt, System.Diagnostics.EventLogEntryType.Error);
        }
    }
}
