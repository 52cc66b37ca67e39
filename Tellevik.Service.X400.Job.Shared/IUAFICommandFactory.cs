/*
 * Produces a ready IUAFICommand through CreateFetchAllCommand.
 */
using Tellevik.Service.X400.Job.Shared.BO;
namespace Tellevik.Service.X400.Job.Shared
{
  public interface IUAFICommandFactory
  {
    IUAFICommand CreateFetchAllCommand();
  }
}
