namespace SharedTools.ErrorReportingTools
{
    using System.IO;

    using SharedTools.ErrorReportingTools.Processors;
    using System;
    using System.Windows.Forms;

    public class ErrorReporter
    {
        private string smtpServer    = string.Empty;
        private string emailUserName = string.Empty;
        private string emailPassword = string.Empty;
        private int emailPort        = 25;
        private string emailTo       = string.Empty;

        /// <summary>
        /// SMTP Server address to be used for sending emails
        /// </summary>
        public string SmtpServer
        {
            get
            {
                return smtpServer;
            }
            set
            {
                smtpServer = value;
            }
        }
        
        /// <summary>
        /// Email user name that is used for logging in to the SMTP server.
        /// </summary>
        public string EmailUserName
        {
            get
            {
                return emailUserName;
            }
            set
            {
                emailUserName = value;
            }
        }
        
        /// <summary>
        /// Email password for SMTP login
        /// </summary>
        public string EmailPassword
        {
            get
            {
                return emailPassword;
            }
            set
            {
                emailPassword = value;
            }
        }
        
        /// <summary>
        /// Email port to be used when sending email reports
        /// </summary>
        public int EmailPort
        {
            get
            {
                return emailPort;
            }
            set
            {
                emailPort = value;
            }
        }  
  
        /// <summary>
        /// Email where email error reports are to be sent to
        /// </summary>
        public string EmailTo
        {
            get
            {
                return emailTo;
            }
            set
            {
                emailTo = value;
            }
        }
        
        ///<summary>
        /// Logs Error to local directory.
        ///</summary>
        ///<param name="error">Error Object</param>
        ///<param name="loggingType">Type of error logging to be carried out</param>
        public void logLocal(string error, int loggingType)
        {
            // The index is always 0, so every report overwrites ErrorLog-0.txt.
            int index = getLogFileIndex();
            
            try
            {
                // The folder sits under the application's startup path, which may not be writable;
                // any failure here is swallowed.
                if (!Directory.Exists(Application.StartupPath + "\\ErrorLog\\"))
                {
                    Directory.CreateDirectory(Application.StartupPath + "\\ErrorLog\\");
                }
                
                string filename = Application.StartupPath + "\\ErrorLog\\ErrorLog-" + index + ".txt";

                // LOGSIMPLE builds a simple report; any other value builds an extended one.
                string errorLog = getLog(error,loggingType);

                ReportingHandler reportingHandler = new ReportingHandler();
                reportingHandler.writeLocalReport(errorLog,filename);
            }
            catch (Exception e)
            {
                //Exception occured during the exception handling..... For now just dont bother the user with the exception.
            }
        }
        
        ///<summary>
        /// Logs Error to local directory. Overload to accept either the string or the error object.
        ///</summary>
        ///<param name="error">Error Object</param>
        ///<param name="loggingType">Type of error logging to be carried out</param>
        public void logLocal(Exception error, int loggingType)
        {
            try
            {
                
                int index = getLogFileIndex();
                 string errorLog = getLog(error,loggingType);

                if (!Directory.Exists(Application.StartupPath + "\\ErrorLog\\"))
                {
                    Directory.CreateDirectory(Application.StartupPath + "\\ErrorLog\\");
                }
                
                string filename = Application.StartupPath + "\\ErrorLog\\ErrorLog-" + index + ".txt";

                ReportingHandler reportingHandler = new ReportingHandler();
                reportingHandler.writeLocalReport(errorLog, filename);
            }
            catch (Exception e)
            {
                //Exception occured during the exception handling.....
                //Display nothing to the user as its has gone wrong during handling an error
            }
        }
        
        ///<summary>
        /// Submits an error report based upon the loginType selected
        ///</summary>
        ///<param name="error">Error Object</param>
        ///<param name="loggingType">Type of error logging to be carried out</param>
        public void submitLog(string error, int loggingType)
        {
            // Unlike logLocal, failures while building or sending are not caught and reach the
            // caller.
            string errorLog = getLog(error, loggingType);
            sendLogData(errorLog);
        }
        
        ///<summary>
        /// Submits an error report based upon the loginType selected. Overload to accept either a string of the Exception Object.
        ///</summary>
        ///<param name="error">Error Object</param>
        ///<param name="loggingType">Type of error logging to be carried out</param>
        public void submitLog(Exception error, int loggingType)
        {
            string errorLog = getLog(error, loggingType);
            sendLogData(errorLog);
        }

        ///<summary>
        /// Submits a string containg infomration about an error to an email address
        ///</summary>
        ///<param name="errorLog">String containing error information</param>
        private void sendLogData(string errorLog)
        {
            ReportingHandler reportingHandler = new ReportingHandler();
            // The handler is copied the current SMTP settings for each send, so later changes
            // affect only later reports.
            reportingHandler.EmailPassword = this.emailPassword;
            reportingHandler.EmailPort     = this.emailPort;
            reportingHandler.EmailTo       = this.emailTo;
            reportingHandler.EmailUserName = this.emailUserName;
            reportingHandler.SmtpServer = this.smtpServer;
            
            reportingHandler.sendEmailReport(errorLog);
        }
        
        ///<summary>
        /// Gets an error report based upon the loginType selected
        ///</summary>
        ///<param name="error">Error Object</param>
        ///<param name="loggingType">Type of error logging to be carried out</param>
        private string getLog(string error, int loggingType)
        {

            if (loggingType == Constants.LOGSIMPLE)
            {
                return ReportBuilder.buildSimpleReport(error);
            }
            else
            {
                return ReportBuilder.buildExtendedReport(error);
            }
        }

         ///<summary>
        /// Gets an error report based upon the loginType selected. Overload to carry out the task using either a string or an Exception object.
        ///</summary>
        ///<param name="error">Error Object</param>
        ///<param name="loggingType">Type of error logging to be carried out</param>
        private string getLog(Exception error, int loggingType)
        {
            if (loggingType == Constants.LOGSIMPLE)
            {
                return ReportBuilder.buildSimpleReport(error);
            }
            else
            {
                return ReportBuilder.buildExtendedReport(error);
            }
        }
        
        ///<summary>
        /// Gets the index used for the local error log file name.
        ///</summary>

        private int getLogFileIndex()
        {
            return 0;
        }
    }
}
