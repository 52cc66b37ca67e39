/*
 * String fields of an X.400 address, from name parts through organization, domain and country,
 * plus FREEFORM and DDA_RFC_822 values, compared through IX400AddressComparer.
 */
namespace Tellevik.Service.X400.Job.Shared.BO
{
  public interface IX400Address
  {
    string Surname { get; set; }

    string Organizationname { get; set; }

    string Administrationmanagementdomain { get; set; }

    string Countryname { get; set; }

    string Givenname { get; set; }

    string OrganizationalUnitnames { get; set; }

    string Initials { get; set; }

    string FREEFORM { get; set; }

    string DDA_RFC_822 { get; set; }
  }
}
