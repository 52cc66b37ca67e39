/*
 * Exposes the list of message rules, each pairing a matcher with a processor.
 */
using System.Collections.Generic;
namespace Tellevik.Service.X400.Job.Shared.BO
{
  public interface IJobRuleConfiguration
  {
    IList<IX400MessageRule> MessageRules { get; }
  }
}
