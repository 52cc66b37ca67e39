/*
 * Registers the job's components with a Castle Windsor container. Long-lived services such as the
 * job, logger, file manager, parsers, router, cache, configuration adapters and mail manager are
 * singletons. Business objects, commands, responses, processors and matchers are transient.
 * Processors and matchers each share one interface and are told apart by the names in
 * ProcessorType and MatcherType.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Tellevik.Service.X400.Job.Impl.Comparer;
using Tellevik.Service.X400.Job.Impl.Parser;
using Tellevik.Service.X400.Job.Shared;
using Tellevik.Service.X400.Job.Shared.BO;
using Tellevik.Service.X400.Job.Shared.Comparer;
using Tellevik.Service.X400.Job.Shared.Matcher;
using Tellevik.Service.X400.Job.Shared.Parser;
using Tellevik.Service.X400.Job.Shared.Processor;
using Tellevik.Service.X400.Scheduler.Shared;
using Tellevik.Service.X400.Job.Impl.BO;
using Tellevik.Service.X400.Job.Impl.Processor;
using Tellevik.Service.X400.Job.Impl.Matcher;

namespace Tellevik.Service.X400.Job.Impl.Locator
{
    /// <summary>
    /// Transient registrations matter: JobLocator hands out business objects and parser streams,
    /// and each call must return a fresh instance, not shared state.
    /// </summary>
    public class JobInstaller : IWindsorInstaller
    {
        /// <summary>
        /// Each component gets Windsor's default name, the implementation's full type name, so
        /// running Install twice on one container throws on the duplicate names.
        /// </summary>
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // One job instance exists per container, so any state it holds lasts as long as the
            // container.
            container.Register(Component.For<IJob>().ImplementedBy<X400Job>().LifestyleSingleton());
            container.Register(Component.For<IJobLogger>().ImplementedBy<JobLogger>().LifestyleSingleton());
            container.Register(Component.For<IFileManager>().ImplementedBy<FileManager>().LifestyleSingleton());
            container.Register(Component.For<IUAFIProcess>().ImplementedBy<UAFIProcess>().LifestyleSingleton());
            container.Register(Component.For<IUAFICommandFactory>().ImplementedBy<UAFICommandFactory>().LifestyleSingleton());
            // The factory is shared, but each resolve of the command yields a new object.
            container.Register(Component.For<IUAFICommand>().ImplementedBy<BO.UAFICommand>().LifestyleTransient());
            container.Register(Component.For<IUAFIResponseParser>().ImplementedBy<UAFIResponseParser>().LifestyleSingleton());
            // The response parser is shared across calls, while responses are per resolve, so the
            // parser must not keep per-response state between calls.
            container.Register(Component.For<IUAFIResponse>().ImplementedBy<BO.UAFIResponse>().LifestyleTransient());

            container.Register(Component.For<IX400MessageRouter>().ImplementedBy<X400MessageRouter>().LifestyleSingleton());

            // The message parser takes the file manager and address parser in its constructor, so
            // it holds the singletons registered here.
            container.Register(Component.For<IX400MessageParser>().ImplementedBy<Parser.X400MessageParser>().LifestyleSingleton());
            container.Register(Component.For<IX400AddressParser>().ImplementedBy<Parser.X400AddressParser>().LifestyleSingleton());
            // A single cache instance means every component that resolves it sees the same cached
            // data.
            container.Register(Component.For<IX400MessageCache>().ImplementedBy<X400MessageCache>().LifestyleSingleton());
            container.Register(Component.For<IEDIFACTParser>().ImplementedBy<Parser.EDIFACTParser>().LifestyleSingleton());
            // The parser stream is disposed after each parse, so it must not be a singleton.
            container.Register(Component.For<IEDIFACTParserStream>().ImplementedBy<Parser.EDIFACTParserStream>().LifestyleTransient());


            container.Register(Component.For<IContentType>().ImplementedBy<ContentType>().LifestyleTransient());
            container.Register(Component.For<IX400Message>().ImplementedBy<X400Message>().LifestyleTransient());
            container.Register(Component.For<IX400MessagePart>().ImplementedBy<X400MessagePart>().LifestyleTransient());
            // X400AddressParser sets every field of the address it gets, so an address parsed
            // earlier stays unchanged by a later parse only while each resolve returns a new
            // object.
            container.Register(Component.For<IX400Address>().ImplementedBy<X400Address>().LifestyleTransient());

            container.Register(Component.For<IX400MessageRule>().ImplementedBy<X400MessageRule>().LifestyleTransient());

            container.Register(Component.For<IConsoleProcess>().ImplementedBy<ConsoleProcess>().LifestyleTransient());

            // Processors and matchers are resolved by these names from the rule configuration, so
            // renaming one breaks existing rules.
            container.Register(Component.For<IX400MessageProcessor>().ImplementedBy<CopyEDIFACTMessageProcessor>().Named(ProcessorType.CopyEDIFACT).LifestyleTransient());
            // With several processors on one interface, an unnamed resolve gets the first one
            // registered, CopyEDIFACT.
            container.Register(Component.For<IX400MessageProcessor>().ImplementedBy<ArchiveMessageProcessor>().Named(ProcessorType.Archive).LifestyleTransient());
            // SendMail and the matchers are transient because Config stores per-rule settings, and
            // a singleton would let rules overwrite each other.
            container.Register(Component.For<IX400MessageProcessor>().ImplementedBy<SendMailProcessor>().Named(ProcessorType.SendMail).LifestyleTransient());
                        
            // Likewise, an unnamed matcher resolve returns StaticMatcher, the first matcher
            // registered.
            container.Register(Component.For<IX400MessageMatcher>().ImplementedBy<StaticMatcher>().Named(MatcherType.Static).LifestyleTransient());
            container.Register(Component.For<IX400MessageMatcher>().ImplementedBy<X400AddressMatcher>().Named(MatcherType.Address).LifestyleTransient());

            // One comparer can be shared because AreEqual works only on its two arguments and
            // keeps no fields.
            container.Register(Component.For<IX400AddressComparer>().ImplementedBy<Comparer.X400AddressComparer>().LifestyleSingleton());


            container.Register(Component.For<IXmlWrapper>().ImplementedBy<XmlWrapper>().LifestyleTransient());
            // Both configuration adapters are single instances, so every consumer reads the same
            // configuration objects.
            container.Register(Component.For<IJobConfiguration>().ImplementedBy<BO.ConfigurationAdapter>().LifestyleSingleton());
            container.Register(Component.For<IJobRuleConfiguration>().ImplementedBy<BO.RuleConfigurationAdapter>().LifestyleSingleton());


            container.Register(Component.For<IMailManager>().ImplementedBy<MailManager>().LifestyleSingleton());
            // Mail messages and attachments are transient, so each SendMailProcessor.Process call
            // fills its own recipient and attachment lists.
            container.Register(Component.For<IMailMessage>().ImplementedBy<MailMessage>().LifestyleTransient());
            container.Register(Component.For<IMailAttachment>().ImplementedBy<MailAttachment>().LifestyleTransient());


            container.Register(Component.For<IRange>().ImplementedBy<Range>().LifestyleTransient());
            // The range parser is shared across callers, while each resolve of IRange yields a new
            // object.
            container.Register(Component.For<IRangeParser>().ImplementedBy<Parser.RangeParser>().LifestyleSingleton());

        }
    }
}
