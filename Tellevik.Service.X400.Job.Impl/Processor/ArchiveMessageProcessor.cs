/*
 * Archives a whole X.400 message into the configured directory. Each part's raw content goes to
 * its own .bin file. A text header file lists the originators, subject, times, and each part's
 * content type and length. All files of one message share one unique prefix, so they sort
 * together.
 */
using System;
using System.Collections.Generic;
using Tellevik.Service.X400.Job.Shared.BO;
using Tellevik.Service.X400.Job.Shared;
using System.Text;
using Tellevik.Service.X400.Job.Shared.Processor;

namespace Tellevik.Service.X400.Job.Impl.Processor
{
    internal class ArchiveMessageProcessor : Shared.Processor.IX400MessageProcessor
    {

        private IFileManager FileManager { get; set; }


        public ArchiveMessageProcessor(IFileManager fileManager)
        {
            this.FileManager = fileManager;

        }

        public void Process(IX400Message Message)
        {

            if (this.FileManager == null)
                throw new ArgumentNullException("FileManager");

            if (Message == null)
                throw new ArgumentNullException("Message");

            // One prefix per message gives e.g. <dir>\<unique>_Part0.bin, <dir>\<unique>_Part1.bin
            // and <dir>\<unique>_Head.txt.
            var unique = this.FileManager.CreateUniquePattern(DateTime.Now);

            var partUnique = Directory + "\\" + unique;

            var partIndex = 0;

            var sb = new StringBuilder();

            sb.AppendFormat("P2Originator   : {0}\r\n", Message.P2Originator);
            sb.AppendFormat("P7Originator   : {0}\r\n", Message.P7Originator);
            sb.AppendFormat("Subject        : {0}\r\n", Message.Subject);
            sb.AppendFormat("SubmissionTime : {0}\r\n", Message.SubmissionTime);
            sb.AppendFormat("CreationTime   : {0}\r\n", Message.CreationTime);

            foreach (var part in Message.MessageParts)
            {
                FileManager.WriteFile(partUnique + "_" + "Part" + partIndex + ".bin", part.Content);

                sb.AppendFormat("MessagePart{0}-ContentType   : {1}\r\n", partIndex, part.ContentType.MIMEType);
                sb.AppendFormat("MessagePart{0}-ContentLength : {1}\r\n", partIndex, part.ContentLength);

                partIndex++;
            }

            // The header is written after all parts, so it exists only once every part has been
            // written.
            FileManager.WriteTextFile(partUnique + "_" + "Head" + ".txt", sb.ToString());
        }


        /// <summary>
        /// Only the key "Directory" is accepted; any other key throws KeyNotFoundException, and a
        /// blank key or value throws ArgumentNullException. Config must set the directory before
        /// Process is called.
        /// </summary>
        public void Config(string Key, string Value)
        {

            if (String.IsNullOrWhiteSpace(Key))
                throw new ArgumentNullException("Key");

            if (String.IsNullOrWhiteSpace(Value))
                throw new ArgumentNullException("Value");

            if (Key.Equals("Directory"))
            {
                Directory = Value;
            }
            else
                throw new KeyNotFoundException(Key);
        }

        private String Directory = null;


   
    }
}
