using Tellevik.Service.X400.Job.Shared.Locator;
using Tellevik.Service.X400.Scheduler.Shared.Locator;

namespace Tellevik.Service.X400
{
    /// <summary>
    /// Starts the scheduler with the X.400 job and runs its loop until the process is stopped.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            var scheduler = SchedulerLocator.GetScheduler();
            scheduler.Jobs.Add(JobLocator.GetJob());
            scheduler.Run();
        }
    }
}
