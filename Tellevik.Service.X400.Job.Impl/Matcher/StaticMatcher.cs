/*
 * Matcher whose answer ignores the message content: it returns the boolean last configured under
 * the key "Match", and false until then.
 */
using Tellevik.Service.X400.Job.Shared.BO;
using Tellevik.Service.X400.Job.Shared.Matcher;
using System;

namespace Tellevik.Service.X400.Job.Impl.Matcher
{
    class StaticMatcher : IX400MessageMatcher
    {
        private bool MatchValue = false;

        public bool Match(IX400Message Message)
        {
            if (Message == null) throw new System.ArgumentNullException("Message");
            return MatchValue;
        }
        
        public void Config(String Key, String Value)
        {
            if (String.IsNullOrWhiteSpace(Key)) throw new System.ArgumentNullException("Key");
            if (String.IsNullOrWhiteSpace(Value)) throw new System.ArgumentNullException("Value");
            if (Key.Equals("Match"))
            {
                // Boolean.Parse accepts "true" or "false" in any letter case and throws
                // FormatException otherwise; the key test above is case-sensitive.
                MatchValue = Boolean.Parse(Value);
            }
            else throw new System.Collections.Generic.KeyNotFoundException(Key);
            return;
        }
    }
}
