using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace System.Configuration
{
    /// <summary>
    /// Settings kept in a file, encrypted for the current user. Each write saves the file at once.
    /// </summary>
    public class PersistentDictionaryCripted
    {
        private string file;
        private Hashtable values = new Hashtable();

        public PersistentDictionaryCripted(string file)
        {
            this.file = file;
            if (file == null || !File.Exists(file))
                return;
            byte[] plain = ProtectedData.Unprotect(File.ReadAllBytes(file), null, DataProtectionScope.CurrentUser);
            foreach (string line in Encoding.UTF8.GetString(plain).Split('\n'))
            {
                int split = line.IndexOf('=');
                if (split > 0)
                    values[Uri.UnescapeDataString(line.Substring(0, split))] = Uri.UnescapeDataString(line.Substring(split + 1));
            }
        }

        /// <summary>
        /// The stored value, or null when the key was never set.
        /// </summary>
        public string this[string key]
        {
            get { return (string)values[key]; }
            set
            {
                values[key] = value;
                StringBuilder text = new StringBuilder();
                foreach (DictionaryEntry entry in values)
                    text.Append(Uri.EscapeDataString((string)entry.Key)).Append('=').Append(Uri.EscapeDataString((string)entry.Value ?? string.Empty)).Append('\n');
                File.WriteAllBytes(file, ProtectedData.Protect(Encoding.UTF8.GetBytes(text.ToString()), null, DataProtectionScope.CurrentUser));
            }
        }
    }
}
