using System;
using System.Collections.Generic;
using Tellevik.Service.X400.Job.Shared.Parser;

namespace Tellevik.Service.X400.Job.Impl.Parser
{
    /// <summary>
    /// Takes the segments of one interchange and decides the message type from its UNH segment,
    /// e.g. "UNH+1+INVOIC:D:96A:UN'" gives "INVOIC".
    /// </summary>
    class EDIFACTParserStream : IEDIFACTParserStream
    {
        public String MessageType
        {
            get;
            set;
        }

        public void Write(String head, List<String[]> tail)
        {
            // The tag may still carry the line break that followed the previous terminator.
            if (head.Trim().Equals("UNH") && tail.Count > 1)
            {
                MessageType = tail[1][0];
            }
        }

        public void Dispose()
        {
        }
    }
}
