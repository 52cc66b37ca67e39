/*
 * X.400 message with an id, P2 and P7 originator addresses, a subject, two timestamps and a
 * settable part list, returned by IX400MessageParser.
 */
using System;
using System.Collections.Generic;
namespace Tellevik.Service.X400.Job.Shared.BO
{
  public interface IX400Message
  {
    string Id { get; set; }

    IX400Address P2Originator { get; set; }

    IX400Address P7Originator { get; set; }

    string Subject { get; set; }

    DateTime CreationTime { get; set; }

    DateTime SubmissionTime { get; set; }

    IList<IX400MessagePart> MessageParts { get; set; }
  }
}
