/*
 * Contract for a scheduler holding a job list and a settable ShouldRun flag, with Run and Step
 * methods; Step takes the current time as an argument.
 */
namespace Tellevik.Service.X400.Scheduler.Shared
{
    using System;
    using System.Collections.Generic;

    public interface IScheduler
    {
        Boolean ShouldRun
        {
            get;
            set;
        }
        IList<IJob> Jobs
        {
            get;
        }

        void Run();
        void Step(DateTime current);
    }
}
