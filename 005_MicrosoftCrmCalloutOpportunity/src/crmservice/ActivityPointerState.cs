/*
 * Lists four activity states numbered 0 to 3 in declaration order; XmlSerializer writes the member
 * name, not the number.
 */
namespace Microsoft.Crm.Callout.Opportunity.crmservice {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum ActivityPointerState {
        
        Open,
        
        Completed,
        
        Canceled,
        
        Scheduled,
    }
}
