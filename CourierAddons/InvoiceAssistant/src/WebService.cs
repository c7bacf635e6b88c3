/*
 * A SOAP RPC client for a remote web service, with three calls that each send string arguments and
 * get back one string. The constructor sets the endpoint from the WebServiceUrl app setting or a
 * built-in default. Each call passes its arguments to the base class Invoke under the remote
 * operation's name and returns the first result.
 */
using System.Diagnostics;
using System.Xml.Serialization;
using System.Web.Services.Protocols;
using System.Web.Services;


/// <remarks/>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="TorroNorSoftwareSoapBinding", Namespace="TorroNorSoftwareWebService")]
public class WebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
    /// <remarks/>
    public WebService() {
        // If reading configuration throws, the error is swallowed and this constructor leaves Url
        // unset.
        try {
            this.Url = System.Configuration.ConfigurationManager.AppSettings["WebServiceUrl"] ?? "http://www.courier-services.example/CourierAdmin/courierServices.php";
        } catch {
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="TorroNorSoftwareWebService", ResponseNamespace="TorroNorSoftwareWebService")]
    [return: System.Xml.Serialization.SoapElementAttribute("authenticate")]
    public string authenticate(string userName, string password) {
        // Arguments are passed by position, so their order must match the remote operation's
        // parameters; a SOAP fault comes back as a SoapException.
        object[] results = this.Invoke("authenticate", new object[] {
                    userName,
                    password});
        // A reply whose first value is not a string fails this cast.
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="TorroNorSoftwareWebService", ResponseNamespace="TorroNorSoftwareWebService")]
    [return: System.Xml.Serialization.SoapElementAttribute("sendRequestXML")]
    public string sendRequestXML(string ticket, string updateXML) {
        // The ticket and the XML text are sent in this order.
        object[] results = this.Invoke("sendRequestXML", new object[] {
                    ticket,
                    updateXML});
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="TorroNorSoftwareWebService", ResponseNamespace="TorroNorSoftwareWebService")]
    [return: System.Xml.Serialization.SoapElementAttribute("closeConnection")]
    public string closeConnection(string ticket) {
        // Only the ticket is sent.
        object[] results = this.Invoke("closeConnection", new object[] {
                    ticket});
        return ((string)(results[0]));
    }
}
