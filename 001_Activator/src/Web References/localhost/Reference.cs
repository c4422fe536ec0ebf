/*
 * Client proxy for a SOAP web service with three operations. Each operation sends strings and gets
 * one string back. The constructor reads the endpoint URL from the application settings. Each
 * method packs its arguments into an object array in parameter order and passes them to the
 * synchronous Invoke of SoapHttpClientProtocol under the operation's name. It then casts the first
 * result element to string.
 */
namespace Activator.localhost
{
    using System.ComponentModel;
    using System.Web.Services;
    using System.Web.Services.Protocols;

    /// <summary>
    /// Proxy of the activation web service; its address is the setting Activator_localhost_Activation.
    /// </summary>
    [WebServiceBinding(Name = "ActivationSoap", Namespace = "http://tempuri.org/")]
    public partial class Activation : SoapHttpClientProtocol
    {
        public Activation()
        {
            this.Url = global::Activator.Properties.Settings.Default.Activator_localhost_Activation;
        }

        /// <summary>
        /// Document/literal wrapped style: the arguments travel as child elements of a
        /// CreateLicense element in the tempuri namespace, named after the parameters.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/CreateLicense", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string CreateLicense(string orderNo, string email, string hardwareId)
        {
            // Invoke blocks until the reply arrives and throws on a SOAP fault or a transport
            // failure; the array order must match the parameter order.
            object[] results = this.Invoke("CreateLicense", new object[] { orderNo, email, hardwareId });
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/Reactivated", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string Reactivated(string email, string orderNo, string hardwareId, string code)
        {
            // Here email comes before orderNo, the reverse of CreateLicense.
            object[] results = this.Invoke("Reactivated", new object[] { email, orderNo, hardwareId, code });
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/Deactivated", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string Deactivated(string email, string orderNo, string hardwareId)
        {
            // Same argument order as Reactivated, without the code.
            object[] results = this.Invoke("Deactivated", new object[] { email, orderNo, hardwareId });
            return ((string)(results[0]));
        }
    }
}
