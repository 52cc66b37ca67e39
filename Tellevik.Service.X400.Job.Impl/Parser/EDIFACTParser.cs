/*
 * Recognises UN/EDIFACT text by its UNA header, takes the three separators from fixed positions in
 * it and writes every segment to an EDIFACT parser stream. It returns a content type with the
 * EDIFACT MIME type and the message type the stream reports, and returns null for text that does
 * not start with UNA.
 */
using System;
using System.Collections.Generic;
using Tellevik.Service.X400.Job.Shared;
using Tellevik.Service.X400.Job.Shared.BO;
using Tellevik.Service.X400.Job.Shared.Locator;
using Tellevik.Service.X400.Job.Shared.Parser;

namespace Tellevik.Service.X400.Job.Impl.Parser
{
    class EDIFACTParser : IEDIFACTParser
    {
        public IContentType Parse(String Message)
        {
            if (Message == null) throw new ArgumentNullException("Message");
            
            // UNA:+.? 'UN/EDIFACT'
            if (!Message.StartsWith("UNA")) return null;
            if (Message.Length < 9) return null;

            var ComponentSeparator = Message[3];
            var DataElementSeparator = Message[4];
            var SegmentTerminator = Message[8];

            // Contenttype
            IContentType contenttype = JobLocator.GetContentType();
            contenttype.MIMEType = Constants.ContentTypeEdifact;
            contenttype.SubType = "UNKNOWN";
            using (IEDIFACTParserStream stream = JobLocator.GetEDIFACTParserStream())
            {
                // Each segment is split into a tag and its data elements, and each element into
                // components: with the sample separators, "UNH+1+INVOIC:D" gives tag "UNH" and
                // data [["1"], ["INVOIC","D"]].
                foreach (String Line in Message.Split(SegmentTerminator))
                {
                    String[] Parts = Line.Split(DataElementSeparator);
                    var Data = new List<String[]>();
                    for (int i = 1; i < Parts.Length; i++)
                    {
                        Data.Add(Parts[i].Split(ComponentSeparator));
                    }
                    stream.Write(Parts[0], Data);
                }
                // The subtype is read after all segments are written and before the stream is
                // disposed, replacing the "UNKNOWN" default.
                contenttype.SubType = stream.MessageType;
            }

            return contenttype;
        }

    }


}
