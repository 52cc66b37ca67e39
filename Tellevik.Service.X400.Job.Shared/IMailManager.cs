/*
 * Single-method contract that sends an IMailMessage.
 */
using Tellevik.Service.X400.Job.Shared.BO;
namespace Tellevik.Service.X400.Job.Shared
{
  public interface IMailManager
  {
    void Send(IMailMessage Message);
  }
}
