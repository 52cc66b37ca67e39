/*
 * Static service locator over one lazily built Castle Windsor container. The first call to any
 * getter or to Register creates the container and runs the installers of a strong-named
 * implementation assembly, and later calls reuse that container. Each getter is a plain Resolve of
 * its interface; two resolve by component name and one passes constructor arguments. Register adds
 * a ready object as the default for its type, and Reset disposes the container so the next call
 * builds a fresh one.
 */
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Tellevik.Service.X400.Job.Shared.BO;
using Tellevik.Service.X400.Job.Shared.Comparer;
using Tellevik.Service.X400.Job.Shared.Matcher;
using Tellevik.Service.X400.Job.Shared.Parser;
using Tellevik.Service.X400.Job.Shared.Processor;
using Tellevik.Service.X400.Scheduler.Shared;
namespace Tellevik.Service.X400.Job.Shared.Locator
{
  public class JobLocator
  {
    /// <summary>
    /// Shared by every getter; null means the container has not been built yet or was dropped by
    /// Reset.
    /// </summary>
    private static WindsorContainer _container = null;

    private static WindsorContainer Container
    {
      get
      {
        // Build and install happen before the container is returned, so the first resolve already
        // sees the installed registrations.
        if (_container == null)
        {
          _container = new WindsorContainer();
          // FromAssembly.Named loads the assembly by its full strong name and runs every
          // IWindsorInstaller in it; a load failure surfaces as an exception from whichever call
          // triggered it.
          _container.Install(Castle.Windsor.Installer.FromAssembly.Named("Tellevik.Service.X400.Job.Impl, Version=1.0.0.0, Culture=neutral, PublicKeyToken=0c657262f77b6bfb"));
        }

        return _container;
      }
    }

    /// <summary>
    /// Disposes and drops the container so the next access builds and installs a fresh one;
    /// instances registered through Register are lost with it.
    /// </summary>
    public static void Reset()
    {
      // The null-conditional call lets Reset run before the container exists or twice in a row.
      _container?.Dispose();
      _container = null;
    }

    /// <summary>
    /// Reading Container first builds and installs it, so this instance is added after the
    /// installed components, and IsDefault makes it the one resolved for T over them; the container
    /// then hands back this same object instead of constructing one.
    /// </summary>
    public static void Register<T>(T instance) where T: class
    {
      Container.Register(Component.For<T>().Instance(instance).IsDefault());
    }

    public static IJob GetJob()
    {
      return Container.Resolve<IJob>();
    }

    public static IJobLogger GetLogger()
    {
      return Container.Resolve<IJobLogger>();
    }

    public static IUAFIProcess GetProcess()
    {
      return Container.Resolve<IUAFIProcess>();
    }

    public static IUAFICommand GetCommand()
    {
      return Container.Resolve<IUAFICommand>();
    }

    public static IUAFICommandFactory GetCommandFactory()
    {
      return Container.Resolve<IUAFICommandFactory>();
    }

    public static IUAFIResponse GetResponse()
    {
      return Container.Resolve<IUAFIResponse>();
    }

    public static IUAFIResponseParser GetResponseParser()
    {
      return Container.Resolve<IUAFIResponseParser>();
    }

    public static IX400MessageParser GetMessageParser()
    {
      return Container.Resolve<IX400MessageParser>();
    }

    public static IFileManager GetFileManager()
    {
      return Container.Resolve<IFileManager>();
    }

    public static IX400MessageRouter GetMessageRouter()
    {
      return Container.Resolve<IX400MessageRouter>();
    }

    public static IX400Message GetMessage()
    {
      return Container.Resolve<IX400Message>();
    }

    public static IX400MessagePart GetMessagePart()
    {
      return Container.Resolve<IX400MessagePart>();
    }

    public static IX400Address GetAddress()
    {
      return Container.Resolve<IX400Address>();
    }

    public static IX400AddressParser GetAddressParser()
    {
      return Container.Resolve<IX400AddressParser>();
    }

    /// <summary>
    /// Resolves the same IX400Address service as GetAddress.
    /// </summary>
    public static IX400Address GetX400Address()
    {
      return Container.Resolve<IX400Address>();
    }

    public static IX400MessageRule GetMessageRule()
    {
      return Container.Resolve<IX400MessageRule>();
    }

    public static IConsoleProcess GetConsoleProcess()
    {
      return Container.Resolve<IConsoleProcess>();
    }

    /// <summary>
    /// Resolves by component name rather than by type alone; Castle throws
    /// ComponentNotFoundException when no component is registered under Type.
    /// </summary>
    public static IX400MessageProcessor GetMessageProcessor(string Type)
    {
      return Container.Resolve<IX400MessageProcessor>(Type);
    }

    /// <summary>
    /// Same keyed lookup as GetMessageProcessor, here for matchers.
    /// </summary>
    public static IX400MessageMatcher GetMessageMatcher(string Type)
    {
      return Container.Resolve<IX400MessageMatcher>(Type);
    }

    public static IX400AddressComparer GetAddressComparer()
    {
      return Container.Resolve<IX400AddressComparer>();
    }

    /// <summary>
    /// The anonymous object's property names are matched to the implementation's constructor
    /// parameter names, so both sides must keep xmlFilePath, keyNameSpace and uriNameSpace spelled
    /// alike.
    /// </summary>
    public static IXmlWrapper GetXmlWrapper(string XmlFile, string nsKey, string nameSpace)
    {
      return Container.Resolve<IXmlWrapper>(Arguments.FromProperties(new { xmlFilePath = XmlFile, keyNameSpace = nsKey, uriNameSpace = nameSpace }));
    }

    public static IX400MessageCache GetMessageCache()
    {
      return Container.Resolve<IX400MessageCache>();
    }

    public static IContentType GetContentType()
    {
      return Container.Resolve<IContentType>();
    }

    public static IEDIFACTParser GetEDIFACTParser()
    {
      return Container.Resolve<IEDIFACTParser>();
    }

    public static IEDIFACTParserStream GetEDIFACTParserStream()
    {
      return Container.Resolve<IEDIFACTParserStream>();
    }

    public static IMailManager GetMailManager()
    {
      return Container.Resolve<IMailManager>();
    }

    public static IMailMessage GetMailMessage()
    {
      return Container.Resolve<IMailMessage>();
    }

    public static IMailAttachment GetMailAttachment()
    {
      return Container.Resolve<IMailAttachment>();
    }

    public static IRangeParser GetRangeParser()
    {
      return Container.Resolve<IRangeParser>();
    }

    public static IRange GetRange()
    {
      return Container.Resolve<IRange>();
    }
  }
}
