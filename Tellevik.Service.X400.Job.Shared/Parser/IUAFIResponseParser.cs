/*
 * Builds an IUAFIResponse either from response lines or from a caught exception.
 */
using System.Collections.Generic;
namespace Tellevik.Service.X400.Job.Shared.Parser
{
  public interface IUAFIResponseParser
  {
    IUAFIResponse Parse(IList<string> Lines);

    IUAFIResponse ParseException(System.Exception ex);
  }
}
