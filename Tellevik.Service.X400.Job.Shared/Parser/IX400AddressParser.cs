/*
 * Parses an address string into an IX400Address.
 */
using Tellevik.Service.X400.Job.Shared.BO;
namespace Tellevik.Service.X400.Job.Shared.Parser
{
  public interface IX400AddressParser
  {
    IX400Address Parse(string address);
  }
}
