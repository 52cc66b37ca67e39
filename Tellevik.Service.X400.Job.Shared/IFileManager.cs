/*
 * Declares the job's file work: clearing a temp directory, writing the command file and reading
 * the response file, appending to cache and log files, listing files per message id, probing a
 * content type from bytes, and plain binary and text reads and writes.
 */
using Tellevik.Service.X400.Job.Shared.BO;
using System.Collections.Generic;
namespace Tellevik.Service.X400.Job.Shared
{
  public interface IFileManager
  {
    void CleanupTempDirectory();

    void CreateCommandTextFile(string Command);

    void AppendCacheFile(string MessageId);

    void AppendLogFile(string Key, System.DateTime dateTime, string Message);

    IList<string> ReadResponseTextFile();

    IList<string> ReadCacheFile();

    IList<string> ListFileNamesForMessageId(string MessageId);

    IContentType ProbeContentType(byte[] buffer);

    byte[] ReadFile(string FileName);

    IList<string> ReadTextFile(string FileName);

    void WriteFile(string FilePath, byte[] buffer);

    void WriteTextFile(string FilePath, string content);

    string CreateUniquePattern(System.DateTime time);

    string CreateTempFileName(string PostFileName);
  }
}
