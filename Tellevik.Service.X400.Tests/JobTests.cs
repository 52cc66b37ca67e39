/*
 * Drives the X.400 job end to end through the fixture. The tests cover the scheduler's hour and
 * minute ranges, fetching every waiting message, header parsing, the cache that stops a message
 * from being routed twice, originator matching, and how a failing message is handled. Each test
 * calls fixture.Setup first, which writes fresh config and rules and resets the locators, so the
 * job and scheduler fetched afterwards read only that test's files. Mails come from the shared
 * SMTP server, and each Mails call drains them.
 */
using System;
using System.IO;
using System.Linq;
using Tellevik.Service.X400.Job.Shared.Locator;
using Tellevik.Service.X400.Scheduler.Shared;
using Tellevik.Service.X400.Scheduler.Shared.Locator;
using Xunit;
using static Tellevik.Service.X400.Tests.X400Fixture;

namespace Tellevik.Service.X400.Tests
{
    [Collection("X400")]
    public class JobTests
    {
        private readonly X400Fixture fixture;

        /// <summary>
        /// One rule whose static matcher always matches and whose Archive processor writes into the
        /// Output folder, so every routed message leaves a _Head.txt file there.
        /// </summary>
        private static readonly string ArchiveAll = Rule("Static", Setting("Match", "true"), "Archive", Setting("Directory", "Output"));

