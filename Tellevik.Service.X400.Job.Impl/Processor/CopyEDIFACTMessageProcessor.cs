/*
 * Copies every message part whose MIME type is the EDIFACT content type into the configured
 * directory as its own .EDI file. Each file is named by the part's subtype and a unique pattern,
 * and all other parts are skipped.
 */
using System;
using System.Collections.Generic;
using Tellevik.Service.X400.Job.Shared.BO;
using Tellevik.Service.X400.Job.Shared;

namespace Tellevik.Service.X400.Job.Impl.Processor
{
    internal class CopyEDIFACTMessageProcessor : Shared.Processor.IX400MessageProcessor
    {

        private IFileManager FileManager { get; set; }


        public CopyEDIFACTMessageProcessor(IFileManager fileManager)
        {
            this.FileManager = fileManager;

        }

        public void Process(IX400Message Message)
        {

            if (this.FileManager == null)
                throw new ArgumentNullException("FileManager");

            if (Message == null)
                throw new ArgumentNullException("Message");


            foreach (var part in Message.MessageParts)
            {
                if (part.ContentType.MIMEType.Equals(Constants.ContentTypeEdifact))
                {

                    // A fresh unique pattern per part keeps two EDIFACT parts with the same
                    // subtype from overwriting each other, e.g. <dir>\<subtype>_<unique>.EDI.
                    var unique = this.FileManager.CreateUniquePattern(DateTime.Now);

                    var filePath = Directory + "\\" + string.Format("{0}_{1}.EDI", part.ContentType.SubType, unique);

                    FileManager.WriteFile(filePath, part.Content);

                }
            }

        }

        /// <summary>
        /// Accepts only the key "Directory", which must be set before Process runs.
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
