/*
 * Downloads one file over FTP to a local path and reports progress through the given StatusHelper.
 * Credentials come from the user:password part of the URL, and the progress limit is read from the
 * server's status text. Any exception makes it return false; otherwise it returns true.
 */
using System;
using SharedTools.StatusTools;
using System.Net;
using System.IO;
using System.Text.RegularExpressions;

namespace CourierModuleInstaller.Tools {
    public static class Downloader {
        public static bool downloadfile(StatusHelper statusHelper, string from, string destination) {
            try {
                WebRequest req = WebRequest.Create(from);
                req.Method = WebRequestMethods.Ftp.DownloadFile;
                string user = Regex.Match(from, "ftp://(.*?):(.*)@").Groups[1].Value;
                string password = Regex.Match(from, "ftp://(.*?):(.*?)@").Groups[2].Value;
                from = "ftp://" + Regex.Match(from, "ftp://(.*?):(.*?)@(.*)").Groups[3].Value;
                req.Credentials = new NetworkCredential(user, password);
                using (FtpWebResponse response = (FtpWebResponse)req.GetResponse())
                using (Stream stream = response.GetResponseStream()) {
                    // Looks for a byte count after an opening parenthesis, such as "(1234 bytes)",
                    // where the match "(1234 " becomes 1234 once the parenthesis is dropped and
                    // int.Parse accepts the trailing space.
                    Match match = Regex.Match(response.StatusDescription, @"\(.* ");
                    if (match.Success) {
                        statusHelper.SetCurrentProgressLimit(int.Parse(match.Value.Substring(1, match.Value.Length - 1)));
                    }
                    using (FileStream fs = new FileStream(destination, FileMode.Create)) {
                        byte[] sbuffer = new byte[2047];
                        int bytesRead = 0;
                        // Copies in chunks of up to 2047 bytes, advancing progress by each chunk,
                        // until Read returns 0 at end of stream.
                        do {
                            bytesRead = stream.Read(sbuffer, 0, sbuffer.Length);
                            fs.Write(sbuffer, 0, bytesRead);
                            statusHelper.IncrimentCurrentProgress(bytesRead);
                        } while (bytesRead != 0);
                        stream.Close();
                        fs.Flush();
                        fs.Close();
                        response.Close();
                    }
                }
            } catch (Exception ex) {
                return false;
            }
            return true;
        }
    }
}
