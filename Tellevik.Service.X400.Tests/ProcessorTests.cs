/*
 * Runs each message processor on one fetched message behind a static rule that always matches,
 * then checks what the processor leaves behind. The checks cover the EDIFACT copy, the archived
 * parts and head, the mail and its attachments, the temporary files after a refused send, and the
 * error raised by an unknown setting key. The Exec helper bundles the common setup, message drop
 * and successful job run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using Tellevik.Service.X400.Job.Shared.Locator;
using Xunit;
using static Tellevik.Service.X400.Tests.X400Fixture;

namespace Tellevik.Service.X400.Tests
{
    [Collection("X400")]
    public class ProcessorTests
    {
        private readonly X400Fixture fixture;

        public ProcessorTests(X400Fixture fixture)
        {
            this.fixture = fixture;
        }

        private void Exec(string processor, string setting)
        {
            fixture.Setup(Rule("Static", Setting("Match", "true"), processor, setting));
            fixture.Drop("M1");
            Assert.Equal(0, JobLocator.GetJob().Exec());
        }

        [Fact]
        public void CopyEDIFACTWritesOnlyTheEdifactPartsNamedBySubType()
        {
            Exec("CopyEDIFACT", Setting("Directory", "Output"));

            // Only the EDIFACT part is copied, named from its INVOIC subtype and ending in .EDI;
            // the plain part is left out.
            var copy = Assert.Single(Directory.GetFiles(fixture.Output));
            Assert.StartsWith("INVOIC_", Path.GetFileName(copy));
            Assert.EndsWith(".EDI", copy);
            Assert.Equal(Edifact, File.ReadAllText(copy));
        }

        [Fact]
        public void ArchiveWritesEachPartAndAHeadListingTheirContentTypes()
        {
            Exec("Archive", Setting("Directory", "Output"));

            Assert.Equal(new[] { Edifact, Plain }, fixture.OutputFiles("*_Part?.bin").Select(File.ReadAllText));
            var head = File.ReadAllText(Assert.Single(fixture.OutputFiles("*_Head.txt")));
            Assert.Contains("Subject        : Invoice 4711", head);
            // Head lines are joined by CRLF, so each part's type and length lines must sit next to
            // each other.
            Assert.Contains("MessagePart0-ContentType   : application/edifact\r\nMessagePart0-ContentLength : " + Edifact.Length, head);
            Assert.Contains("MessagePart1-ContentType   : unknown\r\nMessagePart1-ContentLength : " + Plain.Length, head);
        }

        [Fact]
        public void SendMailDeliversOneMailWithEachPartAttachedUnderItsEntryName()
        {
            Exec("SendMail", Setting("Recipient", "edi@localhost"));

            var mail = Assert.Single(fixture.Mails());
            Assert.Contains("To: edi@localhost", mail);
            Assert.Contains("Subject: [Test] [" + Environment.MachineName + "] - New X.400 Message - " + Originator, mail);
            Assert.Contains("MessagePart0-ContentType   : application/edifact", mail);
            Assert.Contains("MessagePart1-SubType   : unknown", mail);
            // The EDIFACT attachment takes its subtype and part index as its name, and the unknown
            // part is named Part_ plus its index with a .bin ending.
            Assert.Contains("name=INVOIC_0.EDI", mail);
            Assert.Contains("name=Part_1.bin", mail);
            Assert.Contains(Convert.ToBase64String(Encoding.ASCII.GetBytes(Plain)), mail);
        }

        [Fact]
        public void SendMailThatTheServerRefusesReleasesTheAttachedFiles()
        {
            fixture.Setup(Rule("Static", Setting("Match", "true"), "SendMail", Setting("Recipient", "edi@localhost")));
            var config = Path.Combine(fixture.Root, "Config.xml");
            File.WriteAllText(config, File.ReadAllText(config).Replace("127.0.0.1", "127.0.0.2"));
            fixture.Drop("M1");

            Assert.Throws<SmtpException>(() => JobLocator.GetJob().Exec());

            var attached = Directory.GetFiles(fixture.Work, "tmp*");
            Assert.Equal(2, attached.Length);
            // Opening each temporary file for exclusive write throws if the processor still holds
            // it open, so this loop checks that the attachment streams were released despite the
            // exception.
            foreach (var file in attached)
                File.Open(file, FileMode.Open, FileAccess.Write, FileShare.None).Dispose();
        }

        [Fact]
        public void ProcessorWithAnUnknownKeyFailsWhenTheRulesAreRead()
        {
            // Folder is not a key the Archive processor knows, and the error only surfaces as a
            // KeyNotFoundException when the router reads the rules.
            fixture.Setup(Rule("Static", Setting("Match", "true"), "Archive", Setting("Folder", "Output")));
            var message = fixture.Fetch("M1");

            Assert.Throws<KeyNotFoundException>(() => JobLocator.GetMessageRouter().Route(message));
        }
    }
}
