/*
 * Reacts to create and update callouts for entity type code 3. It reads the estimated revenue from
 * the post-image XML, renders a Reporting Services report as XML for the record's GUID to get a
 * closure probability, and passes the GUID, probability and revenue strings to
 * UpdatePredictiveRatingOpportunityClosureProbabilityToOpportunityEntiy. The report server name
 * comes from ReportServerConfig.xml in Program Files, and the CrmService URL comes from
 * RegistryReader, with a fixed local fallback. Caught exceptions are stored as text in
 * m_ErrorMessage, so a failed lookup yields an empty string instead of an exception reaching the
 * callout host.
 */
using System;
using System.IO;
using System.Xml;
using System.Web.Services;
using System.Web.Services.Protocols;

using Microsoft.Crm.Callout.Opportunity.crmservice;
using MSXML2;

namespace Microsoft.Crm.Callout.Opportunity
{
	public partial class UpdateOpportunityCloseProbability : CrmCalloutBase
	{
		#region Class Level Members

		/// <summary>
		/// Every catch in this class overwrites this with the caught exception's text, so only the
		/// latest failure is kept.
		/// </summary>
		private string m_ErrorMessage = "";
		private string m_OpportunityGuid = "";
		private string m_PredictiveClosureProbability = "";
		private string m_ReportServerUrl = "";
		private string m_PostOpportunityEntityXml = "";
		private string m_EstimatedRevenueValue = "";
		private CrmService m_CrmService = new CrmService();

		#endregion

		#region Constructors

		public UpdateOpportunityCloseProbability()
		{
			// If the registry read throws, the service is pointed at a fixed local URL instead and
			// the exception text is kept.
			try
			{
				//Set the credentials and the url for the CrmService instance
				m_CrmService.Credentials = System.Net.CredentialCache.DefaultCredentials;
				m_CrmService.Url = RegistryReader.GetCrmWebServiceURL();
			}
			catch(Exception ex)
			{
				m_CrmService.Url = "http://localhost:5555/MSCRMServices/2006/CrmService.asmx";
				this.m_ErrorMessage = ex.ToString();
			}
		}

		#endregion

		#region Overridden Methods

		public override void PostCreate(CalloutUserContext usercontext, CalloutEntityContext entitycontext, string postimageentityxml)
		{
			try
			{
				// Compares the code as a string, so only the value 3 proceeds; any other entity
				// type leaves the method without doing any work.
				if(entitycontext.EntityTypeCode.ToString() == "3")
				{
					this.m_PostOpportunityEntityXml = postimageentityxml;
					this.m_OpportunityGuid = entitycontext.InstanceId.ToString();
					m_EstimatedRevenueValue = GetEstimatedRevenuefromPostXml(m_PostOpportunityEntityXml);
					// Revenue and probability are both fetched before the update call, which takes
					// them as strings that may be empty after a failure.
					m_PredictiveClosureProbability = GetPredictiveOpportunityClosureProbabilityFromMiningReportingService(m_OpportunityGuid);
					UpdatePredictiveRatingOpportunityClosureProbabilityToOpportunityEntiy(m_OpportunityGuid, m_PredictiveClosureProbability, m_EstimatedRevenueValue);
				}
			}
			catch(Exception ex)
			{
				this.m_ErrorMessage = ex.ToString();
			}
		}

		public override void PostUpdate(CalloutUserContext usercontext, CalloutEntityContext entitycontext, string preimageentityxml, string postimageentityxml)
		{
			try
			{
				if(entitycontext.EntityTypeCode.ToString() == "3")
				{
					this.m_PostOpportunityEntityXml = postimageentityxml;
					this.m_OpportunityGuid = entitycontext.InstanceId.ToString();
					m_EstimatedRevenueValue = GetEstimatedRevenuefromPostXml(postimageentityxml);
					m_PredictiveClosureProbability = GetPredictiveOpportunityClosureProbabilityFromMiningReportingService(m_OpportunityGuid);
					UpdatePredictiveRatingOpportunityClosureProbabilityToOpportunityEntiy(m_OpportunityGuid, m_PredictiveClosureProbability, m_EstimatedRevenueValue);
				}
			}
			catch(Exception ex)
			{
				this.m_ErrorMessage = ex.ToString();
			}	
		}


