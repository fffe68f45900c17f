/*
 * Declares request message classes for the CRM 2006 web service. Each one derives from Request and
 * carries its parameters as public fields that XmlSerializer writes as XML. No TypeName is set in
 * the XmlType attributes, so each class's XML type name is its class name in the WebServices
 * namespace, and renaming a class or field changes what is sent. Several shapes recur: SetState
 * requests pair an entity GUID with a state enum and an integer status, and retrieve-style
 * requests add a ColumnSetBase or QueryBase plus a ReturnDynamicEntities flag written as an XML
 * attribute instead of an element.
 */
namespace Microsoft.Crm.Callout.Opportunity.crmservice {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Carries only a TargetRelated; a null Target is left out of the XML rather than written as an
    /// empty element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class RemoveRelatedRequest : Request {
        
        public TargetRelated Target;
    }
    
    /// <summary>
    /// The state is written as a ContractDetailState member name, while ContractDetailStatus is a
    /// plain int with no range check in this class.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class SetStateContractDetailRequest : Request {
        
        public System.Guid EntityId;
        
        public ContractDetailState ContractDetailState;
        
        public int ContractDetailStatus;
    }
    
    /// <summary>
    /// Identifies the user by the GUID in UserId and the receiving principal by a SecurityPrincipal
    /// object.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class ReassignObjectsSystemUserRequest : Request {
        
        public System.Guid UserId;
        
        public SecurityPrincipal ReassignPrincipal;
    }
    
    /// <summary>
    /// FetchXml is sent as a string element, so its markup is escaped as text rather than embedded
    /// as XML.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class ExecuteFetchRequest : Request {
        
        public string FetchXml;
    }
    
    /// <summary>
    /// ReturnDynamicEntities is serialized as an attribute of the request element, while EntityId
    /// and ColumnSet become child elements.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class RetrieveSubsidiaryTeamsBusinessUnitRequest : Request {
        
        public System.Guid EntityId;
        
        public ColumnSetBase ColumnSet;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ReturnDynamicEntities;
    }
    
    /// <summary>
    /// Follows the SetState shape: a GUID, ContactState by member name and an integer
    /// ContactStatus.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class SetStateContactRequest : Request {
        
        public System.Guid EntityId;
        
        public ContactState ContactState;
        
        public int ContactStatus;
    }
    
    /// <summary>
    /// OrderClose takes any BusinessEntity; Status is an integer code that this class does not
    /// check.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class CancelSalesOrderRequest : Request {
        
        public BusinessEntity OrderClose;
        
        public int Status;
    }
    
    /// <summary>
    /// Wraps a single TargetCompound, the same field that CompoundUpdateRequest holds.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class CompoundCreateRequest : Request {
        
        public TargetCompound Target;
    }
    
    /// <summary>
    /// IncidentResolutionState travels as the enum member name and IncidentResolutionStatus as a
    /// number.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class SetStateIncidentResolutionRequest : Request {
        
        public System.Guid EntityId;
        
        public IncidentResolutionState IncidentResolutionState;
        
        public int IncidentResolutionStatus;
    }
    
    /// <summary>
    /// Carries only a TargetSchedule; leaving it null omits the Target element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class RescheduleRequest : Request {
        
        public TargetSchedule Target;
    }
    
    /// <summary>
    /// Matches RetrieveSubsidiaryTeamsBusinessUnitRequest field for field; only the XML type name
    /// differs.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class RetrieveSubsidiaryUsersBusinessUnitRequest : Request {
        
        public System.Guid EntityId;
        
        public ColumnSetBase ColumnSet;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ReturnDynamicEntities;
    }
    
    /// <summary>
    /// Has no fields of its own, so the request is identified only by its XML type name and
    /// whatever Request contributes.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class WhoAmIRequest : Request {
    }
    
    /// <summary>
    /// PhoneCallState is sent by member name and PhoneCallStatus as an unchecked integer.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class SetStatePhoneCallRequest : Request {
        
        public System.Guid EntityId;
        
        public PhoneCallState PhoneCallState;
        
        public int PhoneCallStatus;
    }
    
    /// <summary>
    /// Has the same fields as CancelSalesOrderRequest; the XML type name alone tells the two apart.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class FulfillSalesOrderRequest : Request {
        
        public BusinessEntity OrderClose;
        
        public int Status;
    }
    
    /// <summary>
    /// Names the source by OpportunityId and otherwise follows the retrieve-style pattern of
    /// ColumnSet plus the ReturnDynamicEntities attribute.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class GenerateSalesOrderFromOpportunityRequest : Request {
        
        public System.Guid OpportunityId;
        
        public ColumnSetBase ColumnSet;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ReturnDynamicEntities;
    }
    
    /// <summary>
    /// Combines a TargetOwned with the SecurityPrincipal in Assignee, each written as a separate
    /// child element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class AssignRequest : Request {
        
        public TargetOwned Target;
        
        public SecurityPrincipal Assignee;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class MakeAvailableToOrganizationTemplateRequest : Request {
        
        public System.Guid TemplateId;
    }
    
    /// <summary>
    /// ProcessId is a GUID, while the record is given as a Moniker object in EntityMoniker.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class ExecuteWFProcessRequest : Request {
        
        public System.Guid ProcessId;
        
        public Moniker EntityMoniker;
    }
    
    /// <summary>
    /// Follows the SetState shape with QuoteState by name and an integer QuoteStatus.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class SetStateQuoteRequest : Request {
        
        public System.Guid EntityId;
        
        public QuoteState QuoteState;
        
        public int QuoteStatus;
    }
    
    /// <summary>
    /// Follows the SetState shape with RelationshipRoleState by name and an integer
    /// RelationshipRoleStatus.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class SetStateRelationshipRoleRequest : Request {
        
        public System.Guid EntityId;
        
        public RelationshipRoleState RelationshipRoleState;
        
        public int RelationshipRoleStatus;
    }
    
    /// <summary>
    /// ParameterXml is a string, so its markup is escaped into text content, as in
    /// PublishXmlRequest.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class ExportXmlRequest : Request {
        
        public string ParameterXml;
    }
    
    /// <summary>
    /// OpportunityClose and Status match WinOpportunityRequest; only the XML type name differs.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class LoseOpportunityRequest : Request {
        
        public BusinessEntity OpportunityClose;
        
        public int Status;
    }
    
    /// <summary>
    /// Names the attachment by GUID only.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class RemoveBinaryDataActivityMimeAttachmentRequest : Request {
        
        public System.Guid ActivityMimeAttachmentId;
    }
    
    /// <summary>
    /// Nests a whole AppointmentRequest object as its only element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class SearchRequest : Request {
        
        public AppointmentRequest AppointmentRequest;
    }
    
    /// <summary>
    /// Follows the SetState shape with LeadState by name and an integer LeadStatus.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class SetStateLeadRequest : Request {
        
        public System.Guid EntityId;
        
        public LeadState LeadState;
        
        public int LeadStatus;
    }
    
    /// <summary>
    /// Has the same layout as ConvertQuoteToSalesOrderRequest, with SalesOrderId in place of
    /// QuoteId.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class ConvertSalesOrderToInvoiceRequest : Request {
        
        public System.Guid SalesOrderId;
        
        public ColumnSetBase ColumnSet;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ReturnDynamicEntities;
    }
    
    /// <summary>
    /// Base64Data is a plain string, so encoding the bytes as Base64 is left to the caller;
    /// FileName and MimeType are sent beside it.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class UploadFromBase64DataActivityMimeAttachmentRequest : Request {
        
        public System.Guid ActivityMimeAttachmentId;
        
        public string Base64Data;
        
        public string FileName;
        
        public string MimeType;
    }
    
    /// <summary>
    /// Identifies both the campaign activity and the item by GUID.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class RemoveItemCampaignActivityRequest : Request {
        
        public System.Guid CampaignActivityId;
        
        public System.Guid ItemId;
    }
    
    /// <summary>
    /// Takes a QueryBase rather than a ColumnSetBase, alongside the group GUID and the
    /// ReturnDynamicEntities attribute.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class RetrieveByGroupResourceRequest : Request {
        
        public System.Guid ResourceGroupId;
        
        public QueryBase Query;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ReturnDynamicEntities;
    }
    
    /// <summary>
    /// Has the same shape as CompoundCreateRequest.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class CompoundUpdateRequest : Request {
        
        public TargetCompound Target;
    }
    
    /// <summary>
    /// Like WhoAmIRequest, it declares no fields.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class ExportAllXmlRequest : Request {
    }
    
    /// <summary>
    /// The smallest query form: a QueryBase plus the ReturnDynamicEntities attribute, with no GUID.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class RetrieveMultipleRequest : Request {
        
        public QueryBase Query;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ReturnDynamicEntities;
    }
    
    /// <summary>
    /// Both parameters are GUIDs, so only the field names keep KitId and ProductId apart; swapped
    /// values still serialize without error.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class AddProductToKitRequest : Request {
        
        public System.Guid KitId;
        
        public System.Guid ProductId;
    }
    
    /// <summary>
    /// QuoteClose and Status, the same layout as CloseQuoteRequest.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class WinQuoteRequest : Request {
        
        public BusinessEntity QuoteClose;
        
        public int Status;
    }
    
    /// <summary>
    /// A TargetQueued plus the GUID of the source queue; RouteRequest adds two fields to this pair.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class HandleRequest : Request {
        
        public TargetQueued Target;
        
        public System.Guid SourceQueueId;
    }
    
    /// <summary>
    /// Two GUIDs, one for the product and one for its substitute.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class RemoveSubstituteProductRequest : Request {
        
        public System.Guid ProductId;
        
        public System.Guid SubstituteId;
    }
    
    /// <summary>
    /// Holds just the sales order GUID.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class UnlockSalesOrderPricingRequest : Request {
        
        public System.Guid SalesOrderId;
    }
    
    /// <summary>
    /// Has the same single TargetRelated field as RemoveRelatedRequest.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class SetRelatedRequest : Request {
        
        public TargetRelated Target;
    }
    
    /// <summary>
    /// FetchXml goes out as escaped text, and QueryType as a plain integer with no check in this
    /// class.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class ValidateSavedQueryRequest : Request {
        
        public string FetchXml;
        
        public int QueryType;
    }
    
    /// <summary>
    /// RollupType is an enum sent by member name, next to a TargetRollup and the
    /// ReturnDynamicEntities attribute.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class RollupRequest : Request {
        
        public TargetRollup Target;
        
        public RollupType RollupType;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ReturnDynamicEntities;
    }
    
    /// <summary>
    /// Sends the base unit name as a string together with the schedule entity.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class CreateUoMScheduleRequest : Request {
        
        public string BaseUoMName;
        
        public BusinessEntity UoMSchedule;
    }
    
    /// <summary>
    /// MemberIds is an array: a null array is omitted, while an empty one is written as an empty
    /// element with no GUIDs.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class AddMembersTeamRequest : Request {
        
        public System.Guid TeamId;
        
        public System.Guid[] MemberIds;
    }
    
    /// <summary>
    /// AccountState takes Active or Inactive by name; AccountStatus is an unchecked integer.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class SetStateAccountRequest : Request {
        
        public System.Guid EntityId;
        
        public AccountState AccountState;
        
        public int AccountStatus;
    }
    
    /// <summary>
    /// ObjectType is a string here, not a numeric code, and Subject is sent as given.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class InstantiateTemplateRequest : Request {
        
        public System.Guid TemplateId;
        
        public string ObjectType;
        
        public System.Guid ObjectId;
        
        public string Subject;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ReturnDynamicEntities;
    }
    
    /// <summary>
    /// Two GUIDs: the business unit and its new parent.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class SetParentBusinessUnitRequest : Request {
        
        public System.Guid BusinessUnitId;
        
        public System.Guid ParentId;
    }
    
    /// <summary>
    /// Same fields as the activity attachment upload, keyed by AnnotationId instead.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class UploadFromBase64DataAnnotationRequest : Request {
        
        public System.Guid AnnotationId;
        
        public string Base64Data;
        
        public string FileName;
        
        public string MimeType;
    }
    
    /// <summary>
    /// Follows the SetState shape with New_QuotaState by name and an integer New_QuotaStatus.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class SetStateNew_QuotaRequest : Request {
        
        public System.Guid EntityId;
        
        public New_QuotaState New_QuotaState;
        
        public int New_QuotaStatus;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class WinOpportunityRequest : Request {
        
        public BusinessEntity OpportunityClose;
        
        public int Status;
    }
    
    /// <summary>
    /// ParameterXml is escaped into text content, as in ExportXmlRequest.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class PublishXmlRequest : Request {
        
        public string ParameterXml;
    }
    
    /// <summary>
    /// QuoteId names the source; ColumnSet and the ReturnDynamicEntities attribute follow the
    /// retrieve-style pattern.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class ConvertQuoteToSalesOrderRequest : Request {
        
        public System.Guid QuoteId;
        
        public ColumnSetBase ColumnSet;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ReturnDynamicEntities;
    }
    
    /// <summary>
    /// Follows the SetState shape with TaskState by name and an integer TaskStatus.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class SetStateTaskRequest : Request {
        
        public System.Guid EntityId;
        
        public TaskState TaskState;
        
        public int TaskStatus;
    }
    
    /// <summary>
    /// Has the same fields as RetrieveByGroupResourceRequest.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class RetrieveParentGroupsResourceGroupRequest : Request {
        
        public System.Guid ResourceGroupId;
        
        public QueryBase Query;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ReturnDynamicEntities;
    }
    
    /// <summary>
    /// QuoteClose takes any BusinessEntity, and Status is an unchecked integer.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class CloseQuoteRequest : Request {
        
        public BusinessEntity QuoteClose;
        
        public int Status;
    }
    
    /// <summary>
    /// Holds just InvoiceId, mirroring UnlockSalesOrderPricingRequest.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class UnlockInvoicePricingRequest : Request {
        
        public System.Guid InvoiceId;
    }
    
    /// <summary>
    /// Privileges is an array of RolePrivilege; null omits it, and an empty array writes an empty
    /// element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class ReplacePrivilegesRoleRequest : Request {
        
        public System.Guid RoleId;
        
        public RolePrivilege[] Privileges;
    }
    
    /// <summary>
    /// Two GUIDs: the email and the queue.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class DetachFromQueueEmailRequest : Request {
        
        public System.Guid EmailId;
        
        public System.Guid QueueId;
    }
    
    /// <summary>
    /// Adds RouteType, an enum sent by member name, and an EndpointId GUID to the Target and
    /// SourceQueueId pair also found in HandleRequest.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class RouteRequest : Request {
        
        public TargetQueued Target;
        
        public System.Guid SourceQueueId;
        
        public RouteType RouteType;
        
        public System.Guid EndpointId;
    }
}
