/*
 * Decides whether two X.400 addresses count as equal.
 */
using Tellevik.Service.X400.Job.Shared.BO;
namespace Tellevik.Service.X400.Job.Shared.Comparer
{
  public interface IX400AddressComparer
  {
    bool AreEqual(IX400Address AddressA, IX400Address AddressB);
  }
}
