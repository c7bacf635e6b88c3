#pragma warning disable 1591

using System.Diagnostics;
using System.Web.Services;
using System.ComponentModel;
using System.Web.Services.Protocols;
using System.Xml.Serialization;


[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="GaldeVioSoapBinding", Namespace="GaldeVioWebService")]
public class WebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    public WebService() {
        try {
            this.Url = System.Configuration.ConfigurationManager.AppSettings["WebServiceUrl"] ?? "http://www.galdevio.com/CourierAdmin/courierServices.php";
        }
        catch {
        }
    }
    
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="GaldeVioWebService", ResponseNamespace="GaldeVioWebService")]
    [return: System.Xml.Serialization.SoapElementAttribute("authenticate")]
    public string authenticate(string userName, string password) {
        object[] results = this.Invoke("authenticate", new object[] {
                    userName,
                    password});
        return ((string)(results[0]));
    }
    
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="GaldeVioWebService", ResponseNamespace="GaldeVioWebService")]
    [return: System.Xml.Serialization.SoapElementAttribute("sendRequestXML")]
    public string sendRequestXML(string ticket, string updateXML) {
        object[] results = this.Invoke("sendRequestXML", new object[] {
                    ticket,
                    updateXML});
        return ((string)(results[0]));
    }
    
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="GaldeVioWebService", ResponseNamespace="GaldeVioWebService")]
    [return: System.Xml.Serialization.SoapElementAttribute("closeConnection")]
    public string closeConnection(string ticket) {
        object[] results = this.Invoke("closeConnection", new object[] {
                    ticket});
        return ((string)(results[0]));
    }
}

#pragma warning restore 1591
