using System;
using System.Net;
using System.Net.Mail;

namespace SharedTools.NetTools
{
    public static class EmailTools
    {
        public static void sendEmail(string reply, string address, string subject, string message, string smtpServer, string username, string password)
        {
            MailMessage mm = new MailMessage(reply, address, subject, message);
            SmtpClient smtp = new SmtpClient(smtpServer);
            // Credentials are set on every send; a send failure is swallowed, so callers get no
            // error.
            smtp.Credentials = new NetworkCredential(username, password);
            try
            {
                smtp.Send(mm);
            }
            catch (Exception e) { }
        }
    }
}
