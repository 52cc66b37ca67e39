/*
 * Declares a content type as a MIME type string plus a subtype string.
 */
namespace Tellevik.Service.X400.Job.Shared.BO
{
  public interface IContentType
  {
    string MIMEType { get; set; }

    string SubType { get; set; }
  }
}
