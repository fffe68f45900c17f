/*
 * Six contract states numbered 0 to 5, each serialized by its member name except OnHold.
 */
namespace Microsoft.Crm.Callout.Opportunity.crmservice {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum ContractState {
        
        Draft,
        
        Invoiced,
        
        Active,
        
        /// <summary>
        /// XmlEnum makes OnHold appear in XML as On Hold, with a space.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("On Hold")]
        OnHold,
        
        Canceled,
        
        Expired,
    }
}
