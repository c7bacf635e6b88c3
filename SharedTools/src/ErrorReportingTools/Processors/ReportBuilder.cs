using System;

namespace SharedTools.ErrorReportingTools.Processors {
    /// <summary>
    /// A Class that will build error messages for various reporting mechanisms
    /// </summary>
    public static class ReportBuilder {
        /// <summary>
        /// A simple report to build which will build the date plus the error given
        /// </summary>
        /// <param name="errorMessage">The message to build the report with</param>
        public static string buildSimpleReport(string errorMessage) {
            return DateTime.Now.ToString() + "\nError: " + errorMessage + "\n";
        }
        /// <summary>
        /// A more informative report to build which will build the date plus operating system and various other details
        /// </summary>
        /// <param name="errorMessage">The error message to build the report from</param>
        public static string buildExtendedReport(string errorMessage) {
            string message = DateTime.Now.ToString() + "\n";
            message += InformationGatherer.getOSInfo() + "\n";
            message += InformationGatherer.getOther() + "\n";
            message += "Error: " + errorMessage;
            return message;
        }
        /// <summary>
        /// Overloaded version for use with Exceptions
        /// </summary>
        /// <param name="errorMessage">Exception to build report from</param>
        public static string buildSimpleReport(Exception errorMessage) {
            string message = DateTime.Now.ToString() + "\nError: ";
            message += errorMessage.Message + "\nStack Trace: ";
            message += errorMessage.StackTrace + "\n Inner Exception: ";
            message += errorMessage.InnerException + "\n";
            return message;
        }
        /// <summary>
        /// Overloaded version for use with Exceptions
        /// </summary>
        /// <param name="errorMessage">Exception to build report from</param>
        public static string buildExtendedReport(Exception errorMessage) {
            string message = DateTime.Now.ToString() + "\n";
            message += InformationGatherer.getOSInfo() + "\n";
            message += InformationGatherer.getOther() + "\n";
            message += errorMessage.Message + "\nStack Trace: ";
            message += errorMessage.StackTrace + "\n Inner Exception: ";
            message += errorMessage.InnerException + "\n";
            return message;
        }
    }
}
