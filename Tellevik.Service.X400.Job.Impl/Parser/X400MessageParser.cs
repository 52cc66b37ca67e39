/*
 * Builds an X.400 message from the files of one fetched message: exactly one .hdr file supplies
 * the header fields and every other file becomes a message part. Header lines of the form KEY =
 * value are mapped by key, originators go through the injected address parser, and times use a
 * fixed format. Parts are read through the injected file manager, which also probes each part's
 * content type.
 */
using Tellevik.Service.X400.Job.Shared;
using Tellevik.Service.X400.Job.Shared.BO;
using Tellevik.Service.X400.Job.Shared.Locator;
using Tellevik.Service.X400.Job.Shared.Parser;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Tellevik.Service.X400.Job.Impl.Parser
{
    class X400MessageParser : IX400MessageParser
    {
        /// <summary>
        /// The quoted pattern is tried first so that its capture drops the surrounding quotes,
        /// which the plain pattern would keep; both need whitespace on each side of '='.
        /// </summary>
        private static Regex regexHeaderLineQuoted = new Regex(@"^([A-Za-z0-9_]+)\s+=\s+""(.*)""$");
        private static Regex regexHeaderLine = new Regex(@"^([A-Za-z0-9_]+)\s+=\s+(.*)$");

        /// <summary>
        /// Two-digit year, then month, day, hours, minutes and seconds, then Z; a value of another
        /// shape throws FormatException.
        /// </summary>
        private static String dateFormat = "yyMMddHHmmssZ";
        private static CultureInfo culture = CultureInfo.InvariantCulture;

        private IFileManager FileManager;
        private IX400AddressParser AddressParser;
        
        public X400MessageParser(IFileManager fileManager, IX400AddressParser addressParser)
        {
            FileManager = fileManager;
            AddressParser = addressParser;
        }

        public IX400Message Parse(IList<String> FileNames)
        {
            // A null list throws from Count() an ArgumentNullException for "source", not for
            // "FileNames".
            if (FileNames.Count() == 0) throw new ArgumentNullException("FileNames");

            var hdrFiles = FileNames.Where(e => e.EndsWith(".hdr"));
            // The suffix test is case-sensitive, so a ".HDR" file counts as a message part, and
            // zero or several .hdr files throw.
            if (hdrFiles.Count() != 1) throw new ArgumentException("FileNames");
            
            IX400Message Message = JobLocator.GetMessage();
            IList<String> Lines = FileManager.ReadTextFile(hdrFiles.Single());

            foreach(var line in Lines)
            {
                var thisMatch = regexHeaderLineQuoted.Match(line);
                if (!thisMatch.Success) thisMatch = regexHeaderLine.Match(line);
                
                if (!thisMatch.Success)
                {
                    // Lines without the KEY = value shape are skipped; unlisted keys and BODYPART
                    // are ignored below, leaving those message fields unset.
                    continue;
                }

                var key = thisMatch.Groups[1].Value.ToUpper();
                var value = thisMatch.Groups[2].Value;

                switch(key)
                {
                    case "MESSAGE_ID" : Message.Id = value; break;
                    case "SUBJECT": Message.Subject = value; break;

                    case "P2_ORIGINATOR": Message.P2Originator = AddressParser.Parse(value); break;
                    case "P7_ORIGINATOR": Message.P7Originator = AddressParser.Parse(value); break;

                    case "CREATION_TIME": Message.CreationTime = DateTime.ParseExact(value, dateFormat, culture); break;
                    case "SUBMISSION_TIME": Message.SubmissionTime = DateTime.ParseExact(value, dateFormat, culture); break;
                    case "BODYPART": break;
                }
            }

            Message.MessageParts = new List<IX400MessagePart>();
            // Parts follow sorted file-name order, so "b.10" comes before "b.2".
            foreach(var FileName in FileNames.Where(e => !e.EndsWith(".hdr")).OrderBy(x => x))
            {
                IX400MessagePart MessagePart = JobLocator.GetMessagePart();
                MessagePart.Content = FileManager.ReadFile(FileName);
                MessagePart.ContentLength = MessagePart.Content.Length;
                MessagePart.ContentType = FileManager.ProbeContentType(MessagePart.Content);
                Message.MessageParts.Add(MessagePart);
            }

            return Message;
        }
    }
}
