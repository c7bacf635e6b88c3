using System;
using System.Collections;
using SharedTools.Cryptographytools;
using SharedTools.DatabaseTools;
using ModuleManager;
using Lic.Logic;

namespace Lic.Tools
{
    /// <summary>
    /// Reads and writes the Security rows that both module databases hold. This copy makes no
    /// licence key: every install runs as the demo.
    /// </summary>
    public static class SecurityTools
    {
        /// <summary>
        /// The uses left, the lower of the two databases; a database without a Security row
        /// counts as none left.
        /// </summary>
        public static int getUsesLeft()
        {
            int cart = readUses(ModuleProcessor.shoppingCartModule.DatabaseConnectionString);
            int acct = readUses(ModuleProcessor.accountingModule.DatabaseConnectionString);
            return Math.Min(cart, acct);
        }

        /// <summary>
        /// Writes the count to every Security row of both databases.
        /// </summary>
        public static void setUsesLeft(int usesLeft)
        {
            writeUses(ModuleProcessor.shoppingCartModule.DatabaseConnectionString, usesLeft);
            writeUses(ModuleProcessor.accountingModule.DatabaseConnectionString, usesLeft);
        }

        public static string getRegisteredWebserviceUserName()
        {
            return readCartField(DatabaseConstants.SECURITY_WEBSERVICE_USERNAME);
        }

        public static string getRegisteredWebservicePassword()
        {
            return readCartField(DatabaseConstants.SECURITY_WEBSERVICE_PASSWORD);
        }

        /// <summary>
        /// Names this computer as Security.ComputerID records it: a hash of machine and user.
        /// </summary>
        public static string calcComputer()
        {
            return Cryptographer.MD5Hash(Environment.MachineName + "|" + Environment.UserName);
        }

        /// <summary>
        /// The registered key for this computer. No key is made here, so this is always empty and
        /// Tests.validKey turns any non-DEMO ID back into an expired demo.
        /// </summary>
        public static string calculateKey()
        {
            return string.Empty;
        }

        /// <summary>
        /// An upgrade needs a key from the vendor, which this copy cannot make; the licence is
        /// left as it is and false is returned.
        /// </summary>
        public static bool upgradeLicense(string level, bool notify)
        {
            return false;
        }

        private static int readUses(string connectionString)
        {
            DatabaseConnector db = new DatabaseConnector(connectionString);
            ArrayList rows = new ArrayList();
            try
            {
                db.connect();
                db.query("SELECT UsesLeft FROM Security", out rows);
            }
            catch
            {
            }
            db.disconnect();
            int uses;
            if (rows.Count == 0 || !int.TryParse(((string[])rows[0])[0], out uses))
                return 0;
            return uses;
        }

        private static void writeUses(string connectionString, int usesLeft)
        {
            DatabaseConnector db = new DatabaseConnector(connectionString);
            db.connect();
            db.nonQueryParams("UPDATE Security SET UsesLeft = @p0", usesLeft);
            db.disconnect();
        }

        private static string readCartField(int column)
        {
            DatabaseConnector db = new DatabaseConnector(ModuleProcessor.shoppingCartModule.DatabaseConnectionString);
            ArrayList rows = new ArrayList();
            db.connect();
            db.query("SELECT * FROM Security", out rows);
            db.disconnect();
            if (rows.Count == 0 || ((string[])rows[0]).Length <= column)
                return string.Empty;
            return ((string[])rows[0])[column];
        }
    }
}
