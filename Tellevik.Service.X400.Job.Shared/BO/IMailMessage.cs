/*
 * Mail message with getter-only recipient and attachment lists, filled in place, plus a settable
 * body and two subject strings.
 */
using System.Collections.Generic;
namespace Tellevik.Service.X400.Job.Shared.BO
{
  public interface IMailMessage
  {
    IList<string> Recipients { get; }

    IList<IMailAttachment> Attachments { get; }

    string Body { get; set; }

    string SubjectDetail { get; set; }

    string SubjectType { get; set; }
  }
}
