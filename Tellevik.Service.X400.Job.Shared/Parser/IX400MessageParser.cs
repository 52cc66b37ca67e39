/*
 * Builds one IX400Message from a list of file names.
 */
using Tellevik.Service.X400.Job.Shared.BO;
using System.Collections.Generic;
namespace Tellevik.Service.X400.Job.Shared.Parser
{
  public interface IX400MessageParser
  {
    IX400Message Parse(IList<string> FileNames);
  }
}
