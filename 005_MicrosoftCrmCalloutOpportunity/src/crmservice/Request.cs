/*
 * Holds the message types of the Execute operation. A caller builds a CreateRequest whose Target
 * is one of the three TargetCreate subclasses wrapping a forecast record, passes it to
 * CrmService.Execute, and casts the Response it gets back to CreateResponse to read the new id.
 * WhoAmIResponse is the other subclass the Response base can be read as. Both bases are abstract,
 * so only a subclass listed in their XmlInclude attributes can be sent or read.
 */
namespace Microsoft.Crm.Callout.Opportunity.crmservice {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// What Execute sends. The concrete request goes out with its class name as xsi:type.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WhoAmIRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateRequest))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public abstract class Request {
    }
    
    /// <summary>
    /// What Execute answers; the xsi:type the service sends picks the subclass.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WhoAmIResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateResponse))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public abstract class Response {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class WhoAmIResponse : Response {
        
        /// <summary>
        /// Read from the UserId element of the answer; if that element is absent, the field keeps
        /// the default Guid.
        /// </summary>
        public System.Guid UserId;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class CreateRequest : Request {
        
        /// <summary>
        /// Declared as the abstract TargetCreate, so the Target element carries an xsi:type naming
        /// the concrete subclass.
        /// </summary>
        public TargetCreate Target;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class CreateResponse : Response {
        
        /// <summary>
        /// The id the service gave the new record.
        /// </summary>
        public System.Guid id;
    }
    
    /// <summary>
    /// The concrete TargetCreate subtype names the kind of record created.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TargetCreateNew_SalesForeCast))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TargetCreateNew_ServiceVolumeForecast))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TargetCreateNew_CaseVolumeForecast))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public abstract class TargetCreate {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class TargetCreateNew_SalesForeCast : TargetCreate {
        
        /// <summary>
        /// The field's type is the entity class itself, so the entity inside is written without an
        /// xsi:type, and its element name is the field name, New_SalesForeCast.
        /// </summary>
        public new_salesforecast New_SalesForeCast;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class TargetCreateNew_ServiceVolumeForecast : TargetCreate {
        
        public new_servicevolumeforecast New_ServiceVolumeForecast;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class TargetCreateNew_CaseVolumeForecast : TargetCreate {
        
        public new_casevolumeforecast New_CaseVolumeForecast;
    }
}
