/*
 * Holds one message: an id, two originator addresses, a subject, creation and submission times,
 * and a list of parts. All are plain settable properties.
 */
using System;
using System.Collections.Generic;
using Tellevik.Service.X400.Job.Shared.BO;

namespace Tellevik.Service.X400.Job.Impl.BO
{
    internal class X400Message: IX400Message
    {

        public string Id
        {
            get;
            set;
        }

        public IX400Address P2Originator
        {
            get;
            set;
        }

        public IX400Address P7Originator
        {
            get;
            set;
        }
         
        public string Subject
        {
            get;
            set;
        }

        public DateTime CreationTime
        {
            get;
            set;
        }

        public DateTime SubmissionTime
        {
            get;
            set;
        }

        /// <summary>
        /// Not set up here, so it is null until a caller assigns a list.
        /// </summary>
        public IList<IX400MessagePart> MessageParts
        {
            get;
            set;
        }
    }
}
