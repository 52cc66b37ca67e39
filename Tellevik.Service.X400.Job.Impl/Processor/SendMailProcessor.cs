/*
 * Sends a notification mail for an X.400 message to one configured recipient. The body lists the
 * header fields and each part's content type, length and subtype; each part is written to a
 * temporary file named through the file manager and attached. Config must set the key "Recipient"
 * before Process runs, since Recipient starts as null.
 */
using Tellevik.Service.X400.Job.Shared;
using Tellevik.Service.X400.Job.Shared.BO;
using Tellevik.Service.X400.Job.Shared.Locator;
using Tellevik.Service.X400.Job.Shared.Processor;
using System;
using System.Text;

namespace Tellevik.Service.X400.Job.Impl.Processor
{
    class SendMailProcessor : IX400MessageProcessor
    {
        private IMailManager MailManager;
        private IFileManager FileManager;
        private String Recipient = null;

        public SendMailProcessor(
            IMailManager mailManager,
            IFileManager fileManager)
        {
            this.MailManager = mailManager;
            this.FileManager = fileManager;
        }

        public void Process(IX400Message Message)
        {
            if (FileManager == null) throw new ArgumentNullException("FileManager");
            if (Message == null) throw new ArgumentNullException("Message");

            IMailMessage mailMessage = JobLocator.GetMailMessage();
            mailMessage.SubjectType = "New X.400 Message";
            // A message without a P2 originator throws NullReferenceException on this ToString
            // call, before any file is written.
            mailMessage.SubjectDetail = Message.P2Originator.ToString();
            mailMessage.Recipients.Add(Recipient);


            // cntr numbers the parts from 0 across all parts, keeping attachment names distinct
            // even when several EDIFACT parts share a subtype.
            var cntr = 0;
            StringBuilder MessageBuilder = new StringBuilder();
            MessageBuilder.AppendFormat("P2Originator   : {0}\r\n", Message.P2Originator);
            MessageBuilder.AppendFormat("P7Originator   : {0}\r\n", Message.P7Originator);
            MessageBuilder.AppendFormat("Subject        : {0}\r\n", Message.Subject);
            MessageBuilder.AppendFormat("SubmissionTime : {0}\r\n", Message.SubmissionTime);
            MessageBuilder.AppendFormat("CreationTime   : {0}\r\n", Message.CreationTime);

            foreach (var part in Message.MessageParts)
            {
                var att = JobLocator.GetMailAttachment();

                var name = "Part";
                var ext = "bin";

                // Example: an EDIFACT part with subtype "INVOIC" at index 1 becomes
                // "INVOIC_1.EDI", while any other part at index 0 becomes "Part_0.bin".
                if (Constants.ContentTypeEdifact.Equals(part.ContentType.MIMEType))
                {
                    name = part.ContentType.SubType;
                    ext = "EDI";
                }

                att.Name = String.Format("{0}_{1}.{2}", name, cntr, ext);
                att.FilePath = FileManager.CreateTempFileName(att.Name);

                // The part is written out before the attachment is added, so the file exists by
                // the time MailManager.Send runs.
                FileManager.WriteFile(att.FilePath, part.Content);
                
                MessageBuilder.AppendFormat("MessagePart{0}-ContentType   : {1}\r\n", cntr, part.ContentType.MIMEType);
                MessageBuilder.AppendFormat("MessagePart{0}-ContentLength : {1}\r\n", cntr, part.ContentLength);
                MessageBuilder.AppendFormat("MessagePart{0}-SubType   : {1}\r\n", cntr, part.ContentType.SubType);

                mailMessage.Attachments.Add(att);
                cntr++;
            }

            mailMessage.Body = MessageBuilder.ToString();

            MailManager.Send(mailMessage);

            return;
        }

        public void Config(String Key, String Value)
        {
            if (String.IsNullOrWhiteSpace(Key)) throw new ArgumentNullException("Key");
            if (String.IsNullOrWhiteSpace(Value)) throw new ArgumentNullException("Value");

            // The key match is case-sensitive; any other key throws KeyNotFoundException.
            if (Key.Equals("Recipient"))
            {
                Recipient = Value;
            }
            else throw new System.Collections.Generic.KeyNotFoundException(Key);
            return;
        }

    }

}
