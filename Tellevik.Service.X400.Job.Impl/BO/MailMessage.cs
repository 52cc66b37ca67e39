/*
 * Carries the data of an outgoing mail: recipient and attachment lists plus body and subject
 * strings.
 */
using Tellevik.Service.X400.Job.Shared.BO;
using System.Collections.Generic;

namespace Tellevik.Service.X400.Job.Impl.BO
{
    internal class MailMessage : IMailMessage
    {
        /// <summary>
        /// Both lists start empty, so callers can add items right away without a null check.
        /// </summary>
        public MailMessage()
        {
            Recipients = new List<string>();
            Attachments = new List<IMailAttachment>();
        }

        /// <summary>
        /// The setter is private, so callers add to the list instead of replacing it.
        /// </summary>
        public IList<string> Recipients
        {
            get;
            private set;
        }

        public IList<IMailAttachment> Attachments
        {
            get;
            private set;
        }

        public string Body
        {
            get;
            set;
        }

        public string SubjectDetail
        {
            get;
            set;
        }

        public string SubjectType
        {
            get;
            set;
        }
    }
}