		#endregion

		#region Public Methods

		public string GetReportServerName()
		{
			string strReportServerName = "";
			string strReportServerConfigXmlLocation = "";

			try
			{
				XmlDocument objReportServerConfigXmlDocument = new XmlDocument();
				strReportServerConfigXmlLocation = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\ReportServerConfig.xml";
				objReportServerConfigXmlDocument.Load(strReportServerConfigXmlLocation);
				// Takes the first ReportServerName element anywhere in the file; if there is none,
				// SelectSingleNode returns null, the dereference throws and the catch returns an
				// empty string.
				strReportServerName = objReportServerConfigXmlDocument.SelectSingleNode("//ReportServerName").InnerText.ToString();

				return strReportServerName;
			}
			catch(Exception ex)
			{
				this.m_ErrorMessage = ex.ToString();
				return strReportServerName;
			}
		}

		#endregion

		#region Private Methods

		private string GetPredictiveOpportunityClosureProbabilityFromMiningReportingService(string OpportunityGuid)
		{
			string strPredictiveOpportunityClosureProbability = "";
			string strReportingServerName = "";
			string strReportXml = "";

			XmlDocument objXmlDocument = new XmlDocument();
			objXmlDocument.XmlResolver = null;
			XMLHTTP objXML = new XMLHTTPClass();

			try
			{
				//Get the report server name from ReportServerConfig.xml
				strReportingServerName = GetReportServerName();
				// The GUID becomes the OpportunityId report parameter; rs:Command=Render with
				// rs:format=xml asks Reporting Services for the rendered report as XML.
				this.m_ReportServerUrl = "http://"+ strReportingServerName  +"/ReportServer?%2fCRM+BI+Reports%2fOpportunityClosure&rs%3aCommand=Render&rs:format=xml&OpportunityId=" + OpportunityGuid;
	           
				//Executing Web request with the above referenced url to the report deployed on Reporting Services
				objXML.open("GET", m_ReportServerUrl,false,null,null);
				// The false argument to open made the call synchronous, so responseText is
				// complete once send returns.
				objXML.send(null);
				strReportXml = objXML.responseText;
				objXmlDocument.LoadXml(strReportXml);

			}
			catch(Exception ex)
			{
				this.m_ErrorMessage = ex.Message;
			}

			// Runs even after a failed request; if the failure came before LoadXml, the document
			// is empty, the lookup of the first ClosureProbability attribute yields null, and the
			// catch returns an empty string.
			try
			{
				//Reading the data from the report results xml
				strPredictiveOpportunityClosureProbability = objXmlDocument.SelectSingleNode("//@ClosureProbability").InnerText.ToString();
				return strPredictiveOpportunityClosureProbability;
			}
			catch(Exception ex)
			{
				this.m_ErrorMessage = ex.Message;
				return strPredictiveOpportunityClosureProbability;
			}
		}

		private string GetEstimatedRevenuefromPostXml(string postimageentityxml)
		{
			string strEstimatedRevenueValue = "";

			try
			{
				// Only an empty string skips parsing; a null argument passes this test,
				// StringReader throws and the catch returns an empty string.
				if(postimageentityxml != "")
				{
					StringReader OpportunityPostImegereader = new StringReader(postimageentityxml);
					XmlTextReader postimagexmlreader = new XmlTextReader(OpportunityPostImegereader);
					postimagexmlreader.XmlResolver = null;
					while (postimagexmlreader.Read()) 
					{
						if (postimagexmlreader.NodeType == System.Xml.XmlNodeType.Element)
						{
							// Each Value element overwrites the result, so the last one wins:
							// Value elements holding 100 then 250 give 250.
							if(postimagexmlreader.Name.ToString() == "Value")
							{
								strEstimatedRevenueValue = postimagexmlreader.ReadString();
							}
						}
					} 
				}
				return strEstimatedRevenueValue;
			}
			catch(Exception ex)
			{
				this.m_ErrorMessage = ex.ToString();
				return strEstimatedRevenueValue; 
			}
		}

		#endregion
	}
}
