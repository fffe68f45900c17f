/*
 * Same three names as CampaignActivityState; renaming a member changes the text written to XML.
 */
namespace Microsoft.Crm.Callout.Opportunity.crmservice {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum CampaignResponseState {
        
        Open,
        
        Closed,
        
        Canceled,
    }
}