        public JobTests(X400Fixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// A job that matches every minute and always returns 1, counting its runs so the test can
        /// see that the scheduler stops calling it once it is disabled.
        /// </summary>
        private class FailingJob : IJob
        {
            public int Runs;
            public string Name { get { return "Failing"; } }
            public bool Disabled { get; set; }
            public bool Match(int hour, int min) { return true; }
            public int Exec() { Runs++; return 1; }
        }

        [Fact]
        public void ScheduleRunsTheJobInsideTheConfiguredRangesAndDisablesAJobReturningPositive()
        {
            // Hours 6 and 18, minutes 0 to 59 in steps of 5: 07:05 lies outside the hours and
            // 06:07 outside the minute steps, so neither step may run the X.400 job, while 18:10
            // is inside both.
            fixture.Setup(ArchiveAll, "6,18", "0-59/5");
            var scheduler = SchedulerLocator.GetScheduler();
            var failing = new FailingJob();
            scheduler.Jobs.Add(JobLocator.GetJob());
            scheduler.Jobs.Add(failing);

            scheduler.Step(new DateTime(2026, 12, 14, 7, 5, 0));
            scheduler.Step(new DateTime(2026, 12, 14, 6, 7, 0));
            // Response.txt in the working folder serves here as the sign that the X.400 job ran.
            Assert.False(File.Exists(Path.Combine(fixture.Work, "Response.txt")));

            scheduler.Step(new DateTime(2026, 12, 14, 18, 10, 0));
            Assert.True(File.Exists(Path.Combine(fixture.Work, "Response.txt")));
            // Setup pointed MONO_EVENTLOG_TYPE at Root/EventLog, so event log entries land as
            // files there; all of them are read and joined for the text checks.
            var eventLog = string.Join("\n", Directory.GetFiles(Path.Combine(fixture.Root, "EventLog"), "*", SearchOption.AllDirectories).Select(File.ReadAllText));
            Assert.Contains("Starting job X.400", eventLog);
            Assert.Contains("Disabling job Failing, return code was 1", eventLog);

            // Runs stays at 1 across all four steps, so the failing job ran exactly once before
            // the scheduler disabled it.
            scheduler.Step(new DateTime(2026, 12, 14, 18, 11, 0));
            Assert.True(failing.Disabled);
            Assert.Equal(1, failing.Runs);
        }

        [Fact]
        public void FetchTakesEveryWaitingMessageAndAFailedLogonIsMailed()
        {
            fixture.Setup(ArchiveAll);
            // With an empty mailbox the job returns 0 and sends no error mail.
            Assert.Equal(0, JobLocator.GetJob().Exec());
            Assert.Empty(fixture.Mails());

            fixture.Drop("M1");
            fixture.Drop("M2");
            Assert.Equal(0, JobLocator.GetJob().Exec());
            // A single FETCH : all command takes both messages at once.
            Assert.Equal("FETCH : all", File.ReadAllText(Path.Combine(fixture.Work, "Command.txt")).Trim());
            // Cache.txt lists the fetched ids one per line in order, and only the password file is
            // left in the mailbox once both messages are fetched.
            Assert.Equal(new[] { "M1", "M2" }, File.ReadAllLines(Path.Combine(fixture.Work, "Cache.txt")));
            Assert.Equal(new[] { "password" }, Directory.GetFiles(fixture.Mailbox).Select(Path.GetFileName));
            Assert.Equal(2, fixture.OutputFiles("*_Head.txt").Length);

            // Rewriting the password file makes it differ from the secret in Config.xml, so the
            // logon fails, Exec returns -1 and one error mail goes to the ErrorRecipient.
            File.WriteAllText(Path.Combine(fixture.Mailbox, "password"), "other");
            Assert.Equal(-1, JobLocator.GetJob().Exec());
            Assert.Contains("ERROR", File.ReadAllText(Path.Combine(fixture.Work, "LogFile.txt")));
            var mail = Assert.Single(fixture.Mails());
            Assert.Contains("To: x400-errors@localhost", mail);
            Assert.Contains("Logon TELLEVIK (FAILED)", mail);
        }

        [Fact]
        public void ParseReadsTheHeaderAndProbesEachPart()
        {
            fixture.Setup(ArchiveAll);
            var message = fixture.Fetch("M1");

            Assert.Equal("M1", message.Id);
            Assert.Equal("Invoice 4711", message.Subject);
            Assert.Equal(Originator, message.P2Originator.ToString());
            Assert.Equal(Originator, message.P7Originator.ToString());
            // The header times end in Z and are UTC, so converting the parsed values back to UTC
            // keeps the check independent of the local time zone.
            Assert.Equal(new DateTime(2026, 12, 14, 12, 0, 0, DateTimeKind.Utc), message.CreationTime.ToUniversalTime());
            Assert.Equal(new DateTime(2026, 12, 14, 12, 1, 0, DateTimeKind.Utc), message.SubmissionTime.ToUniversalTime());
            // Parts come back in file order, .001 then .002, each probed for its type; their byte
            // lengths equal the string lengths because both samples are ASCII.
            Assert.Equal(new[] { "INVOIC", "unknown" }, message.MessageParts.Select(p => p.ContentType.SubType));
            Assert.Equal(new long[] { Edifact.Length, Plain.Length }, message.MessageParts.Select(p => p.ContentLength));
        }

        [Fact]
        public void MessageAlreadyInTheCacheIsNotRoutedAgain()
        {
            fixture.Setup(ArchiveAll);
            // Seeding the cache with M1 before dropping it means only M2 is archived, while the
            // cache still ends with both ids, M1 kept and M2 appended.
            File.WriteAllLines(Path.Combine(fixture.Work, "Cache.txt"), new[] { "M1" });
            fixture.Drop("M1");
            fixture.Drop("M2");

            Assert.Equal(0, JobLocator.GetJob().Exec());

            Assert.Single(fixture.OutputFiles("*_Head.txt"));
            Assert.Equal(new[] { "M1", "M2" }, File.ReadAllLines(Path.Combine(fixture.Work, "Cache.txt")));
        }

        [Fact]
        public void AddressMatcherRoutesOnlyMessagesFromTheConfiguredOriginator()
        {
            // The configured address differs from the fixture's originator only in letter case,
            // while M1's originator has another given name; only M2's head is written, so the
            // match ignores case but still rejects the different name.
            fixture.Setup(Rule("Address", Setting("Address", "g=ANNA;s=berg;o=SENDER;c=DE"), "Archive", Setting("Directory", "Output")));
            fixture.Drop("M1", "G=Otto;S=Berg;O=Sender;C=de");
            fixture.Drop("M2");

            Assert.Equal(0, JobLocator.GetJob().Exec());

            var head = Assert.Single(fixture.OutputFiles("*_Head.txt"));
            Assert.Contains("P2Originator   : " + Originator, File.ReadAllText(head));
        }

        [Fact]
        public void MessageThatFailsIsLoggedAndMailedWhileTheNextIsProcessed()
        {
            fixture.Setup(ArchiveAll);
            // An unparseable creation time makes M1 fail with a FormatException; the job logs it,
            // mails it to the error recipient, still archives M2 and returns 0.
            fixture.Drop("M1", creationTime: "not a time");
            fixture.Drop("M2");

            Assert.Equal(0, JobLocator.GetJob().Exec());

            Assert.Contains("ERROR", File.ReadAllText(Path.Combine(fixture.Work, "LogFile.txt")));
            var mail = Assert.Single(fixture.Mails());
            Assert.Contains("To: x400-errors@localhost", mail);
            Assert.Contains("FormatException", mail);
            Assert.Single(fixture.OutputFiles("*_Head.txt"));
        }
    }
}
