namespace SharedTools.ErrorReportingTools
{
    /// <summary>
    /// Logging Constants.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Just put a single line in the log
        /// </summary>
        public const int LOGSIMPLE = 0;
        /// <summary>
        /// Put date and time in the log entry
        /// </summary>
        public const int LOGEXTENDED = 1;
    }
}
