/*
 * Describes a mail attachment as a name and a file path.
 */
namespace Tellevik.Service.X400.Job.Shared.BO
{
  public interface IMailAttachment
  {
    string Name { get; set; }

    string FilePath { get; set; }
  }
}
