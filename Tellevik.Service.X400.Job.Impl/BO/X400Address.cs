/*
 * Holds address fields as settable strings, and ToString joins them into one line of KEY=value
 * pairs separated by semicolons.
 */
using System.Text;
using Tellevik.Service.X400.Job.Shared.BO;

namespace Tellevik.Service.X400.Job.Impl.BO
{
    internal class X400Address : IX400Address
    {
        public string Surname
        {
            get;
            set;
        }

        public string Organizationname
        {
            get;
            set;
        }

        public string Administrationmanagementdomain
        {
            get;
            set;
        }

        public string Countryname
        {
            get;
            set;
        }

        public string Givenname
        {
            get;
            set;
        }

        public string OrganizationalUnitnames
        {
            get;
            set;
        }

        public string Initials
        {
            get;
            set;
        }

        public string FREEFORM
        {
            get;
            set;
        }

        public string DDA_RFC_822
        {
            get;
            set;
        }

        /// <summary>
        /// Fields go out in a fixed order (G, S, O, A, C, OU, I, FREEFORM, DDA:RFC-822). Null or
        /// empty fields are skipped, and each written pair ends with a semicolon. For example,
        /// Givenname "a", Surname "b" and Countryname "de" build "G=a;S=b;C=de;" before trimming.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            if (!string.IsNullOrEmpty(Givenname))
                sb.AppendFormat("G={0};", Givenname);

            if (!string.IsNullOrEmpty(Surname))
                sb.AppendFormat("S={0};", Surname);

            if (!string.IsNullOrEmpty(Organizationname))
                sb.AppendFormat("O={0};", Organizationname);

            if (!string.IsNullOrEmpty(Administrationmanagementdomain))
                sb.AppendFormat("A={0};", Administrationmanagementdomain);

            if (!string.IsNullOrEmpty(Countryname))
                sb.AppendFormat("C={0};", Countryname);

            if (!string.IsNullOrEmpty(OrganizationalUnitnames))
                sb.AppendFormat("OU={0};", OrganizationalUnitnames);

            if (!string.IsNullOrEmpty(Initials))
                sb.AppendFormat("I={0};", Initials);

            if (!string.IsNullOrEmpty(FREEFORM))
                sb.AppendFormat("FREEFORM={0};", FREEFORM);

            if (!string.IsNullOrEmpty(DDA_RFC_822))
                sb.AppendFormat("DDA:RFC-822={0};", DDA_RFC_822);

            // Trimming drops the final separator, so the example becomes "G=a;S=b;C=de". When
            // every field is empty, the result is an empty string.
            return sb.ToString().TrimEnd(';');
        }
    }
}
