/*
 * Holds a range as a list of integer values.
 */
using System.Collections.Generic;
namespace Tellevik.Service.X400.Job.Shared.BO
{
  public interface IRange
  {
    IList<int> Values { get; }
  }
}
