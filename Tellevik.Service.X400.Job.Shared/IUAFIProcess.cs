/*
 * Runs an IUAFICommand and returns the resulting IUAFIResponse.
 */
using Tellevik.Service.X400.Job.Shared.BO;
namespace Tellevik.Service.X400.Job.Shared
{
  public interface IUAFIProcess
  {
    IUAFIResponse Call(IUAFICommand Command);
  }
}
