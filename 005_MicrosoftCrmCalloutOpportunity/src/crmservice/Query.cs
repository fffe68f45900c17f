/*
 * Describes a RetrieveMultiple query. A QueryExpression names the entity as a string, picks the
 * fields to return through ColumnSet, and filters through a FilterExpression whose conditions are
 * joined by one LogicalOperator. CrmService.RetrieveMultiple takes a QueryBase, so the query goes
 * out with xsi:type QueryExpression, which the XmlInclude on QueryBase allows.
 */
namespace Microsoft.Crm.Callout.Opportunity.crmservice {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryExpression))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Query")]
    public abstract class QueryBase {
        
        public string EntityName;
        
        /// <summary>
        /// Typed as the ColumnSet itself, so callers set its Attributes through this field.
        /// </summary>
        public ColumnSet ColumnSet;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Query")]
    public class QueryExpression : QueryBase {
        
        /// <summary>
        /// Left null, no Criteria element is written at all.
        /// </summary>
        public FilterExpression Criteria;
    }
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ColumnSet))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Query")]
    public abstract class ColumnSetBase {
    }
    
    /// <summary>
    /// The fields the service sends back for each record found.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Query")]
    public class ColumnSet : ColumnSetBase {
        
        /// <summary>
        /// Each name is written as an Attribute element inside the Attributes element; null names
        /// are skipped.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Attribute", IsNullable=false)]
        public string[] Attributes;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Query")]
    public class FilterExpression {
        
        /// <summary>
        /// An enum field is always written; left unset it is And, the member numbered 0.
        /// </summary>
        public LogicalOperator FilterOperator;
        
        /// <summary>
        /// Conditions go out as Condition elements; a null entry is dropped, and a null array
        /// writes no Conditions element.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Condition", IsNullable=false)]
        public ConditionExpression[] Conditions;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Query")]
    public enum LogicalOperator {
        
        And,
        
        Or,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Query")]
    public class ConditionExpression {
        
        public string AttributeName;
        
        public ConditionOperator Operator;
        
        /// <summary>
        /// Each value goes out with its own xsi:type, so strings are sent as xsd:string.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Value", IsNullable=false)]
        public object[] Values;
    }
}
