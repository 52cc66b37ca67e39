/*
 * Processors act on a message through Process and take string settings through Config;
 * ProcessorType holds three name constants: CopyEDIFACT, Archive and SendMail.
 */
using Tellevik.Service.X400.Job.Shared.BO;
namespace Tellevik.Service.X400.Job.Shared.Processor
{
  public interface IX400MessageProcessor
  {
    void Process(IX400Message Message);

    void Config(string Key, string Value);
  }

  public static class ProcessorType
  {
    public const string CopyEDIFACT = "CopyEDIFACT";

    public const string Archive = "Archive";

    public const string SendMail = "SendMail";
  }
}
