#pragma warning disable 1591

namespace Microsoft.Crm.Callout.Lead.crmservice {
    using System.Xml.Serialization;
    
    
    // The TargetRetrieve subclasses that the XmlInclude list in Reference.cs names and that file
    // does not hold. They have the same shape as the others there.
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public partial class TargetRetrieveDisplayString : TargetRetrieve {
        
        /// <summary>
        /// Guid is a value type, so the EntityId element is always written; an instance whose id
        /// was never set goes out with the default Guid rather than leaving the element off.
        /// </summary>
        public System.Guid EntityId;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public partial class TargetRetrieveKbArticleComment : TargetRetrieve {
        
        public System.Guid EntityId;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public partial class TargetRetrieveMonthlyFiscalCalendar : TargetRetrieve {
        
        public System.Guid EntityId;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public partial class TargetRetrieveNew_Quota : TargetRetrieve {
        
        public System.Guid EntityId;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public partial class TargetRetrieveProduct : TargetRetrieve {
        
        public System.Guid EntityId;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public partial class TargetRetrieveQuarterlyFiscalCalendar : TargetRetrieve {
        
        public System.Guid EntityId;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public partial class TargetRetrieveRelationshipRole : TargetRetrieve {
        
        /// <summary>
        /// Every class here has this same single field, so only the xsi:type tells the service
        /// which kind of record the id belongs to.
        /// </summary>
        public System.Guid EntityId;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public partial class TargetRetrieveResourceSpec : TargetRetrieve {
        
        public System.Guid EntityId;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public partial class TargetRetrieveSalesLiterature : TargetRetrieve {
        
        public System.Guid EntityId;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public partial class TargetRetrieveSubject : TargetRetrieve {
        
        public System.Guid EntityId;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public partial class TargetRetrieveTemplate : TargetRetrieve {
        
        public System.Guid EntityId;
    }
}

#pragma warning restore 1591
