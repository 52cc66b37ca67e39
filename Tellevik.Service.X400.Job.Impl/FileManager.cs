/*
 * Does the job's file work in the UAFI working directory. It clears the directory before a run,
 * writes the command file, and reads the response and message part files. It also keeps an
 * append-only cache of processed message ids and a log, and builds unique names for temporary and
 * output files. Most paths join UAFIWorkingPath and a file name with a backslash, while WriteFile
 * and WriteTextFile take a full path from the caller. Message part files are recognised by
 * ExtensionRegex, which the cleanup and the per-message file listing both use.
 */
using System;
using Tellevik.Service.X400.Job.Shared;
using Tellevik.Service.X400.Job.Shared.BO;
using Tellevik.Service.X400.Job.Shared.Locator;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Tellevik.Service.X400.Job.Shared.Parser;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

namespace Tellevik.Service.X400.Job.Impl
{
    internal class FileManager : Shared.IFileManager
    {
        private IJobConfiguration JobConfiguration { get; set; }

        public FileManager(IJobConfiguration jobConfiguration)
        {
            this.JobConfiguration = jobConfiguration;
        }


        /// <summary>
        /// Deletes the command file, the response file, files starting with TempPrefix and message
        /// part files. Only the top level of the working directory is scanned; subdirectories are
        /// left alone.
        /// </summary>
        public void CleanupTempDirectory()
        {
            var directoryInfo = new DirectoryInfo(this.JobConfiguration.UAFIWorkingPath);

            foreach (var file in directoryInfo.GetFiles())
            {
                if (file.Name.Equals(Constants.CommandFileName))
                    file.Delete();

                if (file.Name.Equals(Constants.ResponseFileName))
                    file.Delete();

                if (file.Name.StartsWith(Constants.TempPrefix))
                    file.Delete();

                // Extension includes the leading dot, which the regex expects, e.g. ".001" or
                // ".hdr".
                if (ExtensionRegex.Match(file.Extension).Success)
                    file.Delete();
            }
        }

        public void CreateCommandTextFile(String Command)
        {
            if (String.IsNullOrWhiteSpace(Command))
                throw new ArgumentNullException("Command");

            var filePath = JobConfiguration.UAFIWorkingPath + "\\" + Constants.CommandFileName;

            // Overwrites any existing command file with a single line holding the command.
            File.WriteAllLines(filePath, new List<String>() { Command });
        }

        public void AppendCacheFile(String MessageId)
        {
            if (String.IsNullOrWhiteSpace(MessageId))
                throw new ArgumentNullException("MessageId");

            var filePath = JobConfiguration.UAFIWorkingPath + "\\" + Constants.CacheFileName;

            // Each id goes on its own line. The file is created on first use and read back by
            // ReadCacheFile.
            File.AppendAllLines(filePath, new List<String>() { MessageId });
        }

        public void AppendLogFile(String Key, DateTime dateTime, String Message)
        {
            if (String.IsNullOrWhiteSpace(Key))
                throw new ArgumentNullException("Key");

            if (Message == null)
                throw new ArgumentNullException("Message");


            var filePath = JobConfiguration.UAFIWorkingPath + "\\" + Constants.LogFileName;

            // Produces lines such as "ERROR - <time> - text", with a 24-hour time to the second.
            // An empty Message is allowed; only null is rejected.
            var finalString = string.Format("{0} - {1:yyyy-MM-dd HH:mm:ss} - {2}", Key, dateTime, Message);
            File.AppendAllLines(filePath, new List<String>() { finalString });
        }



        public IList<String> ReadResponseTextFile()
        {
            // Throws FileNotFoundException through ReadTextFile when the external program wrote no
            // response file.
            return ReadTextFile(Constants.ResponseFileName);
        }

        public IList<String> ReadCacheFile()
        {
            var filePath = JobConfiguration.UAFIWorkingPath + "\\" + Constants.CacheFileName;

            // A missing cache file means nothing has been processed yet, so an empty list is
            // returned rather than an exception.
            if (!File.Exists(filePath))
                return new List<String>();

            return File.ReadAllLines(filePath).ToList();
        }

