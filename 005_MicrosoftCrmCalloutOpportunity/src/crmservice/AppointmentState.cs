/*
 * Uses the same four member names as ActivityPointerState in the same order, so Open is 0 and
 * Scheduled is 3.
 */
namespace Microsoft.Crm.Callout.Opportunity.crmservice {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum AppointmentState {
        
        Open,
        
        Completed,
        
        Canceled,
        
        Scheduled,
    }
}
