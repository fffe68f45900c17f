/*
 * Declares the remaining schema types that Execute's requests refer to as bare shells: six
 * abstract Target bases, four empty classes and nine enums. None of the classes has a member, and
 * no base lists a subclass in XmlInclude. An empty class therefore serializes as an empty element,
 * and the abstract bases cannot be serialized at all until a subclass is declared and listed.
 */
namespace Microsoft.Crm.Callout.Opportunity.crmservice {
    using System.Xml.Serialization;
    
    
    // The types the requests in CrmService.cs name, in their plainest form: no caller of this
    // proxy sends those requests. Each Target* base is abstract; a concrete subtype would name the
    // kind of record.
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public abstract class TargetRelated {
    }
    
    /// <summary>
    /// XmlSerializer rejects any subclass of an abstract base it was not told about through
    /// XmlInclude, so each new target kind has to be listed on its base.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public abstract class TargetCompound {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public abstract class TargetSchedule {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public abstract class TargetOwned {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public abstract class TargetQueued {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public abstract class TargetRollup {
    }
    
    /// <summary>
    /// Unlike the classes around it, this one and Moniker are in the CoreTypes namespace; moving
    /// either one changes its qualified type name in the XML.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/CoreTypes")]
    public class SecurityPrincipal {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/CoreTypes")]
    public class Moniker {
    }
    
    /// <summary>
    /// With no members, an instance is written as an empty element, and any child elements in a
    /// reply are ignored.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class AppointmentRequest {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class RolePrivilege {
    }
    
    /// <summary>
    /// Enums are written by member name; reading a name that is not a member makes deserialization
    /// throw.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum IncidentResolutionState {
        
        Open,
        
        Completed,
        
        Canceled,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum PhoneCallState {
        
        Open,
        
        Completed,
        
        Canceled,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum QuoteState {
        
        /// <summary>
        /// There are four states, so Closed is 3 as a number but travels as the text Closed.
        /// </summary>
        Draft,
        
        Active,
        
        Won,
        
        Closed,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum RelationshipRoleState {
        
        Active,
        
        Inactive,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum LeadState {
        
        Open,
        
        Qualified,
        
        Disqualified,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum New_QuotaState {
        
        Active,
        
        Inactive,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum TaskState {
        
        Open,
        
        Completed,
        
        Canceled,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum RollupType {
        
        /// <summary>
        /// None is member 0, so a RollupType field left unset is sent as None.
        /// </summary>
        None,
        
        Related,
        
        Extended,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum RouteType {
        
        User,
        
        Queue,
        
        Auto,
    }
}
