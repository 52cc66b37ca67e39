/*
 * Pairs a message matcher with the processor to apply. Both are plain settable properties with no
 * null checks, and the type holds no logic of its own.
 */
using Tellevik.Service.X400.Job.Shared.BO;
using Tellevik.Service.X400.Job.Shared.Matcher;
using Tellevik.Service.X400.Job.Shared.Processor;

namespace Tellevik.Service.X400.Job.Impl.BO
{
    internal class X400MessageRule : IX400MessageRule
    {

        public IX400MessageMatcher Matcher
        {
            get;
            set;
        }

        public IX400MessageProcessor Processor
        {
            get;
            set;
        }
    }
}
