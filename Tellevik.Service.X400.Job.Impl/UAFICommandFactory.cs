/*
 * Creates the command that asks the UAFI program to fetch all waiting messages, using a command
 * object from JobLocator.
 */
using Tellevik.Service.X400.Job.Shared;
using Tellevik.Service.X400.Job.Shared.BO;
using Tellevik.Service.X400.Job.Shared.Locator;

namespace Tellevik.Service.X400.Job.Impl
{
    internal class UAFICommandFactory : IUAFICommandFactory
    {
        public IUAFICommand CreateFetchAllCommand()
        {

            var command = JobLocator.GetCommand();

            command.CommandLine = "FETCH : all";

            return command;
        }
    }
}
