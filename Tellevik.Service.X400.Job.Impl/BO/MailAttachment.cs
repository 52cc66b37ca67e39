/*
 * Describes a mail attachment by a name and a file path, both plain settable strings with no
 * checks.
 */
using Tellevik.Service.X400.Job.Shared.BO;

namespace Tellevik.Service.X400.Job.Impl.BO
{
    internal class MailAttachment : IMailAttachment
    {
        public string Name
        {
            get;
            set;
        }

        public string FilePath
        {
            get;
            set;
        }
    }
}
