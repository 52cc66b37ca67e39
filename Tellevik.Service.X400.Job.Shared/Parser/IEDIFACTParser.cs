/*
 * Parses an EDIFACT message string into a content type.
 */
using Tellevik.Service.X400.Job.Shared.BO;
namespace Tellevik.Service.X400.Job.Shared.Parser
{
  public interface IEDIFACTParser
  {
    IContentType Parse(string Message);
  }
}
