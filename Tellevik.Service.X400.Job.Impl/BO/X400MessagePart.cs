/*
 * Holds one content part: its content type, a stated length and the raw bytes.
 */
using Tellevik.Service.X400.Job.Shared.BO;

namespace Tellevik.Service.X400.Job.Impl.BO
{
    internal class X400MessagePart : IX400MessagePart
    {
        public IContentType ContentType
        {
            get;
            set;
        }

        /// <summary>
        /// Stored apart from Content, and nothing here keeps it equal to Content.Length.
        /// </summary>
        public long ContentLength
        {
            get;
            set;
        }

        public byte[] Content
        {
            get;
            set;
        }
    }
}
