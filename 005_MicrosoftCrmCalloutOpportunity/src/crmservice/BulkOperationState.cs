/*
 * Three states, Open 0, Closed 1 and Canceled 2; a default-initialized field holds Open.
 */
namespace Microsoft.Crm.Callout.Opportunity.crmservice {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum BulkOperationState {
        
        Open,
        
        Closed,
        
        Canceled,
    }
}
