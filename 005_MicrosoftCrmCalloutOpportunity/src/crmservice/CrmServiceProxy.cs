/*
 * Calls the CRM web service over SOAP through SoapHttpClientProtocol. Each public method hands its
 * argument to Invoke, which serializes it with XmlSerializer inside an element named after the
 * operation (the Wrapped style), posts it to Url and turns the reply back into objects. Execute
 * and RetrieveMultiple then cast the first result. DebuggerStepThrough makes the debugger step
 * over these methods.
 */
namespace Microsoft.Crm.Callout.Opportunity.crmservice {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// The CRM web service (SOAP 1.1, document/literal). Only the three calls the callout and the
    /// scheduler make are here: Execute, Update and RetrieveMultiple.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CrmServiceSoap", Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class CrmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Url starts at a fixed address on the local machine; set Url after construction and
        /// before the first call to reach another server.
        /// </summary>
        public CrmService() {
            this.Url = "http://localhost:5555/MSCRMServices/2006/CrmService.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/crm/2006/WebServices/Execute", RequestNamespace="http://schemas.microsoft.com/crm/2006/WebServices", ResponseNamespace="http://schemas.microsoft.com/crm/2006/WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Response")]
        public Response Execute(Request Request) {
            // A SOAP fault from the service comes out of Invoke as a SoapException instead of a
            // Response, so a caller that must carry on has to catch it, as the opportunity update
            // does.
            object[] results = this.Invoke("Execute", new object[] {
                        Request});
            return ((Response)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/crm/2006/WebServices/Update", RequestNamespace="http://schemas.microsoft.com/crm/2006/WebServices", ResponseNamespace="http://schemas.microsoft.com/crm/2006/WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Update(BusinessEntity entity) {
            this.Invoke("Update", new object[] {
                        entity});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/crm/2006/WebServices/RetrieveMultiple", RequestNamespace="http://schemas.microsoft.com/crm/2006/WebServices", ResponseNamespace="http://schemas.microsoft.com/crm/2006/WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("RetrieveMultipleResult")]
        public BusinessEntityCollection RetrieveMultiple(QueryBase query) {
            object[] results = this.Invoke("RetrieveMultiple", new object[] {
                        query});
            // The cast takes the element named RetrieveMultipleResult; its entities arrive as the
            // BusinessEntity subclasses named by their xsi:type.
            return ((BusinessEntityCollection)(results[0]));
        }
    }
}
