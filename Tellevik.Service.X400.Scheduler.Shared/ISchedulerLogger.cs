/*
 * Logging contract with info and error levels, each taking format arguments.
 */
namespace Tellevik.Service.X400.Scheduler.Shared
{
    public interface ISchedulerLogger
    {
        void Info(string format, params object[] args);
        void Error(string format, params object[] args);
    }
}
