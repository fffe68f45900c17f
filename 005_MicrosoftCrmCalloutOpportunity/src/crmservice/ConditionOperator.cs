/*
 * Lists the comparison operators for query conditions in the Query namespace rather than
 * WebServices; XmlSerializer writes each one by member name, so renaming a member changes the
 * serialized text, while reordering changes only the numeric values.
 */
namespace Microsoft.Crm.Callout.Opportunity.crmservice {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Query")]
    public enum ConditionOperator {
        
        /// <summary>
        /// Equal is 0, so a ConditionOperator field left unset serializes as Equal rather than
        /// being omitted.
        /// </summary>
        Equal,
        
        NotEqual,
        
        GreaterThan,
        
        LessThan,
        
        GreaterEqual,
        
        LessEqual,
        
        Like,
        
        NotLike,
        
        In,
        
        NotIn,
        
        Between,
        
        NotBetween,
        
        Null,
        
        NotNull,
        
        Yesterday,
        
        Today,
        
        Tomorrow,
        
        Last7Days,
        
        Next7Days,
        
        LastWeek,
        
        ThisWeek,
        
        NextWeek,
        
        LastMonth,
        
        ThisMonth,
        
        NextMonth,
        
        On,
        
        OnOrBefore,
        
        OnOrAfter,
        
        LastYear,
        
        ThisYear,
        
        NextYear,
        
        LastXHours,
        
        NextXHours,
        
        LastXDays,
        
        NextXDays,
        
        LastXWeeks,
        
        NextXWeeks,
        
        LastXMonths,
        
        NextXMonths,
        
        LastXYears,
        
        NextXYears,
        
        /// <summary>
        /// The last four members take the values 41 to 44; adding a member before them would shift
        /// these numbers but not their XML names.
        /// </summary>
        EqualUserId,
        
        NotEqualUserId,
        
        EqualBusinessId,
        
        NotEqualBusinessId,
    }
}
