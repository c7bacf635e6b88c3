/*
 * Static commands that rewrite the licensing state kept in a Security table, first in the shopping
 * cart module's database and then in the accounting module's. Each database is reached through its
 * own DatabaseConnector, built from that module's connection string. Most commands follow one
 * shape per database: connect, then run an UPDATE with no WHERE clause, so every row changes. If
 * nonQuery reports false, the command reconnects, deletes every row and inserts one fresh 'DEMO'
 * row with fixed flags. An exception thrown by that fallback is swallowed, but one thrown by the
 * first UPDATE is not caught here. The methods share no state and need no particular call order.
 */
using SharedTools.DatabaseTools;
using ModuleManager;

namespace Lic.Processes
{
    /// <summary>
    /// Summary description for Commands.
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// Puts both databases back to a fresh trial: ID 'DEMO', 20 uses, and the LOCKED, Expired
        /// and Broken flags cleared.
        /// </summary>
        public static void resetTrial()
        {
            DatabaseConnector dbCart = new DatabaseConnector(ModuleProcessor.shoppingCartModule.DatabaseConnectionString);
            DatabaseConnector dbAcct = new DatabaseConnector(ModuleProcessor.accountingModule.DatabaseConnectionString);

            dbCart.connect();
            // The UPDATE changes every row. Only when nonQuery returns false does the
            // delete-and-insert fallback run, and the row it inserts starts with 0 uses rather
            // than 20.
            if (!dbCart.nonQuery("UPDATE Security SET UsesLeft = 20, ID = 'DEMO', Expired = False, LOCKED = False, Broken = False", true))
            {
                try
                {
                    // The fallback connects again before its statements, and any exception thrown
                    // inside this block is caught and ignored.
                    dbCart.connect();
                    // Deleting every row first means that, once the insert succeeds, the table
                    // holds a single row.
                    dbCart.nonQuery("DELETE FROM Security");
                    dbCart.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 0, False, False, False)");
                    dbCart.disconnect();
                }
                catch
                {
                    //it's not installed
                }
            }
            // Runs on both paths, after the fallback's own disconnect when that branch was taken.
            dbCart.disconnect();


