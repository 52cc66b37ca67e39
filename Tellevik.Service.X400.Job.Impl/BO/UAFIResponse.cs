/*
 * Carries a success flag, a status text and a list of messages.
 */
using Tellevik.Service.X400.Job.Shared;
using System.Collections.Generic;

namespace Tellevik.Service.X400.Job.Impl.BO
{
    internal class UAFIResponse : IUAFIResponse
    {
        public bool Success
        {
            get;
            set;
        }

        public string StatusText
        {
            get;
            set;
        }

        /// <summary>
        /// This list is not set up here, so it stays null until a caller assigns one.
        /// </summary>
        public IList<string> Messages
        {
            get;
            set;
        }
    }
}
