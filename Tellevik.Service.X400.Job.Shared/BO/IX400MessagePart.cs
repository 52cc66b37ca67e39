/*
 * One message part: its content type, a length and the raw content bytes.
 */
namespace Tellevik.Service.X400.Job.Shared.BO
{
  public interface IX400MessagePart
  {
    IContentType ContentType { get; set; }

    long ContentLength { get; set; }

    byte[] Content { get; set; }
  }
}
