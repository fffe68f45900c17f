// Stand-in for the callout base of the CRM server (namespace Microsoft.Crm.Callout). The CRM
// server loads callouts and hands them these contexts; it can't be had here, so this file holds
// only the members that the opportunity callout overrides and reads.
using System;

namespace Microsoft.Crm.Callout
{
	/// <summary>
	/// Base of every callout. The host calls PostCreate after a record is created and PostUpdate
	/// after it is updated; a callout overrides the events it handles.
	/// </summary>
	public abstract class CrmCalloutBase
	{
		public virtual void PostCreate(CalloutUserContext userContext, CalloutEntityContext entityContext, string postImageEntityXml)
		{
		}

		public virtual void PostUpdate(CalloutUserContext userContext, CalloutEntityContext entityContext, string preImageEntityXml, string postImageEntityXml)
		{
		}
	}

	/// <summary>
	/// The user whose action raised the event.
	/// </summary>
	public class CalloutUserContext
	{
	}

	/// <summary>
	/// The record the event is about, as the host sets it: its entity type code and its id.
	/// </summary>
	public class CalloutEntityContext
	{
		private int m_EntityTypeCode;
		private Guid m_InstanceId;

		public CalloutEntityContext(int entityTypeCode, Guid instanceId)
		{
			m_EntityTypeCode = entityTypeCode;
			m_InstanceId = instanceId;
		}

		public int EntityTypeCode
		{
			get { return m_EntityTypeCode; }
		}

		public Guid InstanceId
		{
			get { return m_InstanceId; }
		}
	}
}
