/*
 * Starts one SMTP server process shared by every test in the X400 collection. For each test, it
 * builds a fresh temporary root holding Config.xml, Rules.xml and the working, mailbox and output
 * folders. Setup makes that root the current directory, points the Mono event log into it and
 * resets both locators, so the next job, scheduler or parser they hand out reads the new files.
 * Tests then drop header and part files into the mailbox, run the job, and inspect the output
 * folder and the mails the server writes to its own temporary directory. Dispose stops the server
 * once the collection is done.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Tellevik.Service.X400.Job.Shared.BO;
using Tellevik.Service.X400.Job.Shared.Locator;
using Tellevik.Service.X400.Scheduler.Shared.Locator;
using Xunit;

namespace Tellevik.Service.X400.Tests
{
    /// <summary>
    /// Ties every class marked with Collection X400 to one shared fixture, so those classes share a
    /// single SMTP server and xUnit does not run them in parallel.
    /// </summary>
    [CollectionDefinition("X400")]
    public class X400Collection : ICollectionFixture<X400Fixture>
    {
    }

    /// <summary>
    /// Runs the real SMTP server (aiosmtpd) on the loopback port that App.config names, and lays
    /// out a fresh Config.xml, Rules.xml, working folder and mailbox for each test, which the
    /// locators then read as the program does.
    /// </summary>
    public class X400Fixture : IDisposable
    {
        public const string Originator = "G=Anna;S=Berg;O=Sender;C=de";
        /// <summary>
        /// The UNH segment names INVOIC, which is the subtype the probe is expected to report for
        /// this sample.
        /// </summary>
        public const string Edifact = "UNA:+.? '\r\nUNB+UNOC:3+SENDER+RECEIVER+261214:1200+1'\r\nUNH+1+INVOIC:D:96A:UN'\r\nBGM+380+4711+9'\r\nUNT+3+1'\r\nUNZ+1+1'\r\n";
        public const string Plain = "Please find the invoice attached.";

        private readonly Process smtpServer;
        /// <summary>
        /// The server's Mailbox handler writes each received mail as a file under the new subfolder
        /// of this directory, which Mails reads.
        /// </summary>
        private readonly string mailDirectory = Path.Combine(Path.GetTempPath(), "x400-tests-mail-" + Guid.NewGuid().ToString("N"));

        public string Root { get; private set; }
        public string Work { get { return Path.Combine(Root, "Work"); } }
        public string Mailbox { get { return Path.Combine(Root, "Mailbox", "TELLEVIK"); } }
        public string Output { get { return Path.Combine(Root, "Output"); } }

        public X400Fixture()
        {
            smtpServer = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m aiosmtpd -n -l 127.0.0.1:2526 -c aiosmtpd.handlers.Mailbox " + mailDirectory) { UseShellExecute = false });
            // Polls the port every 100 ms until the server accepts a connection; after 100 failed
            // tries the filter no longer catches, so the SocketException escapes the constructor.
            for (var tries = 0; ; tries++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", 2526)) break;
                }
                catch (SocketException) when (tries < 100)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Setup(string rules, string hours = "0-23", string minutes = "0-59")
        {
            // A new Guid on each call keeps every test's files apart from the others.
            Root = Path.Combine(Path.GetTempPath(), "x400-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Work);
            Directory.CreateDirectory(Mailbox);
            Directory.CreateDirectory(Output);
            // The password file holds secret plus a newline, matching the password in Config.xml,
            // so logons succeed until a test rewrites the file.
            File.WriteAllText(Path.Combine(Mailbox, "password"), "secret\n");
            // Hours and minutes default to the full ranges so every scheduler step passes the time
            // check; UAFIConfigPath is the parent of Mailbox, whose last folder is the mailbox
            // user TELLEVIK.
            File.WriteAllText(Path.Combine(Root, "Config.xml"), string.Format(
                "<Config xmlns=\"http://tellevik.de/Tellevik.Service.X400/Config\"><Hour>{0}</Hour><Minute>{1}</Minute>" +
                "<UAFIWorkingPath>{2}</UAFIWorkingPath><UAFICommandPath>{3}</UAFICommandPath><UAFIConfigPath>{4}</UAFIConfigPath>" +
                "<UAFIMailboxUser>TELLEVIK</UAFIMailboxUser><UAFIMailboxPassword>secret</UAFIMailboxPassword><SmtpServer>127.0.0.1</SmtpServer>" +
                "<MailSender>x400@localhost</MailSender><ErrorRecipient>x400-errors@localhost</ErrorRecipient><TestMode>true</TestMode></Config>",
                hours, minutes, Work, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "uafi"), Path.GetDirectoryName(Mailbox)));
            File.WriteAllText(Path.Combine(Root, "Rules.xml"), "<Rules xmlns=\"http://tellevik.de/Tellevik.Service.X400/Rules\">" + rules + "</Rules>");
            // The config and rules files are written to Root without a path being handed on, so
            // the current directory must point there before the locators are reset.
            Environment.CurrentDirectory = Root;
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(Root, "EventLog"));
            JobLocator.Reset();
            SchedulerLocator.Reset();
            // Reading the mails once here discards any left over from earlier tests, so each test
            // sees only its own.
            Mails();
        }

        public static string Rule(string matcher, string matcherSetting, string processor, string processorSetting)
        {
            return string.Format("<Rule><Matcher Type=\"{0}\">{1}</Matcher><Processor Type=\"{2}\">{3}</Processor></Rule>", matcher, matcherSetting, processor, processorSetting);
        }

        public static string Setting(string name, string value)
        {
            return string.Format("<Setting Name=\"{0}\">{1}</Setting>", name, value);
        }

        /// <summary>
        /// Drops a message into the mailbox: its header, an EDIFACT part and a plain part.
        /// </summary>
        public void Drop(string id, string originator = Originator, string creationTime = "261214120000Z")
        {
            // The header quotes MESSAGE_ID, SUBJECT and P2_ORIGINATOR but leaves P7_ORIGINATOR and
            // both times bare; the parts follow as id.001 and id.002.
            File.WriteAllLines(Path.Combine(Mailbox, id + ".hdr"), new[] {
                "MESSAGE_ID = \"" + id + "\"", "SUBJECT = \"Invoice 4711\"",
                "P2_ORIGINATOR = \"" + originator + "\"", "P7_ORIGINATOR = " + originator,
                "CREATION_TIME = " + creationTime, "SUBMISSION_TIME = 261214120100Z" });
            File.WriteAllText(Path.Combine(Mailbox, id + ".001"), Edifact);
            File.WriteAllText(Path.Combine(Mailbox, id + ".002"), Plain);
        }

        /// <summary>
        /// Drops a message, fetches it through the mailbox client and parses it, as the job does.
        /// </summary>
        public IX400Message Fetch(string id)
        {
            Drop(id);
            // Issues the fetch-all command, as the job's Command.txt shows, then parses only the
            // files the file manager lists for this id.
            JobLocator.GetProcess().Call(JobLocator.GetCommandFactory().CreateFetchAllCommand());
            return JobLocator.GetMessageParser().Parse(JobLocator.GetFileManager().ListFileNamesForMessageId(id));
        }

        public string[] OutputFiles(string pattern)
        {
            // Sorted by name so that, for example, Part0 comes before Part1 and tests can compare
            // the files in order.
            return Directory.GetFiles(Output, pattern).OrderBy(f => f).ToArray();
        }

        /// <summary>
        /// The mails the SMTP server received since the last call, as raw text.
        /// </summary>
        public IList<string> Mails()
        {
            var newMails = Path.Combine(mailDirectory, "new");
            if (!Directory.Exists(newMails))
                return new List<string>();
            var files = Directory.GetFiles(newMails);
            var mails = files.Select(File.ReadAllText).ToList();
            // Each file is deleted after being read, so the next call returns only mails received
            // in between.
            files.ToList().ForEach(File.Delete);
            return mails;
        }

        public void Dispose()
        {
            // Stops the shared server once, after the whole collection has run; WaitForExit
            // returns only after the process has ended.
            smtpServer.Kill();
            smtpServer.WaitForExit();
        }
    }
}
