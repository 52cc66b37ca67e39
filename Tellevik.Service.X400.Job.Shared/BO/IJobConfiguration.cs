/*
 * Read-only job settings: Hour and Minute as IRange values, the UAFI working, command and config
 * paths and mailbox credentials, SMTP server, mail sender, error recipient and a test-mode flag.
 */
namespace Tellevik.Service.X400.Job.Shared.BO
{
  public interface IJobConfiguration
  {
    IRange Hour { get; }

    IRange Minute { get; }

    string UAFIWorkingPath { get; }

    string UAFICommandPath { get; }

    string UAFIConfigPath { get; }

    string UAFIMailboxPassword { get; }

    string UAFIMailboxUser { get; }

    string SmtpServer { get; }

    string MailSender { get; }

    bool TestMode { get; }

    string ErrorRecipient { get; }
  }
}
