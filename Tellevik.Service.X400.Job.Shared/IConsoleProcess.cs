/*
 * Runs a command in a working directory, filling caller-supplied output and error lists.
 */
using System.Collections.Generic;
namespace Tellevik.Service.X400.Job.Shared
{
  public interface IConsoleProcess
  {
    int Call(string Command, string Arguments, string WorkingDirectory, IList<string> output, IList<string> error);
  }
}
