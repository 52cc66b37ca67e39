/*
 * Holds a MIME type and its subtype as two plain settable strings, with no checks.
 */
using Tellevik.Service.X400.Job.Shared.BO;

namespace Tellevik.Service.X400.Job.Impl.BO
{
    internal class ContentType : IContentType
    {
        public string MIMEType
        {
            get;
            set;
        }

        public string SubType
        {
            get;
            set;
        }
    }
}
