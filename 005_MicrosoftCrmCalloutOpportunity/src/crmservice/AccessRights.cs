/*
 * Declares access rights as a flags enum of single-bit values from 1 to 128, so rights combine
 * bitwise: ReadAccess | WriteAccess | CreateAccess is 19.
 */
namespace Microsoft.Crm.Callout.Opportunity.crmservice {
    using System.Xml.Serialization;
    
    
    [System.FlagsAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/CoreTypes")]
    public enum AccessRights {
        
        ReadAccess = 1,
        
        WriteAccess = 2,
        
        AppendAccess = 4,
        
        AppendToAccess = 8,
        
        CreateAccess = 16,
        
        DeleteAccess = 32,
        
        ShareAccess = 64,
        
        AssignAccess = 128,
    }
}
