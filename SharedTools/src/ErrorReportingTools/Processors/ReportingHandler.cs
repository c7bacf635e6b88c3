using System.Text;
using System.IO;
using SharedTools;
using SharedTools.NetTools;
using System.Windows.Forms;


namespace SharedTools.ErrorReportingTools.Processors
{
    public class ReportingHandler
    {
        private string smtpServer = string.Empty;
        private string emailUserName = string.Empty;
        private string emailPassword = string.Empty;
        private int emailPort = 25;
        private string emailTo = string.Empty;

        #region properties

        public string SmtpServer
        {
            get { return smtpServer; }
            set { smtpServer = value; }
        }

        public string EmailUserName
        {
            get { return emailUserName; }
            set { emailUserName = value; }
        }
        public string EmailPassword
        {
            get { return emailPassword; }
            set { emailPassword = value; }
        }
        public int EmailPort
        {
            get { return emailPort; }
            set { emailPort = value; }
        }
        public string EmailTo
        {
            get { return emailTo; }
            set { emailTo = value; }
        }

        #endregion

        /// <summary>
        /// Checks the settings in the order username, SMTP server, recipient, and the first blank
        /// one sends the report to the local log instead. It returns true only when the email is
        /// sent. It returns false after a fallback even if the log write succeeded.
        /// </summary>
        public bool sendEmailReport(string errorReport)
        {


            if (emailUserName == string.Empty)
            {
                //Email username is not configured, save report to local log
                writeLocalReport("Error sending email report: username was blank. Report contents: " + errorReport);
            }
            else if (smtpServer == string.Empty)
            {
                //STMP server is not configured, save report to local log
                writeLocalReport("Error sending email report: smtp server was blank. Report contents: " + errorReport);
            }
            else if (emailTo == string.Empty)
            {
                //Email recipient is not configured, save report to local log 
                writeLocalReport("Error sending email report: email address was blank. Report contents: " + errorReport);

            }
            else
            {

                //All configurations are valid, send email report.
                return EmailTools.sendEmail(emailTo, emailTo, "Error Report", errorReport, smtpServer, emailUserName, emailPassword, emailPort);
            }


            return false;

        }


        /// <summary>
        /// Appends the report, after a separator line, to ErrorLog\ErrorLog.txt under the
        /// application's startup folder, creating the folder first. Only failures while writing
        /// return false.
        /// </summary>
        public bool writeLocalReport(string errorReport)
        {
            StreamWriter writer = null;

            if (!Directory.Exists(Application.StartupPath + @"\ErrorLog\"))
            {
                //ErrorLog folder does not exist, create one
                Directory.CreateDirectory(Application.StartupPath + @"\ErrorLog\");

            }

            if (File.Exists(Application.StartupPath + @"\ErrorLog\ErrorLog.txt"))
            {
                //Open an existing file, append to the end
                writer = new StreamWriter(Application.StartupPath + @"\ErrorLog\ErrorLog.txt", true, System.Text.Encoding.UTF8, 512);

            }
            else
            {
                //Error Log file does not exist, create one
                writer = new StreamWriter(Application.StartupPath + @"\ErrorLog\ErrorLog.txt");

            }


            try
            {
                writer.WriteLine("-----------");
                writer.WriteLine(errorReport);
                writer.Close();
            }
            catch
            {
                return false;
            }


            //Successfully wrote local error report
            return true;
        }

        /// <summary>
        /// Same as above, but the caller chooses the file path. No directory is created, so the
        /// folder for logFile must already exist.
        /// </summary>
        public bool writeLocalReport(string errorReport,string logFile)
        {
            StreamWriter writer = null;
            if (File.Exists(logFile))
            {
                //Open an existing file, append to the end
                writer = new StreamWriter(logFile, true, System.Text.Encoding.UTF8, 512);

            }
            else
            {
                //Error Log file does not exist, create one
                writer = new StreamWriter(logFile);

            }


            try
            {
                writer.WriteLine("-----------");
                writer.WriteLine(errorReport);
                writer.Close();
            }
            catch
            {
                return false;
            }

            //Successfully wrote local error report
            return true;
        }

    }

}
