/*
 * Contract for a named job with a settable disable flag, an hour-and-minute match test, and an
 * integer-returning execution.
 */
namespace Tellevik.Service.X400.Scheduler.Shared
{
    using System;

    public interface IJob
    {
        String Name
        {
            get;
        }
        Boolean Disabled
        {
            get;
            set;
        }
        Boolean Match(Int32 hour, Int32 min);
        Int32 Exec();
    }
}
