/*
 * File names for the command, response, cache and log files, a temp-name prefix and the EDIFACT
 * MIME content type.
 */
namespace Tellevik.Service.X400.Job.Shared
{
  public static class Constants
  {
    public const string CommandFileName = "Command.txt";

    public const string ResponseFileName = "Response.txt";

    public const string TempPrefix = "tmp";

    public const string CacheFileName = "Cache.txt";

    public const string LogFileName = "LogFile.txt";

    public const string ContentTypeEdifact = "application/edifact";
  }
}
