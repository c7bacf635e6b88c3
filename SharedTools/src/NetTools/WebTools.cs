using System.IO;
using System.Net;

namespace SharedTools.NetTools
{
    public static class WebTools
    {
        /// <summary>
        /// The text of the page at url, or "" when it cannot be fetched.
        /// </summary>
        public static string requestPage(string url)
        {
            try
            {
                WebRequest request = WebRequest.Create(url);
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (System.Exception)
            {
                return string.Empty;
            }
        }
    }
}
