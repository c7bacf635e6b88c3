// STAND-IN: the vendor's web service can't be had here. This small SOAP service on 127.0.0.1
// answers authenticate, sendRequestXML and closeConnection as the two WebService proxies call
// them. It lists the files of its folder (served over FTP by start.sh), records the invoice
// counts it is sent in invoices.log, and its licence side always refuses.
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security;
using System.Text;
using System.Xml;

namespace VendorServices
{
    public static class Program
    {
        private const string Store = "updates.vendor.example";
        private static string root;
        private static int ftpPort;
        private static string ticket = Guid.NewGuid().ToString("N");

        /// <summary>
        /// VendorServices.exe HTTP-PORT FTP-PORT FOLDER
        /// </summary>
        public static void Main(string[] args)
        {
            root = Path.GetFullPath(args[2]);
            ftpPort = int.Parse(args[1]);
            Directory.CreateDirectory(Path.Combine(root, Store));
            Directory.CreateDirectory(Path.Combine(root, "webservice"));
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + args[0]);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string answer;
                try
                {
                    answer = handle(new StreamReader(context.Request.InputStream).ReadToEnd());
                    context.Response.StatusCode = 200;
                }
                catch (Exception e)
                {
                    answer = fault(e.Message);
                    context.Response.StatusCode = 500;
                }
                byte[] data = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// Reads the RPC call in the SOAP body and answers it in the same namespace.
        /// </summary>
        private static string handle(string request)
        {
            XmlDocument envelope = new XmlDocument();
            envelope.LoadXml(request);
            XmlNamespaceManager names = new XmlNamespaceManager(envelope.NameTable);
            names.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");
            XmlElement call = (XmlElement)envelope.SelectSingleNode("/soap:Envelope/soap:Body/*", names);
            XmlNodeList arguments = call.SelectNodes("*");
            string result;
            switch (call.LocalName)
            {
                case "authenticate":
                    // Only the invoice counter's service account is known; licence users are refused.
                    result = arguments[0].InnerText == "counter" ? ticket : "nvu";
                    break;
                case "sendRequestXML":
                    result = requestXml(arguments[0].InnerText, arguments[1].InnerText);
                    break;
                case "closeConnection":
                    result = "OK";
                    break;
                default:
                    throw new InvalidOperationException("Unknown method " + call.LocalName);
            }
            Console.WriteLine(call.LocalName + " -> " + result);
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">"
                + "<soap:Body soap:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\"><tns:" + call.LocalName + "Response xmlns:tns=\"" + call.NamespaceURI + "\">"
                + "<" + call.LocalName + " xsi:type=\"xsd:string\">" + SecurityElement.Escape(result) + "</" + call.LocalName + "></tns:" + call.LocalName + "Response></soap:Body></soap:Envelope>";
        }

        private static string requestXml(string requestTicket, string xml)
        {
            XmlDocument request = new XmlDocument();
            request.LoadXml(xml);
            string kind = request.DocumentElement.Name;
            if (requestTicket == "fileList" && kind == "GETFILELIST")
                return fileList();
            if (requestTicket == "nonAuth" && kind == "GETWEBSERVICEFILES")
                return webServiceFiles();
            if (requestTicket != ticket)
                return "<Error>Not authenticated</Error>";
            if (kind == "RecordInvoice")
            {
                string count = ((XmlElement)request.DocumentElement.SelectSingleNode("InvoiceTickerUpdate")).GetAttribute("Count");
                File.AppendAllText(Path.Combine(root, "invoices.log"), "Count=" + count + "\n");
                return "<RecordInvoiceResult Status=\"OK\" />";
            }
            return "<Error>Unknown request " + SecurityElement.Escape(kind) + "</Error>";
        }

        /// <summary>
        /// Every DLL or EXE of the store folder, with the version its assembly carries.
        /// </summary>
        private static string fileList()
        {
            StringBuilder list = new StringBuilder("<FileList>");
            foreach (string file in Directory.GetFiles(Path.Combine(root, Store)))
            {
                if (!file.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) && !file.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                    continue;
                string name = Path.GetFileName(file);
                list.Append("<File FileName=\"" + SecurityElement.Escape(name) + "\" fileLocation=\"" + location(Store + "/" + name)
                    + "\" Version=\"" + AssemblyName.GetAssemblyName(file).Version + "\" restartRequired=\"0\" executeRequired=\"0\" systemFile=\"0\" />");
            }
            return list.Append("</FileList>").ToString();
        }

        /// <summary>
        /// The shop's web service files, each listed in webservice/versions.txt as name=version.
        /// </summary>
        private static string webServiceFiles()
        {
            StringBuilder list = new StringBuilder("<WebServiceFiles>");
            string versions = Path.Combine(Path.Combine(root, "webservice"), "versions.txt");
            if (File.Exists(versions))
            {
                foreach (string line in File.ReadAllLines(versions))
                {
                    string[] entry = line.Split('=');
                    if (entry.Length == 2)
                        list.Append("<File Name=\"" + SecurityElement.Escape(entry[0]) + "\" Version=\"" + SecurityElement.Escape(entry[1]) + "\" FileLocation=\"" + location("webservice/" + entry[0]) + "\" />");
                }
            }
            return list.Append("</WebServiceFiles>").ToString();
        }

        private static string location(string path)
        {
            return SecurityElement.Escape("ftp://vendor:vendor@127.0.0.1:" + ftpPort + "/" + path);
        }

        private static string fault(string message)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault><faultcode>soap:Server</faultcode><faultstring>"
                + SecurityElement.Escape(message) + "</faultstring></soap:Fault></soap:Body></soap:Envelope>";
        }
    }
}
