/*
 * Holds a single command-line string, with no parsing or checks.
 */
using Tellevik.Service.X400.Job.Shared.BO;
using Tellevik.Service.X400.Job.Shared.Locator;

namespace Tellevik.Service.X400.Job.Impl.BO
{
    internal class UAFICommand : IUAFICommand
    {
        public string CommandLine
        {
            get;
            set;
        }
    }
}
