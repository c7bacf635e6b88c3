/*
 * Exposes a static AppSettings property that builds a new PersistentDictionaryCripted over the
 * static file path on every read.
 */
using System.Configuration;

namespace System.Configuration
{
    public class CriptedLocal
    {
        public static string file;
        public static PersistentDictionaryCripted AppSettings
        {
            get
            {
                return new PersistentDictionaryCripted(file);

            }
        }
        public static bool proccessing;    
 

    }
}
