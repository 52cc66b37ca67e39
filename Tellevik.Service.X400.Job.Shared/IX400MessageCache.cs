/*
 * Remembers messages: Contains tests membership and Add records one.
 */
using Tellevik.Service.X400.Job.Shared.BO;
namespace Tellevik.Service.X400.Job.Shared
{
  public interface IX400MessageCache
  {
    bool Contains(IX400Message Message);

    void Add(IX400Message Message);
  }
}
