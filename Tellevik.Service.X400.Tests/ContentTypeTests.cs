using System.Text;
using Tellevik.Service.X400.Job.Shared.Locator;
using Xunit;

namespace Tellevik.Service.X400.Tests
{
    [Collection("X400")]
    public class ContentTypeTests
    {
        [Fact]
        public void EdifactInterchangeIsProbedWithItsMessageType()
        {
            var text = "UNA:+.? '\r\nUNB+UNOC:3+SENDER+RECEIVER+240131:1230+1'\r\nUNH+1+INVOIC:D:96A:UN'\r\nBGM+380+4711+9'\r\nUNT+3+1'\r\nUNZ+1+1'\r\n";
            var contentType = JobLocator.GetFileManager().ProbeContentType(Encoding.ASCII.GetBytes(text));
            Assert.Equal("application/edifact", contentType.MIMEType);
            Assert.Equal("INVOIC", contentType.SubType);
            var plain = JobLocator.GetFileManager().ProbeContentType(Encoding.ASCII.GetBytes("Hello"));
            Assert.Equal("unknown", plain.MIMEType);
            Assert.Equal("unknown", plain.SubType);
        }
    }
}
