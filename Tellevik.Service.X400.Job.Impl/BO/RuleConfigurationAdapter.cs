/*
 * Loads message rules from the XML file named by the RuleFilePath app setting, with the prefix ns
 * bound to the Rules namespace. Unlike the lazy config adapter, this class creates and loads the
 * wrapper in the constructor. MessageRules calls Update again before every query, and each
 * /ns:Rules/ns:Rule element yields one IX400MessageRule.
 */
using Tellevik.Service.X400.Job.Shared;
using Tellevik.Service.X400.Job.Shared.BO;
using Tellevik.Service.X400.Job.Shared.Locator;
using System.Collections.Generic;
using System.Configuration;

namespace Tellevik.Service.X400.Job.Impl.BO
{
    internal class RuleConfigurationAdapter : IJobRuleConfiguration
    {
        private IXmlWrapper RuleFileWrapper;

        public RuleConfigurationAdapter()
        {
            string ruleFilePath = ConfigurationManager.AppSettings["RuleFilePath"];

            RuleFileWrapper = JobLocator.GetXmlWrapper(
                ruleFilePath,
                "ns", "http://tellevik.de/Tellevik.Service.X400/Rules");

            RuleFileWrapper.Update();
        }

        public IList<IX400MessageRule> MessageRules
        {
            get
            {
                // Update runs on every read of MessageRules, not just once.
                RuleFileWrapper.Update();
                return RuleFileWrapper.GetElementsByXPath<IX400MessageRule>("/ns:Rules/ns:Rule");
            }
        }
    }
}
