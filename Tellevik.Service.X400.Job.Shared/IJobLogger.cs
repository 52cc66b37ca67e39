/*
 * Info and error logging, each taking a format string and arguments.
 */
namespace Tellevik.Service.X400.Job.Shared
{
  public interface IJobLogger
  {
    void Info(string format, params object[] args);
    void Error(string format, params object[] args);
  }
}
