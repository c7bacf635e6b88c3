using System.ComponentModel;
using System.IO;
using System.Net;

namespace SharedTools.FtpTools
{
    /// <summary>
    /// Uploads FtpSettings.SourceFile to TargetFolder on the FTP server when started with
    /// RunWorkerAsync(settings). The result is true once the file is stored.
    /// </summary>
    public class FtpClient : BackgroundWorker
    {
        protected override void OnDoWork(DoWorkEventArgs e)
        {
            FtpSettings settings = (FtpSettings)e.Argument;
            string folder = (settings.TargetFolder ?? string.Empty).Trim('/');
            string target = "ftp://" + settings.Host + ":" + settings.Port + "/" + (folder == string.Empty ? string.Empty : folder + "/") + Path.GetFileName(settings.SourceFile);

            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(target);
            request.Method = WebRequestMethods.Ftp.UploadFile;
            request.Credentials = new NetworkCredential(settings.Username, settings.Password);
            request.UsePassive = settings.Passive;
            request.UseBinary = true;

            byte[] data = File.ReadAllBytes(settings.SourceFile);
            request.ContentLength = data.Length;
            using (Stream upload = request.GetRequestStream())
            {
                upload.Write(data, 0, data.Length);
            }
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            {
                e.Result = response.StatusCode == FtpStatusCode.ClosingData || response.StatusCode == FtpStatusCode.FileActionOK;
            }
        }
    }
}
