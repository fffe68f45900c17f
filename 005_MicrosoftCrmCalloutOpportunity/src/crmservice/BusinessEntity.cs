/*
 * Declares the records the opportunity callout exchanges with the CRM service: the opportunity,
 * whose close probability and estimated value the callout writes back through CrmService.Update,
 * and three forecast records that travel inside CreateRequest targets. Each is a BusinessEntity
 * subclass, and the XmlInclude list on the base is what lets XmlSerializer accept them where
 * BusinessEntity is declared, both in Update's parameter and in the array that RetrieveMultiple
 * returns.
 */
namespace Microsoft.Crm.Callout.Opportunity.crmservice {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Every entity goes out and comes back with its class name as xsi:type. A field left null is
    /// not sent, so an Update changes only the fields that were set.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(opportunity))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(new_salesforecast))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(new_servicevolumeforecast))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(new_casevolumeforecast))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class BusinessEntity {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class BusinessEntityCollection {
        
        /// <summary>
        /// With IsNullable false, a null slot in this array is dropped when writing rather than
        /// sent as a nil element.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public BusinessEntity[] BusinessEntities;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum EntityName {
        
        /// <summary>
        /// Members go over the wire by name, so renaming one changes the XML even though its number
        /// stays 0, 1 or 2.
        /// </summary>
        new_casevolumeforecast,
        
        new_salesforecast,
        
        new_servicevolumeforecast,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class opportunity : BusinessEntity {
        
        /// <summary>
        /// Whole numbers only: the callout rounds the predicted value with Math.Round, which rounds
        /// halves to even, so 72.5 becomes 72 and 73.5 becomes 74.
        /// </summary>
        public CrmNumber closeprobability;
        
        public CrmMoney estimatedvalue;
        
        public Key opportunityid;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_salesforecast : BusinessEntity {
        
        public string new_salesforecastcityname;
        
        public Key new_salesforecastid;
        
        public string new_salesforecastproductid;
        
        public CrmDateTime new_salesforecasttime;
        
        public CrmMoney new_salesforecastvalue;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_servicevolumeforecast : BusinessEntity {
        
        public string new_servicevolforecastactivitytype;
        
        public CrmDateTime new_servicevolforecastdate;
        
        public CrmNumber new_servicevolforecastnoofactivities;
        
        public Key new_servicevolumeforecastid;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_casevolumeforecast : BusinessEntity {
        
        public string new_casevolumeforecastcasetypes;
        
        public CrmDateTime new_casevolumeforecastdate;
        
        public Key new_casevolumeforecastid;
        
        public CrmNumber new_casevolumeforecastnoofcases;
    }
}
