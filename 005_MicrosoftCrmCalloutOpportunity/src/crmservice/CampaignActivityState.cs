/*
 * Open, Closed and Canceled, numbered 0 to 2; the XML carries the member names in the WebServices
 * namespace.
 */
namespace Microsoft.Crm.Callout.Opportunity.crmservice {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum CampaignActivityState {
        
        Open,
        
        Closed,
        
        Canceled,
    }
}
