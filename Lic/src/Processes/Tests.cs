/*
 * Reads the first row of the Security table in two module databases, the shopping cart and the
 * accounting databases, and answers yes/no licensing questions from it. Every check except
 * copyRunning opens a connection, queries and disconnects for each database in turn, then reads
 * the first row by column position. When a Security table has no rows, those same checks write one
 * DEMO row into it and ignore any error while doing so. Nothing is shared between calls, and no
 * call order is required.
 */
using System.Collections;
using SharedTools;
using SharedTools.DatabaseTools;
using ModuleManager;
using Lic;
using Lic.Tools;

namespace Lic.Processes
{
	/// <summary>
	/// Has no fields, so each method builds its own connectors and queries again. Calling several
	/// checks in a row reads both tables once per check.
	/// </summary>
	public static class Tests
	{
		/// <summary>
		/// True only when both first rows have the calculated key in column 0 and neither holds
		/// DEMO. Also true when either table was empty, after that table is seeded, so a fresh
		/// install passes.
		/// </summary>
		public static bool validKey()
		{
			DatabaseConnector shoppingCartConnector = new DatabaseConnector(ModuleProcessor.shoppingCartModule.DatabaseConnectionString);
			DatabaseConnector accountingConnector = new DatabaseConnector(ModuleProcessor.accountingModule.DatabaseConnectionString);
			ArrayList sr1 = new ArrayList();
			ArrayList sr2 = new ArrayList();

			shoppingCartConnector.connect();
			// query fills the list with rows, and each row is cast to string[]. Columns are
			// therefore read by position, not by name, and all values arrive as strings.
			shoppingCartConnector.query("SELECT * FROM Security",out sr1);
			shoppingCartConnector.disconnect();
			accountingConnector.connect();
			accountingConnector.query("SELECT * FROM Security",out sr2);
			accountingConnector.disconnect();
			
			// Both tables must have rows for a real check. Otherwise the else branch seeds
			// whichever tables are empty.
			if(sr1.Count > 0 && sr2.Count > 0)
			{
				// A DEMO first column in either database fails the key check before any key is
				// calculated.
				if(((string[])sr1[0])[0] == "DEMO" || ((string[])sr2[0])[0] == "DEMO")
				{
					return false;
				}
				string key = SecurityTools.calculateKey();
				// An empty calculated key resets both tables to a DEMO row with 0 uses and Expired
				// set to True, unlike the 20-use seed used for empty tables. Each reset has its
				// own try, so a failure on one database still lets the other reset run, and errors
				// are dropped.
				if(key == string.Empty)
				{
					try
					{
						shoppingCartConnector.connect();
						shoppingCartConnector.nonQuery("DELETE FROM Security");
						shoppingCartConnector.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 0, False, True, False)");
						shoppingCartConnector.disconnect();
					}
					catch{}
					try
					{
						accountingConnector.connect();
						accountingConnector.nonQuery("DELETE FROM Security");
						accountingConnector.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 0, False, True, False)");
						accountingConnector.disconnect();
					}
					catch{}
					return false;
				}
				else if(key == ((string[])sr1[0])[0])
				{
					if(key == ((string[])sr2[0])[0])
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else
			{
				// Only an empty table is reseeded, so a populated table in the other database
				// keeps its row.
				if(sr1.Count == 0)
				{
					try
					{
						shoppingCartConnector.connect();
						shoppingCartConnector.nonQuery("DELETE FROM Security");
						shoppingCartConnector.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 20, False, False, False)");
						shoppingCartConnector.disconnect();
					}
					catch{}
				}
				if(sr2.Count == 0)
				{
					try
					{
						accountingConnector.connect();
						accountingConnector.nonQuery("DELETE FROM Security");
						accountingConnector.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 20, False, False, False)");
						accountingConnector.disconnect();
					}
					catch{}
				}
				// A missing row counts as valid here, unlike most other checks, which return false
				// in this case.
				return true;
			}
		}

		/// <summary>
		/// True when either first row has ID DEMO, and also when either table was empty. In the
		/// empty case DEMO rows have just been seeded, so the answer matches the new state.
		/// </summary>
		public static bool demoVersion()
		{
			DatabaseConnector shoppingCartConnector = new DatabaseConnector(ModuleProcessor.shoppingCartModule.DatabaseConnectionString);
			DatabaseConnector accountingConnector = new DatabaseConnector(ModuleProcessor.accountingModule.DatabaseConnectionString);
			ArrayList sr1 = new ArrayList();
			ArrayList sr2 = new ArrayList();

			shoppingCartConnector.connect();
			shoppingCartConnector.query("SELECT * FROM Security",out sr1);
			shoppingCartConnector.disconnect();
			accountingConnector.connect();
			accountingConnector.query("SELECT * FROM Security",out sr2);
			accountingConnector.disconnect();
			
			if(sr1.Count > 0 && sr2.Count > 0)
			{
				if(((string[])sr1[0])[0] == "DEMO" || ((string[])sr2[0])[0] == "DEMO")
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				if(sr1.Count == 0)
				{
					try
					{
						shoppingCartConnector.connect();
						shoppingCartConnector.nonQuery("DELETE FROM Security");
						shoppingCartConnector.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 20, False, False, False)");
						shoppingCartConnector.disconnect();
					}
					catch{}
				}
				if(sr2.Count == 0)
				{
					try
					{
						accountingConnector.connect();
						accountingConnector.nonQuery("DELETE FROM Security");
						accountingConnector.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 20, False, False, False)");
						accountingConnector.disconnect();
					}
					catch{}
				}
				return true;
			}
		}

		/// <summary>
		/// Compares SecurityTools.calcComputer with column index 9 of the shopping cart row only.
		/// Any exception inside the try, for example a row shorter than ten columns or a failure in
		/// calcComputer, returns false.
		/// </summary>
		public static bool checkComputer()
		{
			DatabaseConnector shoppingCartConnector = new DatabaseConnector(ModuleProcessor.shoppingCartModule.DatabaseConnectionString);
			DatabaseConnector accountingConnector = new DatabaseConnector(ModuleProcessor.accountingModule.DatabaseConnectionString);
			ArrayList sr1 = new ArrayList();
			ArrayList sr2 = new ArrayList();

			shoppingCartConnector.connect();
			shoppingCartConnector.query("SELECT * FROM Security",out sr1);
			shoppingCartConnector.disconnect();
			accountingConnector.connect();
			accountingConnector.query("SELECT * FROM Security",out sr2);
			accountingConnector.disconnect();

			if(sr1.Count > 0 && sr2.Count > 0)
			{
				try
				{
					string compString = SecurityTools.calcComputer();

					if(SecurityTools.calcComputer() != ((string[])sr1[0])[9])
					{
						return false;
					}
					// Else, return true
					else
					{
						return true;
					}
				}
				catch
				{
					return false;
				}
			}
			else
			{
				// Seeding happens here, but the method still returns false. A machine check
				// therefore fails on the call that creates the rows.
				if(sr1.Count == 0)
				{
					try
					{
						shoppingCartConnector.connect();
						shoppingCartConnector.nonQuery("DELETE FROM Security");
						shoppingCartConnector.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 20, False, False, False)");
						shoppingCartConnector.disconnect();
					}
					catch{}
				}
				if(sr2.Count == 0)
				{
					try
					{
						accountingConnector.connect();
						accountingConnector.nonQuery("DELETE FROM Security");
						accountingConnector.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 20, False, False, False)");
						accountingConnector.disconnect();
					}
					catch{}
				}
				return false;
			}
		}

		public static bool copyRunning()
		{
			return false;
		}

		/// <summary>
		/// ORs the boolean at column index 11 of both first rows. For example, True and False gives
		/// true, and False and False gives false.
		/// </summary>
		public static bool locked()
		{
			DatabaseConnector shoppingCartConnector = new DatabaseConnector(ModuleProcessor.shoppingCartModule.DatabaseConnectionString);
			DatabaseConnector accountingConnector = new DatabaseConnector(ModuleProcessor.accountingModule.DatabaseConnectionString);
			ArrayList sr1 = new ArrayList();
			ArrayList sr2 = new ArrayList();

			shoppingCartConnector.connect();
			shoppingCartConnector.query("SELECT * FROM Security",out sr1);
			shoppingCartConnector.disconnect();
			accountingConnector.connect();
			accountingConnector.query("SELECT * FROM Security",out sr2);
			accountingConnector.disconnect();

			if(sr1.Count > 0 && sr2.Count > 0)
			{
				bool lockedVar = false;
				// bool.Parse accepts True or False in any case, with surrounding whitespace.
				// Anything else throws, and the catch treats that value as locked.
				try
				{
					if(bool.Parse(((string[])sr1[0])[11]))
					{
						lockedVar = true;
					}
				}
				catch
				{
					lockedVar = true;
				}
				// A separate try per database means both values are always examined. Either one
				// alone is enough to set the flag.
				try
				{
					if(bool.Parse(((string[])sr2[0])[11]))
					{
						lockedVar = true;
					}
				}
				catch
				{
					lockedVar = true;
				}
				return lockedVar;
			}
			else
			{
				if(sr1.Count == 0)
				{
					try
					{
						shoppingCartConnector.connect();
						shoppingCartConnector.nonQuery("DELETE FROM Security");
						shoppingCartConnector.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 20, False, False, False)");
						shoppingCartConnector.disconnect();
					}
					catch{}
				}
				if(sr2.Count == 0)
				{
					try
					{
						accountingConnector.connect();
						accountingConnector.nonQuery("DELETE FROM Security");
						accountingConnector.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 20, False, False, False)");
						accountingConnector.disconnect();
					}
					catch{}
				}
				// Empty tables are seeded, and the method reports not locked.
				return false;
			}
		}
		
		/// <summary>
		/// Same pattern as locked, using column index 12. An unparsable value in either row counts
		/// as expired.
		/// </summary>
		public static bool expired()
		{
			DatabaseConnector shoppingCartConnector = new DatabaseConnector(ModuleProcessor.shoppingCartModule.DatabaseConnectionString);
			DatabaseConnector accountingConnector = new DatabaseConnector(ModuleProcessor.accountingModule.DatabaseConnectionString);
			ArrayList sr1 = new ArrayList();
			ArrayList sr2 = new ArrayList();

			shoppingCartConnector.connect();
			shoppingCartConnector.query("SELECT * FROM Security",out sr1);
			shoppingCartConnector.disconnect();
			accountingConnector.connect();
			accountingConnector.query("SELECT * FROM Security",out sr2);
			accountingConnector.disconnect();
			
			// Both rows must exist, otherwise the else branch seeds and returns false. For
			// example, values False and "abc" give true, because the parse of "abc" throws.
			if(sr1.Count > 0 && sr2.Count > 0)
			{
				bool expiredVar = false;
				try
				{
					if(bool.Parse(((string[])sr1[0])[12]))
					{
						expiredVar = true;
					}
				}
				catch
				{
					expiredVar = true;
				}
				try
				{
					if(bool.Parse(((string[])sr2[0])[12]))
					{
						expiredVar = true;
					}
				}
				catch
				{
					expiredVar = true;
				}
				return expiredVar;
			}
			else
			{
				if(sr1.Count == 0)
				{
					try
					{
						shoppingCartConnector.connect();
						shoppingCartConnector.nonQuery("DELETE FROM Security");
						shoppingCartConnector.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 20, False, False, False)");
						shoppingCartConnector.disconnect();
					}
					catch{}
				}
				if(sr2.Count == 0)
				{
					try
					{
						accountingConnector.connect();
						accountingConnector.nonQuery("DELETE FROM Security");
						accountingConnector.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 20, False, False, False)");
						accountingConnector.disconnect();
					}
					catch{}
				}
				return false;
			}
		}

		/// <summary>
		/// Same pattern as locked and expired, using column index 13. A value that cannot be parsed
		/// counts as broken.
		/// </summary>
		public static bool brokenSystem()
		{
			DatabaseConnector shoppingCartConnector = new DatabaseConnector(ModuleProcessor.shoppingCartModule.DatabaseConnectionString);
			DatabaseConnector accountingConnector = new DatabaseConnector(ModuleProcessor.accountingModule.DatabaseConnectionString);
			ArrayList sr1 = new ArrayList();
			ArrayList sr2 = new ArrayList();

			shoppingCartConnector.connect();
			shoppingCartConnector.query("SELECT * FROM Security",out sr1);
			shoppingCartConnector.disconnect();
			accountingConnector.connect();
			accountingConnector.query("SELECT * FROM Security",out sr2);
			accountingConnector.disconnect();
			
			if(sr1.Count > 0 && sr2.Count > 0)
			{
				bool brokenVar = false;
				try
				{
					if(bool.Parse(((string[])sr1[0])[13]))
					{
						brokenVar = true;
					}
				}
				catch
				{
					brokenVar = true;
				}
				try
				{
					if(bool.Parse(((string[])sr2[0])[13]))
					{
						brokenVar = true;
					}
				}
				catch
				{
					brokenVar = true;
				}
				// True if either database reports True or holds an unparsable value at index 13.
				return brokenVar;
			}
			else
			{
				if(sr1.Count == 0)
				{
					try
					{
						shoppingCartConnector.connect();
						shoppingCartConnector.nonQuery("DELETE FROM Security");
						shoppingCartConnector.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 20, False, False, False)");
						shoppingCartConnector.disconnect();
					}
					catch{}
				}
				if(sr2.Count == 0)
				{
					try
					{
						accountingConnector.connect();
						accountingConnector.nonQuery("DELETE FROM Security");
						accountingConnector.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired, Broken) VALUES('DEMO', 20, False, False, False)");
						accountingConnector.disconnect();
					}
					catch{}
				}
				return false;
			}
		}

		/// <summary>
		/// Reads only the shopping cart database, and true means column index 16 of the first row
		/// is anything other than string.Empty.
		/// </summary>
		public static bool registered()
		{
			DatabaseConnector shoppingCartConnector = new DatabaseConnector(ModuleProcessor.shoppingCartModule.DatabaseConnectionString);
			ArrayList sr1 = new ArrayList();
			ArrayList sr2 = new ArrayList();

			shoppingCartConnector.connect();
			shoppingCartConnector.query("SELECT * FROM Security",out sr1);
			shoppingCartConnector.disconnect();
			
			if(sr1.Count > 0)
			{
				if(((string[])sr1[0])[16] != string.Empty)
				{
					return true;
				}
			}
			else
			{
				// This seed inserts only four columns, so Broken and every other column take
				// whatever defaults the table defines.
				if(sr1.Count == 0)
				{
					try
					{
						shoppingCartConnector.connect();
						shoppingCartConnector.nonQuery("DELETE FROM Security");
						shoppingCartConnector.nonQuery("INSERT INTO Security (ID, UsesLeft, LOCKED, Expired) VALUES('DEMO', 20, False, False)");
						shoppingCartConnector.disconnect();
					}
					catch{}
				}
			}
			// Reached when the column equals string.Empty and also after seeding, so both cases
			// report not registered.
			return false;
		}
	}
}
