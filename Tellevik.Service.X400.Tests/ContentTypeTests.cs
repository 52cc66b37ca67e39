/*
 * Checks the file manager's content probe on raw ASCII bytes: the EDIFACT sample must come back as
 * application/edifact with message type INVOIC, and the plain sentence as unknown in both fields.
 */
using System.Text;
using Tellevik.Service.X400.Job.Shared.Locator;
using Xunit;
using static Tellevik.Service.X400.Tests.X400Fixture;

namespace Tellevik.Service.X400.Tests
{
    [Collection("X400")]
    public class ContentTypeTests
    {
        [Fact]
        public void EdifactInterchangeIsProbedWithItsMessageTypeAndPlainTextAsUnknown()
        {
            var edifact = JobLocator.GetFileManager().ProbeContentType(Encoding.ASCII.GetBytes(Edifact));
            Assert.Equal("application/edifact", edifact.MIMEType);
            Assert.Equal("INVOIC", edifact.SubType);

            var plain = JobLocator.GetFileManager().ProbeContentType(Encoding.ASCII.GetBytes(Plain));
            Assert.Equal("unknown", plain.MIMEType);
            Assert.Equal("unknown", plain.SubType);
        }
    }
}
