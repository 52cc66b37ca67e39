/*
 * Parses a semicolon-separated list of key=value pairs into an X.400 address, matching keys
 * regardless of case and keeping values as written. Every field starts as an empty string, so
 * fields absent from the text compare as empty rather than null in X400AddressComparer. Any piece
 * without '=' or with an unknown key throws ArgumentException.
 */
using System;
using Tellevik.Service.X400.Job.Shared.BO;
using Tellevik.Service.X400.Job.Shared.Locator;
using Tellevik.Service.X400.Job.Shared.Parser;

namespace Tellevik.Service.X400.Job.Impl.Parser
{
    internal class X400AddressParser : IX400AddressParser
    {
        public IX400Address Parse(String address)
        {
            if (String.IsNullOrWhiteSpace(address)) throw new ArgumentNullException("address");

            IX400Address x400Address = JobLocator.GetX400Address();
            x400Address.Administrationmanagementdomain = "";
            x400Address.Countryname = "";
            x400Address.DDA_RFC_822 = "";
            x400Address.FREEFORM = "";
            x400Address.Givenname = "";
            x400Address.Initials = "";
            x400Address.OrganizationalUnitnames = "";
            x400Address.Organizationname = "";
            x400Address.Surname = "";

            foreach (var pair in address.Split(';'))
            {
                // Splitting at the first '=' lets a value contain '=' itself; a trailing ';'
                // leaves an empty piece, which has no '=' and therefore throws.
                var index = pair.IndexOf('=');

                if (index < 0) throw new ArgumentException(address);

                // Example: "c=NO;OU=Sales;O=Demo" sets Countryname "NO", OrganizationalUnitnames
                // "Sales" and Organizationname "Demo"; a repeated key keeps its last value.
                var key = pair.Substring(0, index).ToUpper();
                var value = pair.Substring(index + 1);
                switch (key)
                {
                    case "A":
                        x400Address.Administrationmanagementdomain = value;
                        break;
                    case "C":
                        x400Address.Countryname = value;
                        break;
                    // The whole key, colon and hyphen included, must match, so "dda:rfc-822" also
                    // works after upper-casing.
                    case "DDA:RFC-822":
                        x400Address.DDA_RFC_822 = value;
                        break;
                    case "FREEFORM":
                        x400Address.FREEFORM = value;
                        break;
                    case "O":
                        x400Address.Organizationname = value;
                        break;
                    case "OU":
                        x400Address.OrganizationalUnitnames = value;
                        break;
                    case "S":
                        x400Address.Surname = value;
                        break;
                    case "G":
                        x400Address.Givenname = value;
                        break;
                    case "I":
                        x400Address.Initials = value;
                        break;
                    default:
                        throw new ArgumentException(pair);
                }
            }

            return x400Address;
        }
    }
}
