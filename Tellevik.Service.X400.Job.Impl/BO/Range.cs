/*
 * Integer values behind IRange. The list starts empty, and the private setter stops callers from
 * replacing the list itself.
 */
using Tellevik.Service.X400.Job.Shared.BO;
using System.Collections.Generic;

namespace Tellevik.Service.X400.Job.Impl.BO
{
    internal class Range : IRange
    {
        public Range()
        {
            Values = new List<int>();
        }

        public IList<int> Values
        {
            get;
            private set;
        }
    }
}