            // The accounting database gets the same steps only after the cart database is
            // finished, so an exception escaping the cart UPDATE stops the method before this
            // point.
            dbAcct.connect();
            if (!dbAcct.nonQuery("UPDATE Security SET UsesLeft = 20, ID = 'DEMO', Expired = False, LOCKED = False, Broken = False", true))
            {
                try
                {
                    dbAcct.connect();
                    dbAcct.nonQuery("DELETE FROM Security");
                    dbAcct.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 0, False, False, False)");
                    dbAcct.disconnect();
                }
                catch
                {
                    //it's not installed
                }
            }
            dbAcct.disconnect();
        }
        public static void sendErrorLog()
        {
        }
        /// <summary>
        /// Throws a DivideByZeroException every time it is called. Dividing by a local that holds 0
        /// moves the error to run time, because a literal 1 / 0 would be rejected at compile time
        /// in C#.
        /// </summary>
        public static void runFailure()
        {
            int error = 0;
            int shouldFail = 1 / error;
        }
        /// <summary>
        /// Sets Broken on every row of both databases. Its fallback is the only row inserted in
        /// this class with LOCKED, Expired and Broken all True.
        /// </summary>
        public static void breakSystem()
        {
            DatabaseConnector dbCart = new DatabaseConnector(ModuleProcessor.shoppingCartModule.DatabaseConnectionString);
            DatabaseConnector dbAcct = new DatabaseConnector(ModuleProcessor.accountingModule.DatabaseConnectionString);

            dbCart.connect();


            if (!dbCart.nonQuery("UPDATE Security SET Broken = True", true))
            {
                try
                {
                    dbCart.connect();
                    dbCart.nonQuery("DELETE FROM Security");
                    dbCart.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 0, True, True, True)");
                    dbCart.disconnect();
                }
                catch
                {
                    // Unlike the other commands, a failed fallback here disconnects inside the
                    // catch, before the disconnect below that always runs.
                    dbCart.disconnect();
                }

            }
            dbCart.disconnect();



            dbAcct.connect();

            if (!dbAcct.nonQuery("UPDATE Security SET Broken = True", true))
            {
                try
                {
                    dbAcct.connect();
                    dbAcct.nonQuery("DELETE FROM Security");
                    dbAcct.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 0, True, True, True)");
                    dbAcct.disconnect();
                }
                catch
                {
                    dbAcct.disconnect();
                }

            }

            dbAcct.disconnect();
        }
        /// <summary>
        /// Clears Broken in both databases. Its fallback row is not a clean trial: Expired stays
        /// True and UsesLeft is 0, the same row that unLock and expire insert.
        /// </summary>
        public static void fixSystem()
        {
            DatabaseConnector dbCart = new DatabaseConnector(ModuleProcessor.shoppingCartModule.DatabaseConnectionString);
            DatabaseConnector dbAcct = new DatabaseConnector(ModuleProcessor.accountingModule.DatabaseConnectionString);

            dbCart.connect();

            if (!dbCart.nonQuery("UPDATE Security SET Broken = False", true))
            {
                try
                {
                    dbCart.connect();
                    dbCart.nonQuery("DELETE FROM Security");
                    dbCart.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 0, False, True, False)");
                    dbCart.disconnect();
                }
                catch
                {
                    //it's not installed
                }
            }
            dbCart.disconnect();


            dbAcct.connect();

            if (!dbAcct.nonQuery("UPDATE Security SET Broken = False", true))
            {
                try
                {
                    dbAcct.connect();
                    dbAcct.nonQuery("DELETE FROM Security");
                    dbAcct.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 0, False, True, False)");
                    dbAcct.disconnect();
                }
                catch
                {
                    //it's not installed
                }
            }

            dbAcct.disconnect();
        }
        /// <summary>
        /// Sets LOCKED on every row of both databases. If the UPDATE reports false, the replacement
        /// row is locked and expired but not broken, with 0 uses.
        /// </summary>
        public static void lockOut()
        {
            DatabaseConnector dbCart = new DatabaseConnector(ModuleProcessor.shoppingCartModule.DatabaseConnectionString);
            DatabaseConnector dbAcct = new DatabaseConnector(ModuleProcessor.accountingModule.DatabaseConnectionString);

            dbCart.connect();

            if (!dbCart.nonQuery("UPDATE Security SET LOCKED = True", true))
            {
                try
                {
                    dbCart.connect();
                    dbCart.nonQuery("DELETE FROM Security");
                    dbCart.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 0, True, True, False)");
                    dbCart.disconnect();
                }
                catch
                {
                    //it's not installed
                }
            }
            dbCart.disconnect();



            dbAcct.connect();

            if (!dbAcct.nonQuery("UPDATE Security SET LOCKED = True", true))
            {
                try
                {
                    dbAcct.connect();
                    dbAcct.nonQuery("DELETE FROM Security");
                    dbAcct.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 0, True, True, False)");
                    dbAcct.disconnect();
                }
                catch
                {
                    //it's not installed
                }
            }

            dbAcct.disconnect();
        }
        /// <summary>
        /// Clears LOCKED in both databases. The fallback row it writes is still expired and has 0
        /// uses, so only the UPDATE path leaves the other columns as they were.
        /// </summary>
        public static void unLock()
        {
            DatabaseConnector dbCart = new DatabaseConnector(ModuleProcessor.shoppingCartModule.DatabaseConnectionString);
            DatabaseConnector dbAcct = new DatabaseConnector(ModuleProcessor.accountingModule.DatabaseConnectionString);

            dbCart.connect();

            if (!dbCart.nonQuery("UPDATE Security SET LOCKED = False", true))
            {
                try
                {
                    dbCart.connect();
                    dbCart.nonQuery("DELETE FROM Security");
                    dbCart.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 0, False, True, False)");
                    dbCart.disconnect();
                }
                catch
                {
                    //it's not installed
                }
            }
            dbCart.disconnect();


            dbAcct.connect();

            if (!dbAcct.nonQuery("UPDATE Security SET LOCKED = False", true))
            {
                try
                {
                    dbAcct.connect();
                    dbAcct.nonQuery("DELETE FROM Security");
                    dbAcct.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 0, False, True, False)");
                    dbAcct.disconnect();
                }
                catch
                {
                    //it's not installed
                }
            }

            dbAcct.disconnect();
        }
        /// <summary>
        /// Sets Expired on every row of both databases. The fallback is a 'DEMO' row with Expired
        /// True, LOCKED and Broken False, and 0 uses.
        /// </summary>
        public static void expire()
        {
            DatabaseConnector dbCart = new DatabaseConnector(ModuleProcessor.shoppingCartModule.DatabaseConnectionString);
            DatabaseConnector dbAcct = new DatabaseConnector(ModuleProcessor.accountingModule.DatabaseConnectionString);


            dbCart.connect();


            if (!dbCart.nonQuery("UPDATE Security SET Expired = True", true))
            {
                try
                {
                    dbCart.connect();
                    dbCart.nonQuery("DELETE FROM Security");
                    dbCart.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 0, False, True, False)");
                    dbCart.disconnect();
                }
                catch
                {
                    //it's not installed
                }

            }

            dbCart.disconnect();


            dbAcct.connect();

            if (!dbAcct.nonQuery("UPDATE Security SET Expired = True", true))
            {
                try
                {
                    dbAcct.connect();
                    dbAcct.nonQuery("DELETE FROM Security");
                    dbAcct.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 0, False, True, False)");
                    dbAcct.disconnect();
                }
                catch
                {
                    //it's not installed
                }
            }


            dbAcct.disconnect();
        }
        /// <summary>
        /// Clears Expired in both databases. Its fallback is the only one here that inserts a fixed
        /// nonzero count, 5 uses, with all three flags False.
        /// </summary>
        public static void unExpire()
        {
            DatabaseConnector dbCart = new DatabaseConnector(ModuleProcessor.shoppingCartModule.DatabaseConnectionString);
            DatabaseConnector dbAcct = new DatabaseConnector(ModuleProcessor.accountingModule.DatabaseConnectionString);


            dbCart.connect();


            if (!dbCart.nonQuery("UPDATE Security SET Expired = False", true))
            {
                try
                {
                    dbCart.connect();
                    dbCart.nonQuery("DELETE FROM Security");
                    dbCart.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 5, False, False, False)");
                    dbCart.disconnect();
                }
                catch
                {
                    //it's not installed
                }

            }

            dbCart.disconnect();


            dbAcct.connect();

            if (!dbAcct.nonQuery("UPDATE Security SET Expired = False", true))
            {
                try
                {
                    dbAcct.connect();
                    dbAcct.nonQuery("DELETE FROM Security");
                    dbAcct.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 5, False, False, False)");
                    dbAcct.disconnect();
                }
                catch
                {
                    //it's not installed
                }
            }


            dbAcct.disconnect();
        }
        /// <summary>
        /// Touches only the shopping cart database, overwriting the web service user name and
        /// password columns on every row with fixed text.
        /// </summary>
        public static void heartattack()
        {
            DatabaseConnector dbCart = new DatabaseConnector(ModuleProcessor.shoppingCartModule.DatabaseConnectionString);

            dbCart.connect();


            if (!dbCart.nonQuery("UPDATE Security SET WebServiceUserName = 'Died', WebServicePassword = 'heartattack'", true))
            {
                // Nothing is rewritten when the UPDATE reports false: this branch only reconnects
                // and disconnects, so the table stays as it was.
                try
                {
                    dbCart.connect();
                    dbCart.disconnect();
                }
                catch
                {
                    //it's not installed
                }

            }

            dbCart.disconnect();
        }

        /// <summary>
        /// Writes the given count into UsesLeft and clears Expired in both databases, leaving
        /// LOCKED and Broken untouched on the UPDATE path.
        /// </summary>
        public static void setUses(int usesLeft)
        {
            DatabaseConnector dbCart = new DatabaseConnector(ModuleProcessor.shoppingCartModule.DatabaseConnectionString);
            DatabaseConnector dbAcct = new DatabaseConnector(ModuleProcessor.accountingModule.DatabaseConnectionString);

            dbCart.connect();


            // The int is joined to the SQL as decimal text, so setUses(7) sends UPDATE Security
            // SET Expired = False, UsesLeft = 7, and setUses(-3) ends in UsesLeft = -3; no range
            // check is made.
            if (!dbCart.nonQuery("UPDATE Security SET Expired = False, UsesLeft = " + usesLeft, true))
            {
                try
                {
                    dbCart.connect();
                    dbCart.nonQuery("DELETE FROM Security");
                    // The fallback row carries the same count, for example VALUES('DEMO', 7,
                    // False, False, False) for setUses(7), and clears all three flags, including
                    // any LOCKED or Broken set earlier.
                    dbCart.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', " + usesLeft + ", False, False, False)");
                    dbCart.disconnect();
                }
                catch
                {
                    //it's not installed
                }

            }

            dbCart.disconnect();


            // The accounting database receives the same UPDATE and fallback with the same count,
            // after the cart database has been disconnected.
            dbAcct.connect();

            if (!dbAcct.nonQuery("UPDATE Security SET Expired = False, UsesLeft = " + usesLeft, true))
            {
                try
                {
                    dbAcct.connect();
                    dbAcct.nonQuery("DELETE FROM Security");
                    dbAcct.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', " + usesLeft + ", False, False, False)");
                    dbAcct.disconnect();
                }
                catch
                {
                    //it's not installed
                }
            }


            dbAcct.disconnect();
        }
    }
}
