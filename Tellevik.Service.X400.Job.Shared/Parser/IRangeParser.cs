/*
 * Turns a pattern string into an IRange of integer values.
 */
using Tellevik.Service.X400.Job.Shared.BO;
namespace Tellevik.Service.X400.Job.Shared.Parser
{
  public interface IRangeParser
  {
    IRange Parse(string pattern);
  }
}