        public IList<String> ListFileNamesForMessageId(String MessageId)
        {
            if (String.IsNullOrWhiteSpace(MessageId))
                throw new ArgumentNullException("MessageId");

            #region FileList

            var fileList = new List<String>();

            // The pattern selects files named after the message id with any extension, and the
            // regex then keeps only header and numbered part files. Only bare file names are
            // returned: for id ABC, ABC.hdr and ABC.001 are listed but ABC.txt is not.
            foreach (var file in Directory.GetFiles(this.JobConfiguration.UAFIWorkingPath, MessageId + ".*"))
            {
                var fileName = Path.GetFileName(file);
                var fileExtension = Path.GetExtension(file);

                if (ExtensionRegex.Match(fileExtension).Success)
                    fileList.Add(fileName);
            }

            #endregion

            return fileList;
        }

        public IContentType ProbeContentType(Byte[] buffer)
        {
            if (buffer == null || buffer.Length == 0)
                throw new ArgumentNullException("buffer");

            // ASCII decoding turns every byte above 127 into '?', so the parser sees only 7-bit
            // characters as they are.
            var encoding = new ASCIIEncoding();

            String chunk = encoding.GetString(buffer);

            var parser = JobLocator.GetEDIFACTParser();

            var contentType = parser.Parse(chunk);

            // A null result means the EDIFACT parser did not recognise the content, so the part is
            // labelled unknown/unknown instead.
            if (contentType == null)
            {
                contentType = JobLocator.GetContentType();
                contentType.MIMEType = "unknown";
                contentType.SubType = "unknown";
            }

            return contentType;

        }

        public Byte[] ReadFile(String FileName)
        {
            if (String.IsNullOrWhiteSpace(FileName))
                throw new ArgumentNullException("FileName");

            // FileName is relative to the working path, in the form returned by
            // ListFileNamesForMessageId.
            var filePath = JobConfiguration.UAFIWorkingPath + "\\" + FileName;

            if (!File.Exists(filePath))
                throw new FileNotFoundException(filePath);

            return File.ReadAllBytes(filePath);

        }

        public IList<String> ReadTextFile(String FileName)
        {
            if (String.IsNullOrWhiteSpace(FileName))
                throw new ArgumentNullException("FileName");

            var filePath = JobConfiguration.UAFIWorkingPath + "\\" + FileName;

            if (!File.Exists(filePath))
                throw new FileNotFoundException(filePath);

            return File.ReadAllLines(filePath).ToList();
        }

        public void WriteFile(String FilePath, Byte[] buffer)
        {
            if (String.IsNullOrWhiteSpace(FilePath))
                throw new ArgumentNullException("FilePath");

            if (buffer == null)
                throw new ArgumentNullException("buffer");

            // Unlike the read methods, FilePath is a full path chosen by the caller, and an
            // existing file is overwritten.
            File.WriteAllBytes(FilePath, buffer);
        }

        public void WriteTextFile(String FilePath, String content)
        {
            if (String.IsNullOrWhiteSpace(FilePath))
                throw new ArgumentNullException("FilePath");

            if (content == null)
                throw new ArgumentNullException("content");

            File.WriteAllText(FilePath, content);
        }

        /// <summary>
        /// Builds a 26-character name part: the time as 17 digits down to milliseconds, an
        /// underscore, then 4 random bytes as 8 uppercase hex digits. The random part keeps two
        /// names made in the same millisecond apart.
        /// </summary>
        public String CreateUniquePattern(DateTime time)
        {
            var random = new RNGCryptoServiceProvider();

            var buffer = new Byte[4];

            random.GetBytes(buffer);

            random.Dispose();

            String part1 = time.ToString("yyyyMMddHHmmssfff");

            // BitConverter gives e.g. "0A-1B-2C-3D"; removing the hyphens leaves "0A1B2C3D".
            String part2 = BitConverter.ToString(buffer).Replace("-", String.Empty);

            return string.Format("{0}_{1}", part1, part2);
        }

        public String CreateTempFileName(String PostFileName)
        {
            if (String.IsNullOrWhiteSpace(PostFileName))
                throw new ArgumentNullException("PostFileName");

            var unique = CreateUniquePattern(DateTime.Now);

            // Starting with TempPrefix lets CleanupTempDirectory remove these files before the
            // next run.
            return JobConfiguration.UAFIWorkingPath + "\\" + Constants.TempPrefix + unique + PostFileName;
        }



        /// <summary>
        /// Matches an extension of exactly ".hdr", or a dot and three digits such as ".001". The
        /// extensions ".01", ".1234" and ".HDR" do not match.
        /// </summary>
        private static Regex ExtensionRegex = new Regex("(^\\.hdr$)|(^\\.[0-9]{3,3}$)");


    }
}
