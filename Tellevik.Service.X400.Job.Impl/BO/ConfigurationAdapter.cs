/*
 * Reads job settings from an XML file whose path comes from the ConfigFilePath app setting. The
 * constructor only stores that path. The first property read creates the wrapper through
 * JobLocator, binds the prefix ns to the Config namespace and calls Update once, and every later
 * read reuses that wrapper. Each property runs an XPath under /ns:Config and lets
 * GetElementByXPath<T> convert the node to the requested type.
 */
using System;
using Tellevik.Service.X400.Job.Shared;
using Tellevik.Service.X400.Job.Shared.BO;
using Tellevik.Service.X400.Job.Shared.Locator;

namespace Tellevik.Service.X400.Job.Impl.BO
{
    internal class ConfigurationAdapter : IJobConfiguration
    {
        /// <summary>
        /// Null when the ConfigFilePath key is missing from the app settings.
        /// </summary>
        private String ConfigFile = null;
        private IXmlWrapper _configFileWrapper = null;
        private IXmlWrapper ConfigFileWrapper
        {
            get
            {
                // Created lazily, so any failure in creating or loading the wrapper shows up at
                // the first property read rather than in the constructor.
                if (_configFileWrapper == null)
                {
                    // Every XPath below uses the ns prefix, so the elements in the file must be in
                    // this namespace to be found.
                    _configFileWrapper = JobLocator.GetXmlWrapper(
                        ConfigFile,                                
                        "ns", "http://tellevik.de/Tellevik.Service.X400/Config");

                    // Update is called only here, when the wrapper is first built, and is not
                    // called again on later reads.
                    _configFileWrapper.Update();
                }

                return _configFileWrapper;
            }
        }

        public ConfigurationAdapter()
        {
            ConfigFile = System.Configuration.ConfigurationManager.AppSettings["ConfigFilePath"];
        }

        public IRange Hour
        {
            get
            {
                // Hour and Minute come back as IRange, a list of integer values.
                return ConfigFileWrapper.GetElementByXPath<IRange>("/ns:Config/ns:Hour");
            }
        }

        public IRange Minute
        {
            get
            {
                return ConfigFileWrapper.GetElementByXPath<IRange>("/ns:Config/ns:Minute");
            }
        }

        public String UAFIWorkingPath
        {
            get
            {
                return ConfigFileWrapper.GetElementByXPath<string>("/ns:Config/ns:UAFIWorkingPath");
            }
        }

        public String UAFICommandPath
        {
            get
            {
                return ConfigFileWrapper.GetElementByXPath<string>("/ns:Config/ns:UAFICommandPath");
            }
        }

        public String UAFIConfigPath
        {
            get
            {
                return ConfigFileWrapper.GetElementByXPath<string>("/ns:Config/ns:UAFIConfigPath");
            }
        }

        public String UAFIMailboxPassword
        {
            get
            {
                return ConfigFileWrapper.GetElementByXPath<string>("/ns:Config/ns:UAFIMailboxPassword");
            }
        }

        public String UAFIMailboxUser
        {
            get
            {
                return ConfigFileWrapper.GetElementByXPath<string>("/ns:Config/ns:UAFIMailboxUser");
            }
        }

        public String SmtpServer
        {
            get
            {
                return ConfigFileWrapper.GetElementByXPath<string>("/ns:Config/ns:SmtpServer");
            }
        }

        public String MailSender
        {
            get
            {
                return ConfigFileWrapper.GetElementByXPath<string>("/ns:Config/ns:MailSender");
            }
        }

        public String ErrorRecipient
        {
            get
            {
                return ConfigFileWrapper.GetElementByXPath<string>("/ns:Config/ns:ErrorRecipient");
            }
        }

        public Boolean TestMode
        {
            get
            {
                // The wrapper converts the text of the TestMode element to a Boolean.
                return ConfigFileWrapper.GetElementByXPath<Boolean>("/ns:Config/ns:TestMode");
            }
        }
    }
}
