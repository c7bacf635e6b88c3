namespace SharedTools.FileTools
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;

    using Brush = System.Drawing.Brush;
    using Color = System.Drawing.Color;
    using Image = System.Drawing.Image;
    using Rectangle = System.Drawing.Rectangle;
                                
    public static class FileReader
    {
        /// <summary>
        /// The buffer must hold MAX_PATH characters; SHGetFolderPath writes up to this many.
        /// </summary>
        private const int MAX_PATH = 260;


        [DllImport(@"shfolder.dll", CharSet = CharSet.Auto)]

        private static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, int dwFlags, StringBuilder lpszPath);


        ///<summary>
        /// Gets a directory from special folders. This is used by DeviceLabelling software for example to point a DLL
        /// external reference to the user's app data folder.
        ///</summary>
        ///<param name="x">K type of folder i.e. x=26 reurns the user's app data folder</param>
        public static string GetFolderPath(int x)
        {

            StringBuilder sb = new StringBuilder(MAX_PATH);

            // The return code is ignored; on failure the buffer stays empty and "" is returned.
            SHGetFolderPath(IntPtr.Zero, x, IntPtr.Zero, 0, sb);

            return sb.ToString();

        }



        ///<summary>
        /// Returns a list of JPEG, and GIF files from this folder only
        ///</summary>
        ///<param name="directory">The directory to look for valid images</param>
        ///<returns>Arraylist of images found in the folder</returns>

        public static ArrayList getImageFilesListNoSubs(string directory)
        {
            ArrayList returnData = new ArrayList();

            try
            {
                // A null directory throws inside the try, and an empty list is returned.
                if (directory != "")
                {
                    // The "*.jpg" pattern also matches ".jpeg" files, because three-letter
                    // extension patterns match longer extensions too. Results are grouped by type,
                    // not sorted.
                    string[] fileList = Directory.GetFileSystemEntries(directory, "*.jpg");
                    string[] fileList2 = Directory.GetFileSystemEntries(directory, "*.gif");

                    for (int i = 0; i < fileList.Length; i++)
                    {
                        returnData.Add(fileList[i]);
                    }

                    for (int i = 0; i < fileList2.Length; i++)
                    {
                        returnData.Add(fileList2[i]);
                    }
                }
            }
            catch (Exception e)
            {
                //No Files....
            }
            return returnData;
        }

        ///<summary>
        /// Returns a list of JPEG, and GIF files, this functions checks subdirectories also
        ///</summary>
        ///<param name="directory">The directory to look for valid images</param>
        ///<returns>Arraylist of images found in the folder</returns>

        public static ArrayList getImageFilesList(string directory)
        {
            ArrayList returnData = new ArrayList();

            try
            {
                if (directory != "")
                {
                    string[] fileList  = Directory.GetFileSystemEntries(directory + "\\", "*.jpg");
                    string[] fileList2 = Directory.GetFileSystemEntries(directory + "\\", "*.gif");

                    for (int i = 0; i < fileList.Length; i++)
                    {
                        returnData.Add(fileList[i]);
                    }

                    for (int i = 0; i < fileList2.Length; i++)
                    {
                        returnData.Add(fileList2[i]);
                    }

                    try
                    {
                        string[] dirs = Directory.GetDirectories(directory);

                        for (int i = 0; i < dirs.Length; i++)
                        {
                            // Top-level folder files are added without the duplicate check that
                            // the recursive helper uses.
                            returnData = checkSubDirectories(dirs[i], returnData);
                        }
                    }
                    catch (Exception e)
                    {
                        //No Directories....
                    }
                }
            }
            catch (Exception e)
            {
                //No Files....
            }
            return returnData;
        }

        ///<summary>
        /// Checks for a valid jpg or gif in a path
        ///</summary>
        ///<param name="path">The path to check</param>
        ///<param name="filesfound">Images found so far</param>
        ///<returns>List of images found in the path</returns>
        private static ArrayList checkSubDirectories(string path, ArrayList filesfound)
        {
            ArrayList imagetypes = new ArrayList();
            imagetypes.Add("*.jpg");
            imagetypes.Add("*.gif");
            int j = 0;
            int i = 0;
            try
            {
                string[] dirs = Directory.GetDirectories(path);

                // A folder adds its own images, then each of its subfolders is searched the same
                // way.
                foreach (string filter in imagetypes)
                {
                    string[] fileList = Directory.GetFiles(path, filter);
                    for (i = 0; i < fileList.Length; i++)
                    {
                        // The Contains check stops duplicates, but it is a linear scan per file.
                        if (!filesfound.Contains(fileList[i])) filesfound.Add(fileList[i]);
                    }
                }
                for (j = 0; j < dirs.Length; j++)
                {
                    // The list is filled in place; the return value is ignored because it is
                    // the same list.
                    checkSubDirectories(dirs[j], filesfound);
                }
            }
            catch (Exception e)
            {
                //No Other Folders
            }

            return filesfound;
        }
    }
}
