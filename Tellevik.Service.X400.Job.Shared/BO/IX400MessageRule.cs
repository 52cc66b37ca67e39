/*
 * Pairs an IX400MessageMatcher, whose Match tests a message, with an IX400MessageProcessor that
 * processes one.
 */
using Tellevik.Service.X400.Job.Shared.Matcher;
using Tellevik.Service.X400.Job.Shared.Processor;
namespace Tellevik.Service.X400.Job.Shared.BO
{
  public interface IX400MessageRule
  {
    IX400MessageMatcher Matcher { get; set; }

    IX400MessageProcessor Processor { get; set; }
  }
}
