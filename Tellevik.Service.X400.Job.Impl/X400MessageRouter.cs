/*
 * Passes a message to the processor of every configured rule whose matcher accepts it.
 */
using System;
using Tellevik.Service.X400.Job.Shared.BO;
using Tellevik.Service.X400.Job.Shared.Matcher;
using Tellevik.Service.X400.Job.Shared.Processor;
using Tellevik.Service.X400.Job.Shared;

namespace Tellevik.Service.X400.Job.Impl
{
    internal class X400MessageRouter : IX400MessageRouter
    {
        private IJobRuleConfiguration JobRuleConfiguration { get; set; }

        private IFileManager FileManager { get; set; }

        public X400MessageRouter(IJobRuleConfiguration jobRuleConfiguration, IFileManager fileManager)
        {
            this.JobRuleConfiguration = jobRuleConfiguration;
            this.FileManager = fileManager;

        }
        public void Route(IX400Message Message)
        {
            if (Message == null)
                throw new ArgumentNullException("Message");

 
            // Rules are checked in configuration order and every match runs, not only the first.
            // With no match nothing happens, and a processor that throws stops the remaining
            // rules.
            foreach (var rule in JobRuleConfiguration.MessageRules)
            {
                if (rule.Matcher.Match(Message))
                {
                    rule.Processor.Process(Message);
                }
            }
        }

    }
}
