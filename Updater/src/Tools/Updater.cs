/*
 * Keeps the program's executables, libraries, add-ons and web-service files up to date in two
 * phases. checkForUpdates fetches the server's file list and compares it with local assembly
 * versions and with pending rows in the Upgrade table. It downloads ordinary files into a
 * VendorFiles folder under Common Program Files and records each one as an Upgrade row, hands
 * system files to a separate helper executable, and then refreshes web-service files. Later,
 * processUpdates copies the recorded downloads over their targets and deletes their rows.
 * checkUpdates stores installed versions in the Files table and calls the onUpgrade hook of each
 * module whose version changed.
 */
using System;
using System.Collections;
using SharedTools.DatabaseTools;
using System.Windows.Forms;
using Updater.Logic;
using System.IO;
using System.Xml;
using System.ComponentModel;
using System.Net;
using System.Reflection;
using System.Runtime.Remoting;
using ModuleManager.Interfaces;
using AddonManager.Interfaces;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Updater.Tools
{
    public static class Updater
    {

        /// <summary>
        /// Matches the DoWorkEventHandler signature, so it can run as a BackgroundWorker job. Any
        /// exception in any step stops the remaining steps and is shown as a message box with
        /// "updater" appended to it.
        /// </summary>
        public static void checkForUpdates(object sender, DoWorkEventArgs e)
        {
            try
            {
                WebService ws = new WebService();
                string response = ws.sendRequestXML("fileList", "<GETFILELIST />");

                Hashtable files = parseFiles(response);
                System.Collections.ArrayList systemFiles = new System.Collections.ArrayList();
                // The empty list created above is replaced, because getUpdateList assigns a new
                // list to its out parameter.
                ArrayList updateList = getUpdateList(files, out systemFiles);

                // Ordinary files are downloaded and recorded first. Then the helper process is
                // started for system files. Web-service files come last, and only if the steps
                // before them did not throw.
                downloadNewFiles(updateList);

                downloadSystemFiles(systemFiles);
                doWebserviceUpdates();
                

            }
            catch (Exception ex) { MessageBox.Show(ex.Message + "updater");  }
        }

        /// <summary>
        /// Does nothing when no system files were found. Otherwise it starts the helper executable
        /// hidden and without a shell, passes it the download locations, and does not wait for it
        /// to finish.
        /// </summary>
        private static void downloadSystemFiles(System.Collections.ArrayList systemFiles)
        {
            System.Diagnostics.ProcessStartInfo p;
            string parmData = "";
            if (systemFiles.Count > 0)
            {
                // The arguments are separated by spaces. With process id 4120 and locations a and
                // b, they become "getupdates 4120 a b ", so this process's id travels with the
                // file list.
                parmData = "getupdates " + System.Diagnostics.Process.GetCurrentProcess().Id.ToString() + " ";
                foreach (string sf in systemFiles)
                {
                    parmData = parmData + sf + " ";
                }
                p = new ProcessStartInfo();
                p.CreateNoWindow = true;
                p.UseShellExecute = false;
                // The helper is expected next to the running executable, in
                // Application.StartupPath.
                p.FileName = Application.StartupPath + @"\CourierUpdate.exe";
                p.WindowStyle = ProcessWindowStyle.Hidden;
                p.Arguments = parmData;
                Process.Start(p);
            }
        }

        /// <summary>
        /// For each file it downloads over FTP, it adds an Upgrade row that points from the
        /// downloaded copy to the file it replaces. processUpdates installs these later. At most
        /// one restart prompt is shown, after the loop ends.
        /// </summary>
        private static void downloadNewFiles(ArrayList files)
        {
            bool doRestart = false;



            foreach (file f in files)
            {

                try
                {
                    if (f.downloadLocation.ToLower().Contains("updates.vendor.example"))
                    {
                        FtpWebRequest request = (FtpWebRequest)FtpWebRequest.Create(f.downloadLocation);
                        request.Method = WebRequestMethods.Ftp.DownloadFile;

                        //Use regular expressions to determine if the URI contains credentials.
                        string strUserName = Regex.Match(f.downloadLocation, @"ftp://(.*?):(.*)@").Groups[1].Value;
                        string strPassword = Regex.Match(f.downloadLocation, @"ftp://(.*?):(.*?)@").Groups[2].Value;
                        request.Credentials = new NetworkCredential(strUserName, strPassword);

                        using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                        using (Stream responseStream = response.GetResponseStream())
                        {
                            // The VendorFiles folder is created on first use, so the FileStream
                            // below has a directory to write into.
                            if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + "\\VendorFiles\\"))
                            {
                                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + "\\VendorFiles\\");
                            }

                            using (FileStream fs = new FileStream(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles)+"\\VendorFiles\\" + f.filename, FileMode.Create))
                            {
                                // The buffer size only affects how many bytes are copied per read.
                                // FileMode.Create truncates any earlier download of the same name.
                                int bufferSize = 2047;
                                int readCount;
                                byte[] buffer = new byte[bufferSize];

                                // Copying stops when Read returns 0 at the end of the stream. The
                                // final Write of 0 bytes has no effect.
                                do
                                {
                                    readCount = responseStream.Read(buffer, 0, buffer.Length);
                                    fs.Write(buffer, 0, readCount);
                                } while (readCount != 0);

                                responseStream.Close();
                                fs.Flush();
                                fs.Close();
                                response.Close();
                            }
                        }

                    }
                }
                // A failed download records no upgrade; the next check tries it again.
                catch (Exception ) { continue; }
                // A new connection is opened and closed for every file that reaches this point.
                DatabaseConnector db = new DatabaseConnector(DatabaseConstants.databaseConnectionString);
                db.connect();
                bool exeRequried = false;
                bool restartRequried = false;
                // The server sends its flags as the string "1". Any other value, including null,
                // leaves the flag false.
                if (f.executeRequired == "1") exeRequried = true;
                if (f.restartRequired == "1") { restartRequried = true; doRestart = true; }

                // Single quotes in the two paths are doubled by escapeSql. The two booleans are
                // inserted as the text of bool.ToString, "True" or "False", which processUpdates
                // compares against. SystemFile is always false here, because system files never
                // reach this list.
                db.nonQuery("INSERT INTO Upgrade (ModuleFile, TempFile, RestartNow, ExecuteNow, SystemFile) VALUES('" + escapeSql(f.fileToUpdate) + "', '" + escapeSql(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + "\\VendorFiles\\" + f.filename) + "', " + restartRequried + ", " + exeRequried + ", false)");
                db.disconnect();
                
            }
            
            

            // Set if any recorded file asked for a restart. Exceptions from the dialog or from
            // Application.Restart are swallowed.
            if (doRestart)
            {
                try
                {
                    if (MessageBox.Show("An Upgrade has been downloaded that requires an immediate restart to install. Do you want to restart now?", "Restart Required", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Application.Restart();
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Doubles each single quote so the value fits inside a quoted SQL literal, so it's becomes
        /// it''s. A null value is returned unchanged.
        /// </summary>
        private static string escapeSql(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Reads each child of the FileList element into a file struct, keyed by its FileName
        /// attribute. A missing attribute makes .Value throw a NullReferenceException. A repeated
        /// FileName makes Hashtable.Add throw an ArgumentException. Both propagate to the catch in
        /// checkForUpdates.
        /// </summary>
        private static Hashtable parseFiles(string response)
        {
            Hashtable ht = new Hashtable();
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(response);
            foreach (XmlNode node in xmlDoc.SelectNodes("FileList"))
            {
                foreach (XmlNode sub in node.ChildNodes)
                {
                    file f = new file();                   
                    f.filename = sub.Attributes["FileName"].Value;
                    f.downloadLocation = sub.Attributes["fileLocation"].Value;
                    f.restartRequired = sub.Attributes["restartRequired"].Value;
                    f.version = sub.Attributes["Version"].Value;
                    f.executeRequired = sub.Attributes["executeRequired"].Value;
                    // Only the exact string "1" marks a system file.
                    if (sub.Attributes["systemFile"].Value == "1")
                    {
                        f.systemfile = true;
                    }
                    else
                    {
                        f.systemfile = false;
                    }
                    ht.Add(sub.Attributes["FileName"].Value, f);


                   
                }
            }
            return ht;

        }

        /// <summary>
        /// Maps each pending upgrade's target file name, without its path, to the assembly version
        /// read from its downloaded copy. getUpdateList uses this to avoid downloading a version
        /// that is already waiting to be installed.
        /// </summary>
        private static Hashtable getUpgradeTableList()
        {
            DatabaseConnector conn = new DatabaseConnector(DatabaseConstants.databaseConnectionString);
            conn.connect();
            ArrayList vals = new ArrayList();
            conn.query("SELECT * FROM Upgrade", out vals);
            conn.disconnect();
            Hashtable ht = new Hashtable();
            foreach (string[] s in vals)
            {
                // The version is read from the downloaded file on disk, not from a database
                // column, so the temp file has to exist.
                AssemblyName an = System.Reflection.AssemblyName.GetAssemblyName(s[DatabaseConstants.UPGRADE_TEMPFILE]);
                ht.Add(Path.GetFileName(s[DatabaseConstants.UPGRADE_MODULEFILE]), an.Version.ToString());

            }
            return ht;
        }


        /// <summary>
        /// Considers only local files whose file name also appears in the server list. A file is
        /// selected when its local assembly version is lower than the server version. If a pending
        /// upgrade exists for that file, the pending version must also differ from the server
        /// version. System files go to systemFiles as download locations. All others go to the
        /// returned list with fileToUpdate set.
        /// </summary>
        private static ArrayList getUpdateList (Hashtable serverFiles, out ArrayList systemFiles)
        {
            ArrayList updateList = new ArrayList();
            systemFiles = new ArrayList();

            ArrayList fl = getFileList();
            Hashtable ut = getUpgradeTableList();

            foreach (string file in fl)
            {
                if (serverFiles.ContainsKey(Path.GetFileName(file)))
                {
                    AssemblyName Assem = System.Reflection.AssemblyName.GetAssemblyName(file);
                    if (ut.ContainsKey(Path.GetFileName(file)))
                    {
                        if (ut[Path.GetFileName(file)].ToString() != ((Updater.file)serverFiles[Path.GetFileName(file)]).version)
                        {
                            if (Assem.Version.CompareTo(new Version(((Updater.file)serverFiles[Path.GetFileName(file)]).version)) < 0)
                            {
                                if (((Updater.file)serverFiles[Path.GetFileName(file)]).systemfile)
                                {
                                    systemFiles.Add(((Updater.file)serverFiles[Path.GetFileName(file)]).downloadLocation);
                                }
                                else
                                {
                                    // file is a struct, so f2 is a copy. The changed copy is
                                    // written back to the table and also added to the list.
                                    Updater.file f2;
                                    f2 = (Updater.file)serverFiles[Path.GetFileName(file)];
                                    f2.fileToUpdate = file;
                                    serverFiles[Path.GetFileName(file)] = f2;
                                    updateList.Add(f2);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (Assem.Version.CompareTo(new Version(((Updater.file)serverFiles[Path.GetFileName(file)]).version)) < 0)
                        {
                            if (((Updater.file)serverFiles[Path.GetFileName(file)]).systemfile)
                            {
                                systemFiles.Add(((Updater.file)serverFiles[Path.GetFileName(file)]).downloadLocation);
                            }
                            else
                            {
                                Updater.file f2;
                                f2 = (Updater.file)serverFiles[Path.GetFileName(file)];
                                f2.fileToUpdate = file;
                                serverFiles[Path.GetFileName(file)] = f2;
                                updateList.Add(f2);
                            }
                        }
                    }
                }
            }

            return updateList;
        }

        /// <summary>
        /// Installs recorded non-system downloads by overwriting each target with its temp copy and
        /// then deleting the temp copy. Copy failures are swallowed. A row is removed only once its
        /// temp file is gone. If any row asks to be executed, that file is launched afterwards.
        /// </summary>
        public static void processUpdates()
        {
            bool displayMessage = false;
            string setupFile = string.Empty;
            DatabaseConnector db = new DatabaseConnector(DatabaseConstants.databaseConnectionString);
            db.connect();
            ArrayList al = new ArrayList();
            db.query("SELECT * FROM Upgrade WHERE SystemFile = false", out al);

            if (al.Count > 0)
            {
                foreach (string[] entry in al)
                {
                    // The comparison is against the text "True" that downloadNewFiles stored. It
                    // is a case-sensitive string match.
                    if (entry[DatabaseConstants.UPGRADE_RESTARTNOW] == "True")
                    {
                        displayMessage = true;

                    }
                    // When several rows ask to be executed, the last one read wins, because each
                    // overwrites setupFile.
                    if (entry[DatabaseConstants.UPGRADE_EXECUTENOW] == "True")
                    {
                        // executable file
                        setupFile = entry[DatabaseConstants.UPGRADE_MODULEFILE];
                    }

                    try
                    {
                        // The third argument lets the copy overwrite an existing target. The temp
                        // file is deleted only if the copy succeeded, since a throw skips the
                        // Delete.
                        File.Copy(entry[DatabaseConstants.UPGRADE_TEMPFILE], entry[DatabaseConstants.UPGRADE_MODULEFILE], true);
                        File.Delete(entry[DatabaseConstants.UPGRADE_TEMPFILE]);
                    }
                    catch
                    { }

                    // An upgrade whose file could not be copied stays for the next start.
                    if (!File.Exists(entry[DatabaseConstants.UPGRADE_TEMPFILE]))
                        db.nonQueryParams("DELETE FROM Upgrade WHERE ID = @p0", entry[DatabaseConstants.UPGRADE_ID]);
                }

            }

            db.disconnect();

            // Runs after the database connection is closed. The path launched is the target
            // ModuleFile, which is the freshly copied file.
            if (setupFile != string.Empty)
            {
                MessageBox.Show("An Upgrade has been downloaded that requires an small setup to run to install. The installer will launch now. And this will close Courier. Please wait till any running processes finish before clicking ok.", "Required Upgrade", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                try
                {
                    // Passes this process's id as the only argument.
                    Process.Start(setupFile, Process.GetCurrentProcess().Id.ToString());
                }
                catch
                {
                    MessageBox.Show("Error executing update setup: " + setupFile, "Error Updating", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }


            }

        }

        /// <summary>
        /// Runs only when the shopping-cart module's stored login passes testAccount. It compares
        /// the server's web-service file versions with those reported by that module, installs each
        /// newer or missing file through the WebServices updater, and then deletes the same-named
        /// file from VendorFiles.
        /// </summary>
        public static void doWebserviceUpdates()
        {
            if (ModuleManager.ModuleProcessor.shoppingCartModule.testAccount(ModuleManager.ModuleProcessor.shoppingCartModule.LoginID, ModuleManager.ModuleProcessor.shoppingCartModule.LoginPassword))
            {
                Hashtable ht;
                ht = ModuleManager.ModuleProcessor.shoppingCartModule.getWebServiceFileVersions();
                WebService ws = new WebService();
                string response = ws.sendRequestXML("nonAuth", "<GETWEBSERVICEFILES />");
                // compare versions and only update files that need to be
                Hashtable pr = parseAvailableWebServiceData(response);
                ArrayList al = getWebServiceFilesToUpdate(pr, ht);
                // Each entry is a download location. Only its file-name part is used to build the
                // VendorFiles path that is deleted.
                foreach (string file in al)
                {
                    WebServices.Tools.Updater.updateFile(file);
                    File.Delete(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + "\\VendorFiles\\" + Path.GetFileName(file));


                }
                
            }
        }



        /// <summary>
        /// Holds one entry from the server's WebServiceFiles list. All three fields are copied from
        /// the element's attributes.
        /// </summary>
        private struct webServiceFile
        {
            public string name;
            public string version;
            public string fileLocation;
        }

        /// <summary>
        /// Builds a Name-to-webServiceFile table from the WebServiceFiles element. A child with a
        /// missing attribute or a repeated Name is skipped by the inner catch, so the first entry
        /// with a name is kept. XML that fails to parse returns an empty table.
        /// </summary>
        private static Hashtable parseAvailableWebServiceData(string xml)
        {
            Hashtable myHash = new Hashtable();
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xml);
                foreach (XmlNode node in xmlDoc.SelectNodes("WebServiceFiles"))
                {
                    foreach (XmlNode sub in node.ChildNodes)
                    {
                        // The struct is added only after all three attributes have been read, so a
                        // partly read entry is never stored.
                        try{
                        webServiceFile wsf = new webServiceFile();
                        wsf.fileLocation = sub.Attributes["FileLocation"].Value;
                        wsf.name = sub.Attributes["Name"].Value;
                        wsf.version = sub.Attributes["Version"].Value;
                        myHash.Add(sub.Attributes["Name"].Value, wsf);
                        }
                        catch { }
                      

                    }
                }
            }
            catch { }
            return myHash;


        }

        /// <summary>
        /// Returns the locations to download. A file the module doesn't have yet is included only
        /// if its name without extension ends with the module's webServiceFileSubFix. A file it has
        /// is included only if the available version is higher.
        /// </summary>
        public static ArrayList getWebServiceFilesToUpdate(Hashtable availableFiles, Hashtable currentFiles)
        {
            ArrayList ret = new ArrayList();
            foreach (DictionaryEntry de in availableFiles)
            {
               if (!(currentFiles.ContainsKey(de.Key)))
                    {
                        
                        // For a suffix of "WS", the name OrdersWS.dll qualifies and Orders.dll
                        // does not.
                        if (Path.GetFileNameWithoutExtension(de.Key.ToString()).EndsWith(ModuleManager.ModuleProcessor.shoppingCartModule.webServiceFileSubFix))
                        {
                           ret.Add(((webServiceFile)de.Value).fileLocation);
                         }
                    }
                    else
                    {
                        // Both values must parse as System.Version. Current "2.0" against
                        // available "2.1" compares below 0, so the location is added.
                        Version current = new Version(currentFiles[de.Key].ToString());
                        Version available = new Version(((webServiceFile)de.Value).version);
                        if (current.CompareTo(available) < 0)
                        {
                            ret.Add(((webServiceFile)de.Value).fileLocation);
                        }
                    }
            }

            return ret;

        }

        /// <summary>
        /// Records the version of every assembly in the program folders in the Files table. A file
        /// seen for the first time is only inserted. A file whose version changed is updated and
        /// has its upgrade hook run with the new version.
        /// </summary>
        public static void checkUpdates()
        {
            Type mt;
            ArrayList fileList = getFileList();
            DatabaseConnector db = new DatabaseConnector(DatabaseConstants.databaseConnectionString);
            db.connect();
            foreach (string file in fileList)
            {
                // check each file to ensure correct version; a native file has none and is skipped.
                AssemblyName Assem;
                try { Assem = System.Reflection.AssemblyName.GetAssemblyName(file); }
                catch (BadImageFormatException) { continue; }

                ArrayList foundFile = new ArrayList();
                db.query("SELECT Version FROM Files WHERE File = '" + escapeSql(Path.GetFileName(file)) + "'", out foundFile);
                if (foundFile.Count > 0)
                {

                    // Any difference triggers the hook, including a version that is older than the
                    // stored one, because the test is != 0 and not < 0.
                    if (Assem.Version.CompareTo(new Version(((string[])foundFile[0])[0])) != 0)
                    {
                        db.nonQuery("UPDATE Files SET Version = '" + Assem.Version.ToString() + "' WHERE File = '" + escapeSql(Path.GetFileName(file)) + "'");

                        // The type is looked up in a fixed order: add-on, then shopping-cart
                        // module, then accounting module. Only the first type found gets its hook
                        // run. An assembly with none of the three types only gets its version
                        // updated.
                        mt = Assembly.LoadFrom(file).GetType("CourierAddons.CourierAddon");
                        if (mt != null)
                        {
                            runAddonUpdate(file, Assem.Version.ToString());
                        }
                        else
                        {
                            mt = Assembly.LoadFrom(file).GetType("ShoppingCartModules.ShoppingCartModule");
                            if (mt != null)
                            {
                                runShoppingUpdate(file, Assem.Version.ToString());
                            }
                            else
                            {
                                mt = Assembly.LoadFrom(file).GetType("AccountingModules.AccountingModule");
                                if (mt != null)
                                {
                                    runAccountingUpdate(file, Assem.Version.ToString());
                                }
                            }
                        }

                    }

                }
                else
                {
                    // Nothing is run for a file seen for the first time. Only a later version
                    // change runs its hook.
                    db.nonQuery("INSERT INTO Files (File, Version) VALUES('" + escapeSql(Path.GetFileName(file)) + "', '" + Assem.Version.ToString() + "')");
                }
            }

            db.disconnect();
        }



        /// <summary>
        /// Creates the named type from the given file and calls onUpgrade with the version.
        /// runAccountingUpdate and runShoppingUpdate below follow the same pattern with their own
        /// type name and interface.
        /// </summary>
        public static void runAddonUpdate(string addonDLL, string version)
        {
            ObjectHandle handle = Activator.CreateInstanceFrom(addonDLL, "CourierAddons.CourierAddon");
            ICourierAddon addon = handle.Unwrap() as ICourierAddon;
            addon.onUpgrade(version);
        }

        public static void runAccountingUpdate(string addonDLL, string version)
        {
            ObjectHandle handle = Activator.CreateInstanceFrom(addonDLL, "AccountingModules.AccountingModule");
            IAccountingModule addon = handle.Unwrap() as IAccountingModule;
            addon.onUpgrade(version);
        }

        public static void runShoppingUpdate(string addonDLL, string version)
        {
            ObjectHandle handle = Activator.CreateInstanceFrom(addonDLL, "ShoppingCartModules.ShoppingCartModule");
            IShoppingCartModule addon = handle.Unwrap() as IShoppingCartModule;
            addon.onUpgrade(version);
        }


        /// <summary>
        /// Returns full paths in a fixed order: exes in the startup folder, then dlls in the
        /// startup folder, then dlls in its Addons subfolder. Subfolders are not searched beyond
        /// Addons.
        /// </summary>
        public static ArrayList getFileList()
        {
            ArrayList ret = new ArrayList();

            string[] arr = System.IO.Directory.GetFileSystemEntries(Application.StartupPath + "\\", "*.exe");
            string[] dlls = System.IO.Directory.GetFileSystemEntries(Application.StartupPath + "\\", "*.dll");
            string[] addons = System.IO.Directory.GetFileSystemEntries(Application.StartupPath + "\\Addons" , "*.dll");

            foreach (string s in arr)
            {
                ret.Add(s);
            }
            foreach (string s in dlls)
            {
                ret.Add(s);
            }
            foreach (string s in addons)
            {
                ret.Add(s);
            }
            return ret;
        }



        /// <summary>
        /// Describes one server file entry. restartRequired and executeRequired stay as the
        /// server's strings ("1" means yes). fileToUpdate is filled in by getUpdateList with the
        /// local path to replace.
        /// </summary>
        public struct file
        {
            public string filename;
            public string version;
            public string downloadLocation;
            public string restartRequired;
            public string executeRequired;
            public string fileToUpdate;
            /// <summary>
            /// This is set from the server's systemFile attribute. It decides whether the file goes
            /// to the helper executable or to the Upgrade table.
            /// </summary>
            public bool systemfile;
        }







    }

}
