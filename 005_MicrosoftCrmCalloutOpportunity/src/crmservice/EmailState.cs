/*
 * Open, Completed and Canceled as 0 to 2; unlike ActivityPointerState, it has no Scheduled member.
 */
namespace Microsoft.Crm.Callout.Opportunity.crmservice {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum EmailState {
        
        Open,
        
        Completed,
        
        Canceled,
    }
}
