using System;
using Tellevik.Service.X400.Job.Shared.BO;
using Tellevik.Service.X400.Job.Shared.Locator;
using Tellevik.Service.X400.Job.Shared.Parser;

namespace Tellevik.Service.X400.Job.Impl.Parser
{
    /// <summary>
    /// Parses "key=value" pairs separated by ';' into an address. Every field starts empty, so
    /// fields not given compare as "".
    /// </summary>
    internal class X400AddressParser : IX400AddressParser
    {
        public IX400Address Parse(String address)
        {
            if (String.IsNullOrWhiteSpace(address)) throw new ArgumentNullException("address");

            IX400Address robAddress = JobLocator.GetX400Address();
            robAddress.Administrationmanagementdomain = "";
            robAddress.Countryname = "";
            robAddress.DDA_RFC_822 = "";
            robAddress.FREEFORM = "";
            robAddress.Givenname = "";
            robAddress.Initials = "";
            robAddress.OrganizationalUnitnames = "";
            robAddress.Organizationname = "";
            robAddress.Surname = "";

            foreach (var pair in address.Split(';'))
            {
                var index = pair.IndexOf('=');

                // A pair without '=' fails the whole address; a trailing ';' also fails, because
                // it leaves an empty pair.
                if (index < 0) throw new ArgumentException(address);

                // Keys are case-insensitive, values are kept as written. A repeated key keeps its
                // last value.
                var key = pair.Substring(0, index).ToUpper();
                var value = pair.Substring(index + 1);
                switch (key)
                {
                    case "A":
                        robAddress.Administrationmanagementdomain = value;
                        break;
                    case "C":
                        robAddress.Countryname = value;
                        break;
                    case "DDA:RFC-822":
                        robAddress.DDA_RFC_822 = value;
                        break;
                    case "FREEFORM":
                        robAddress.FREEFORM = value;
                        break;
                    case "O":
                        robAddress.Organizationname = value;
                        break;
                    case "OU":
                        robAddress.OrganizationalUnitnames = value;
                        break;
                    case "S":
                        robAddress.Surname = value;
                        break;
                    case "G":
                        robAddress.Givenname = value;
                        break;
                    case "I":
                        robAddress.Initials = value;
                        break;
                    default:
                        // Unknown attribute keys are rejected rather than ignored, so an address
                        // with extra attributes cannot be parsed at all.
                        throw new ArgumentException(pair);
                }
            }

            return robAddress;
        }
    }
}
