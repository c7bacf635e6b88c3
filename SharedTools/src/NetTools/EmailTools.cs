/*
 * Sends one message through the given SMTP server with the given user name and password, on port
 * 25 unless another is passed, and reports the outcome as true or false rather than throwing.
 */
using System;
using System.Net;
using System.Net.Mail;

namespace SharedTools.NetTools
{
    public static class EmailTools
    {
        public static bool sendEmail(string reply, string address, string subject, string message, string smtpServer, string username, string password, int port = 25)
        {
            // Both the message and the client are disposed when the block ends, whether or not the
            // send succeeded.
            using (MailMessage mm = new MailMessage(reply, address, subject, message))
            using (SmtpClient smtp = new SmtpClient(smtpServer, port))
            {
                // Credentials are set on every send; a send failure returns false.
                smtp.Credentials = new NetworkCredential(username, password);
                try
                {
                    smtp.Send(mm);
                }
                catch (Exception e) { return false; }
            }
            return true;
        }
    }
}
