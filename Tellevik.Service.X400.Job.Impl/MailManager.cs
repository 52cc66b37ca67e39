/*
 * Sends a plain-text notification mail over SMTP, using the sender address and server from the job
 * configuration. The subject is tagged with test or live mode and the machine name, and the
 * recipients and body come from the message. Each listed file is attached as binary data, carrying
 * its file times and size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using Tellevik.Service.X400.Job.Shared.BO;
using System.Net.Mime;
using System.IO;

namespace Tellevik.Service.X400.Job.Impl
{
    internal class MailManager : Shared.IMailManager
    {
        private IJobConfiguration JobConfiguration { get; set; }

        /// <summary>
        /// Read once when the manager is created and used in every subject.
        /// </summary>
        private String EnvironmentMachineName = Environment.MachineName;

        public MailManager(IJobConfiguration jobConfiguration)
        {
            JobConfiguration = jobConfiguration;
        }

        public void Send(IMailMessage Message)
        {

            using (var client = new SmtpClient())
            using (var message = new MailMessage())
            {
                #region SmtpClient

                var sender = new MailAddress(JobConfiguration.MailSender);


                client.Host = JobConfiguration.SmtpServer;
                // Timeout is in milliseconds: 5 * 60 * 1000 = 300000, which is five minutes.
                client.Timeout = 5 * 60 * 1000;

                message.From = sender;
                // Gives subjects such as "[Live] [HOST] - Error - Process.Call", or "[Test] ..."
                // when TestMode is set.
                message.Subject = string.Format("[{0}] [{1}] - {2} - {3}", JobConfiguration.TestMode ? "Test" : "Live", EnvironmentMachineName, Message.SubjectType, Message.SubjectDetail);
                message.IsBodyHtml = false;

                #endregion

                #region Recipients

                foreach (var recipient in Message.Recipients)
                    message.To.Add(recipient);

                #endregion


                var attachementsToDispose = new List<IDisposable>();


                try
                {
                    #region Attachments

                    foreach (var attachement in Message.Attachments)
                    {

                        // File times and size are read before the Attachment opens the file. A
                        // missing file throws here and the mail is not sent.
                        var creationTime = File.GetCreationTime(attachement.FilePath);
                        var modificationTime = File.GetLastWriteTime(attachement.FilePath);
                        var lastAccessTime = File.GetLastAccessTime(attachement.FilePath);
                        var size = new FileInfo(attachement.FilePath).Length;

                        var data = new System.Net.Mail.Attachment(attachement.FilePath, MediaTypeNames.Application.Octet);

                        ContentDisposition disposition = data.ContentDisposition;

                        disposition.CreationDate = creationTime;
                        disposition.ModificationDate = modificationTime;
                        disposition.ReadDate = lastAccessTime;
                        // Both the disposition file name and the attachment name use the message's
                        // display name, not the name on disk.
                        disposition.FileName = attachement.Name;
                        data.Name = attachement.Name;
                        disposition.Size = size;
                        disposition.DispositionType = "attachment";

                        message.Attachments.Add(data);
                        attachementsToDispose.Add(data);
                    }

                    #endregion

                    message.Body = Message.Body;



                    client.Send(message);
                }
                finally
                {
                    // The attachments hold open file streams; disposing them releases the files,
                    // also when an attachment or Send throws.
                    attachementsToDispose.ToList().ForEach(o => o.Dispose());
                }
            }
        }

    }
}
