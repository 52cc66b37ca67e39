/*
 * Matches a message when its P2 originator equals an address configured as text under the key
 * "Address". Config turns that text into an address with the injected parser, and Match hands the
 * stored address and the message's P2 originator to the injected comparer.
 */
using Tellevik.Service.X400.Job.Shared.BO;
using Tellevik.Service.X400.Job.Shared.Comparer;
using Tellevik.Service.X400.Job.Shared.Locator;
using Tellevik.Service.X400.Job.Shared.Matcher;
using Tellevik.Service.X400.Job.Shared.Parser;
using System;

namespace Tellevik.Service.X400.Job.Impl.Matcher
{
    internal class X400AddressMatcher : IX400MessageMatcher
    {
        private IX400AddressParser AddressParser;
        private IX400AddressComparer AddressComparer;

        private IX400Address Address = null;

        public X400AddressMatcher(IX400AddressParser addressParser, IX400AddressComparer addressComparer)
        {
            AddressParser = addressParser;
            AddressComparer = addressComparer;
        }

        public bool Match(IX400Message Message)
        {
            if (Message == null) throw new ArgumentNullException("Message");

            // If Config has not run, Address is still null and the comparer throws
            // ArgumentNullException for AddressA; a message without a P2 originator throws for
            // AddressB.
            return AddressComparer.AreEqual(Address, Message.P2Originator);
        }

        public void Config(String Key, String Value)
        {
            if (String.IsNullOrWhiteSpace(Key)) throw new ArgumentNullException("Key");
            if (String.IsNullOrWhiteSpace(Value)) throw new ArgumentNullException("Value");
            if (Key.Equals("Address"))
            {
                Address = AddressParser.Parse(Value);
            }
            else throw new System.Collections.Generic.KeyNotFoundException(Key);
            return;
        }
    }
}
