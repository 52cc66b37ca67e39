/*
 * Single entry point that routes one IX400Message.
 */
using Tellevik.Service.X400.Job.Shared.BO;
namespace Tellevik.Service.X400.Job.Shared
{
  public interface IX400MessageRouter
  {
    void Route(IX400Message Message);
  }
}
