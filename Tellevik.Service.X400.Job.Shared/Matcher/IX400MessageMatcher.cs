/*
 * Matchers test a message through Match and take string settings through Config; MatcherType holds
 * two name constants, Static and Address.
 */
using Tellevik.Service.X400.Job.Shared.BO;
namespace Tellevik.Service.X400.Job.Shared.Matcher
{
  public interface IX400MessageMatcher
  {
    bool Match(IX400Message Message);

    void Config(string Key, string Value);
  }

  public static class MatcherType
  {
    public const string Static = "Static";

    public const string Address = "Address";
  }
}
