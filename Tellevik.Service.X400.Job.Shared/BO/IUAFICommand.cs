/*
 * Wraps one command line string that IUAFIProcess.Call receives inside an IUAFICommand.
 */
namespace Tellevik.Service.X400.Job.Shared.BO
{
  public interface IUAFICommand
  {
    string CommandLine { get; set; }
  }
}
