using System;

namespace SharedTools.ErrorReportingTools.Processors
{
    /// <summary>
    /// Facts about the machine for the extended error reports.
    /// </summary>
    public static class InformationGatherer
    {
        public static string getOSInfo()
        {
            return "OS: " + Environment.OSVersion.VersionString + (Environment.Is64BitOperatingSystem ? " (64-bit)" : " (32-bit)");
        }

        public static string getOther()
        {
            return "Machine: " + Environment.MachineName + ", CLR: " + Environment.Version + ", Processors: " + Environment.ProcessorCount
                + ", Working set: " + Environment.WorkingSet + ", Folder: " + Environment.CurrentDirectory;
        }
    }
}
