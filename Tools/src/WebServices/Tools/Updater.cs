/*
 * Copies a file from an FTP URL into a fixed folder under the common program files directory, then
 * sends that local copy to an FTP server whose settings come from the current user's registry.
 * updateFile is the only public entry: downloadFile runs first, and uploadFile runs only when it
 * reports success. Both steps share the local path, built from the common program files folder, a
 * fixed subfolder and the URL's file name. Every error is caught and swallowed, so callers never
 * see an exception.
 */
using System;
using Microsoft.Win32;
using SharedTools.FtpTools;
using System.Net;
using System.IO;
using System.Text.RegularExpressions;

namespace WebServices.Tools
{
    public static class Updater
    {
        public static void updateFile( string downloadLocation )
        {
            // Only a file that was downloaded is uploaded.
            if ( downloadFile( downloadLocation ) )
                uploadFile( downloadLocation );
        }
        
        private static void uploadFile( string file )
        {
            try
            {
                RegistryKey liveMirrorConfigFolder = Registry.CurrentUser;
                // A missing key gives null, which leaves all four settings empty, so nothing is
                // uploaded.
                RegistryKey configKey = liveMirrorConfigFolder.OpenSubKey( @"SOFTWARE\GaldeVio\Courier\" );
                string FTPAddress = string.Empty;
                string WebServiceFolder = string.Empty;
                string FTPUSER = string.Empty;
                string FTPPassword = string.Empty;
                if ( configKey != null )
                {
                    try
                    {
                        // A missing value casts to null. A non-string value throws, leaving the
                        // reads after it unset.
                        FTPAddress = (string)configKey.GetValue( "FTPAddress" );
                        WebServiceFolder = (string)configKey.GetValue( "WebServiceFolder" );
                        FTPUSER = (string)configKey.GetValue( "FTPUSER" );
                        FTPPassword = (string)configKey.GetValue( "FTPPassword" );
                    }
                    catch { }
                    configKey.Close();
                }

                // All four settings must be present. Otherwise the method returns without
                // uploading.
                if ( !string.IsNullOrEmpty( FTPAddress ) && !string.IsNullOrEmpty( WebServiceFolder ) && !string.IsNullOrEmpty( FTPUSER ) && !string.IsNullOrEmpty( FTPPassword ) )
                {
                    FtpClient transferer = new FtpClient();
                    FtpSettings settings = new FtpSettings();
                    settings.Host = FTPAddress;
                    settings.Port = 21;
                    settings.Username = FTPUSER;
                    settings.Password = FTPPassword;
                    settings.TargetFolder = WebServiceFolder;
                    // This is the same path downloadFile writes to, so the upload sends the file
                    // just downloaded.
                    settings.SourceFile = Environment.GetFolderPath( Environment.SpecialFolder.CommonProgramFiles ) + @"\DeepthoughtSoftware\" + Path.GetFileName( file );
                    transferer.RunWorkerAsync( settings );
                }
                
            }
            catch { }
        }

        private static bool downloadFile(string file)
        {
            try
            {
                // Only URLs containing a fixed host name, compared case-insensitively, are
                // downloaded. Any other URL returns false.
                if ( file.ToLower().Contains( "galdevio.com" ) )
                {
                    FtpWebRequest requestFileDownload = (FtpWebRequest)WebRequest.Create(file);
                    requestFileDownload.Method = WebRequestMethods.Ftp.DownloadFile;

                    string FTPUserName = Regex.Match(file, @"ftp://(.*?):(.*)@").Groups[1].Value;
                    string FTPPassword = Regex.Match(file, @"ftp://(.*?):(.*?)@").Groups[2].Value;
                    file = "ftp://" + Regex.Match(file, @"ftp://(.*?):(.*?)@(.*)").Groups[3].Value;

                    requestFileDownload.Credentials = new NetworkCredential(FTPUserName, FTPPassword);

                    using (FtpWebResponse responseFileDownload = (FtpWebResponse)requestFileDownload.GetResponse())
                    using (Stream responseStream = responseFileDownload.GetResponseStream())
                    {
                        if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + @"\DeepthoughtSoftware\"))
                        {
                            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + @"\DeepthoughtSoftware\");
                        }
                        // FileMode.Create overwrites any earlier copy with the same name.
                        using (FileStream writeStream = new FileStream(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + @"\DeepthoughtSoftware\" + Path.GetFileName(file), FileMode.Create))
                        {
                            int Length = 2047;
                            Byte[] buffer = new Byte[Length];
                            int bytesRead = 0;

                            // The loop copies until Read returns 0 at the end of the stream. The
                            // last pass writes zero bytes.
                            do
                            {
                                // Read from the file stream 2kb at a time
                                bytesRead = responseStream.Read(buffer, 0, Length);

                                // Write contents to the local file
                                writeStream.Write(buffer, 0, bytesRead);
                            } while (bytesRead != 0);

                            responseStream.Close();
                            writeStream.Flush();
                            writeStream.Close();
                            responseFileDownload.Close();
                        }
                    }
                    // True is returned only after the whole stream is copied. Any failure while
                    // connecting, logging in or writing is caught and ends at the false below.
                    return true;
                }
            }
            catch (Exception) { }
            return false;
        }
    }
}
