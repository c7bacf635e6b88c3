using System.IO;
using System.Windows.Forms;
using System.Collections;

namespace SharedTools.SoundTools
{
    public static class SoundTools
    {
        public static ArrayList getSounds()
        {
            ArrayList sounds = new ArrayList();
            // The media folder of the Windows folder, wherever Windows is installed. Throws if it is
            // missing, before the application folder is read.
            string[] ss = Directory.GetFileSystemEntries(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Windows), "media"), "*.wav");
            for (int i = 0; i < ss.Length; i++)
            {
                sounds.Add(ss[i]);
            }

            // Results are appended after the system sounds, so system entries always come first.
            ss = Directory.GetFileSystemEntries(Application.StartupPath + @"\Sounds", "*.wav");
            for (int i = 0; i < ss.Length; i++)
            {
                sounds.Add(ss[i]);
            }
            return sounds;
        }
    }
}
