/*
 * Expands a cron-style pattern into integers: comma-separated parts, each a single value or an
 * inclusive from-to range with an optional /step.
 */
using Tellevik.Service.X400.Job.Shared.BO;
using Tellevik.Service.X400.Job.Shared.Locator;
using Tellevik.Service.X400.Job.Shared.Parser;
using System;

namespace Tellevik.Service.X400.Job.Impl.Parser
{
    class RangeParser : IRangeParser
    {

        public IRange Parse(String pattern)
        {
            if (String.IsNullOrWhiteSpace(pattern)) throw new ArgumentNullException("pattern");

            IRange range = JobLocator.GetRange();

            foreach(var Part in pattern.Split(','))
            {
                var thePart = Part;
                var stepSize = 1;

                var stepIndex = thePart.IndexOf('/');
                // A slash counts as a step marker only after the first character, and the step
                // affects ranges only, so "5/2" adds just 5.
                if (stepIndex > 0)
                {
                    stepSize = int.Parse(thePart.Substring(stepIndex + 1));
                    thePart = thePart.Substring(0, stepIndex);
                }

                var fromto = thePart.IndexOf('-');

                if (fromto < 0)
                {
                    var val = int.Parse(thePart);
                    range.Values.Add(val);
                }
                else
                {
                    var from = int.Parse(thePart.Substring(0, fromto));
                    var to = int.Parse(thePart.Substring(fromto + 1));
                    // Example: "1,5-11/3" adds 1, then 5, 8 and 11; a range whose from is above
                    // its to adds nothing.
                    for (int val = from; val <= to; val += stepSize) range.Values.Add(val);
                }
            }

            return range;
        }

    }
}
