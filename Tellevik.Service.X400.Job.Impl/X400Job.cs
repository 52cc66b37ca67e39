/*
 * Scheduled job that fetches all messages through the UAFI program and hands each new one to the
 * router. Match tells the scheduler whether the job is due at a given hour and minute. On a failed
 * fetch, Exec logs and mails the status text and returns -1. Otherwise it handles each message id
 * separately, skipping ids already in the message cache, and mails an error for any message that
 * fails without stopping the rest.
 */
using System;
using System.Linq;
using Tellevik.Service.X400.Job.Shared;
using Tellevik.Service.X400.Job.Shared.BO;
using Tellevik.Service.X400.Job.Shared.Locator;
using Tellevik.Service.X400.Scheduler.Shared;
using Tellevik.Service.X400.Job.Shared.Parser;
using Tellevik.Service.X400.Job.Shared.Matcher;
using Tellevik.Service.X400.Job.Shared.Processor;

namespace Tellevik.Service.X400.Job.Impl
{
    internal class X400Job : IJob
    {
        private IJobLogger Logger { get; set; }

        private IUAFICommandFactory CommandFactory { get; set; }

        private IJobConfiguration JobConfiguration { get; set; }

        private IFileManager FileManager { get; set; }

        private IMailManager MailManager { get; set; }

        private IX400MessageParser MessageParser { get; set; }

        private IX400MessageRouter MessageRouter { get; set; }

        private IX400MessageCache MessageCache { get; set; }

        public X400Job(
            IJobLogger logger,
            IUAFICommandFactory commandFactory,
            IJobConfiguration jobConfiguration,
            IFileManager fileManager,
            IMailManager mailManager,
            IX400MessageParser messageParser,
            IX400MessageRouter messageRouter,
            IX400MessageCache messageCache)
        {
            this.Logger = logger;
            this.CommandFactory = commandFactory;
            this.JobConfiguration = jobConfiguration;
            this.FileManager = fileManager;
            this.MailManager = mailManager;
            this.MessageParser = messageParser;
            this.MessageRouter = messageRouter;
            this.MessageCache = messageCache;
        }


        public String Name { get { return "X.400"; } }


        public Boolean Disabled { get; set; }


        /// <summary>
        /// The job is due only when both the hour and the minute are in the configured sets. Hours
        /// {6, 18} with minutes {0, 30} match 18:30 but not 18:15.
        /// </summary>
        public Boolean Match(Int32 hour, Int32 min)
        {
            if (hour < 0 || hour > 23)
                throw new ArgumentOutOfRangeException("hour");

            if (min < 0 || min > 59)
                throw new ArgumentOutOfRangeException("min");

            return JobConfiguration.Hour.Values.Contains(hour) && JobConfiguration.Minute.Values.Contains(min);
        }

        public Int32 Exec()
        {


            // A process object is fetched from JobLocator on every run.
            var process = JobLocator.GetProcess();

            var command = CommandFactory.CreateFetchAllCommand();

            var response = process.Call(command);

            if (!response.Success)
            {
                Logger.Error("Error while Call Command {0}", response.StatusText);

                var message = JobLocator.GetMailMessage();

                message.SubjectType = "Error";
                message.SubjectDetail = "Process.Call";
                message.Recipients.Add(JobConfiguration.ErrorRecipient);
                message.Body = response.StatusText;

                this.MailManager.Send(message);

                // -1 signals a failed fetch; no message is processed in this run.
                return -1;
            }
            else
            {
                foreach (var messageId in response.Messages)
                {
                    try
                    {
                        // Returns bare names of this id's header and numbered part files in the
                        // working path.
                        var fileNames = this.FileManager.ListFileNamesForMessageId(messageId);

                        var message = MessageParser.Parse(fileNames);

                        // Messages already in the cache are skipped without a log line.
                        if (MessageCache.Contains(message))
                        {

                            continue;
                        }

                        // The id is cached before routing, so a message whose routing throws is
                        // not routed again on a later run.
                        MessageCache.Add(message);

                        MessageRouter.Route(message);

                        Logger.Info("Message from \"{0}\" processed ", message.P2Originator);

                    }
                    catch (Exception exception)
                    {
                        // Each message has its own try block, so a failing message is logged and
                        // mailed and the loop goes on with the next id.
                        Logger.Error("Error while process message {0} : {1}", messageId, exception);

                        var message = JobLocator.GetMailMessage();

                        message.SubjectType = "Error";
                        message.SubjectDetail = "MessageProcessing";
                        message.Recipients.Add(JobConfiguration.ErrorRecipient);
                        message.Body = exception.ToString();

                        this.MailManager.Send(message);

                    }

                }
            }

            // 0 is returned even when some messages failed, since each failure was already
            // reported by mail.
            return 0;
        }


    }
}
