/*
 * Holds the settings for one FTP transfer; Port starts at 21, Passive at false, strings unset.
 */
namespace SharedTools.FtpTools
{
    public class FtpSettings
    {
        public string Host;
        public string Username;
        public string Password;
        public string TargetFolder;
        public string SourceFile;
        public int    Port = 21;
        public bool Passive;
    }
}
