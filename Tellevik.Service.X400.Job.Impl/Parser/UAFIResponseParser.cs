/*
 * Turns the text lines of a UAFI session into a response holding a success flag, status text and
 * the names of fetched messages. Lines are checked in order against known patterns, and the first
 * line that fits none of them ends parsing as a failure, with that line as the status text.
 * ParseException builds the same failed response shape from an exception's message.
 */
using Tellevik.Service.X400.Job.Shared;
using Tellevik.Service.X400.Job.Shared.Locator;
using Tellevik.Service.X400.Job.Shared.Parser;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Tellevik.Service.X400.Job.Impl.Parser
{
    internal class UAFIResponseParser : IUAFIResponseParser
    {
        private static Regex regexLogon = new Regex(@"^Logon.*\(OK\)");
        private static Regex regexFetching = new Regex(@"^Fetching");

        private static Regex regexFetchedNone = new Regex(@"Fetched : NONE");

        private static Regex regexDelivered = new Regex(@"^Delivered");

        private static Regex regexFetched = new Regex(@"^Fetched.*\(OK\).*""([a-zA-Z0-9]+)\.hdr");

        public IUAFIResponse Parse(IList<string> Lines)
        {
            if (Lines == null) throw new ArgumentNullException("Lines");
            // An empty list is rejected with ArgumentNullException as well, not ArgumentException.
            if (Lines.Count == 0) throw new ArgumentNullException("Lines");

            IUAFIResponse response = JobLocator.GetResponse();

            response.Success = false;
            response.StatusText = "unknown";
            response.Messages = new List<String>();

            foreach (var line in Lines)
            {
                // Success turns true only through a logon line ending in (OK); without one, even a
                // run of recognised lines returns false with status "unknown".
                if (regexLogon.Match(line).Success)
                {
                    response.Success = true;
                    continue;
                }

                // Checked before the general fetched pattern, which needs (OK) and a quoted .hdr
                // name and would otherwise send a "Fetched : NONE" line to the failure branch.
                if (regexFetchedNone.Match(line).Success)
                {
                    continue;
                }


                if (regexFetching.Match(line).Success)
                {
                    continue;
                }

                if (regexDelivered.Match(line).Success)
                {
                    continue;
                }

                var fetchedMatch = regexFetched.Match(line);
                if (fetchedMatch.Success)
                {
                    // Example: a fetched line ending in "AB12.hdr" adds "AB12"; a fetched line
                    // lacking (OK) or the quoted name reaches the failure branch.
                    response.Messages.Add(fetchedMatch.Groups[1].Value);
                    continue;
                }

                response.StatusText = line;
                response.Success = false;
                break;
            }

            return response;
        }

        public IUAFIResponse ParseException(Exception ex)
        {
            if (ex == null) throw new ArgumentNullException("ex");

            IUAFIResponse response = JobLocator.GetResponse();
            response.Success = false;
            response.StatusText = ex.Message;
            response.Messages = new List<String>();

            return response;
        }
    }
}
