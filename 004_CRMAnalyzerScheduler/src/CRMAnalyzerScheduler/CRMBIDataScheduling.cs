/*
 * Pulls three forecast reports (sales, service volume and case volume) from a report server as XML
 * over HTTP and writes each report row into a matching CRM entity. Each public Schedule method
 * reads the report through its Get method and, if the text is not empty, hands it to the matching
 * ToCRMDB method. That method walks the XML and calls a Create method for each Detail element. The
 * Create method queries CRM for records with the same key fields and either updates every match or
 * creates one new record. Every level catches its own exceptions and writes them into
 * m_ErrorMessage, overwriting the previous text, so only the last error is kept.
 */
using System;
using Microsoft.AnalysisServices;
using MSXML2;
// for XMLHTTP functionality
using System.Xml;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Configuration.Assemblies;
using Microsoft.Crm.Callout.Opportunity.crmservice;

namespace CRMAnalyzerScheduler
{
	/// <summary>
	/// Holds one CRM service proxy and two strings shared by all methods. The three report
	/// pipelines share no other state, so the Schedule methods can be called in any order or alone.
	/// </summary>
	internal class CRMBIDataScheduling
	{
		// private variables
		private string m_ErrorMessage = "";
		/// <summary>
		/// Each Get method overwrites this before sending its request, so it holds the URL of the
		/// most recent report request.
		/// </summary>
		private string m_ReportServerUrl = "";
		/// <summary>
		/// Created once with the object and used for every query, update, create and WhoAmI call in
		/// this class.
		/// </summary>
		private CrmService m_CrmService = new CrmService();

		// Global functions
		public string GetReportServerName()
		{
			// Returns the text of the first ReportServerName element found anywhere in
			// ReportServerConfig.xml, in the Program Files folder. On any failure it records the
			// full exception text and returns "". Failures include a missing file, malformed XML,
			// or no such element, where SelectSingleNode yields null and InnerText throws. Callers
			// put this value straight into the host part of the URL, so an empty name gives a
			// host-less URL whose request then fails.
			string strReportServerName = "";
			string strReportServerConfigFilePath = "";

			try
			{
				System.Xml.XmlDocument xmlDocReportServerConfigPath = new System.Xml.XmlDocument();

				// Get the report server configuration file path
				strReportServerConfigFilePath = System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\ReportServerConfig.xml";

				// Load throws for a missing file or bad XML, and the catch below handles it.
				xmlDocReportServerConfigPath.Load(strReportServerConfigFilePath);

				// Read the value of a specific node
				strReportServerName = xmlDocReportServerConfigPath.SelectSingleNode("//ReportServerName").InnerText;

				// Return the report server name
				return strReportServerName;
			}
			catch (System.Exception ex)
			{
				m_ErrorMessage = ex.ToString();
				return strReportServerName;
			}
		}

		// Sales Forecast volumes related functions
		private string GetSalesForeCastDataFromMiningReportingService()
		{
			// Returns "" only if the request itself fails. If the response arrives but is not
			// well-formed XML, LoadXml throws after the text has been assigned, so the catch still
			// returns that text. The caller will then try to parse it again.
			string strReportServerName = "";
			string salesForeCastDatainXmlStream = "";
			System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
			// With no resolver, loading the response cannot fetch external DTDs or entities.
			xmlDoc.XmlResolver = null;
			MSXML2.XMLHTTP xmlhttp = new MSXML2.XMLHTTPClass();
						
			try
			{
        strReportServerName = GetReportServerName();
        // call the report service
        m_ReportServerUrl = "http://" + strReportServerName + "/ReportServer/Pages/ReportViewer.aspx?%2fCRM+BI+Reports%2fSalesForecast_DM&rs:Command=Render&rs:format=xml";
				// A false async flag makes send block until the response arrives. The null user
				// and password send no explicit credentials.
				xmlhttp.open("GET", m_ReportServerUrl, false, null, null);				
				xmlhttp.send(null);

				// The HTTP status is not checked, so an error page body is treated the same as
				// report data.
				salesForeCastDatainXmlStream = xmlhttp.responseText;
				
				// load into XmlDocument object
				xmlDoc.LoadXml(salesForeCastDatainXmlStream);

				// The XmlDocument is used only as a well-formedness check; the raw text is what
				// gets returned.
				return salesForeCastDatainXmlStream;
			}
			catch (System.Exception ex)
			{
				m_ErrorMessage = ex.Message;
				return salesForeCastDatainXmlStream;
			}
		}

		/// <summary>
		/// Updates one existing record, found by its GUID, with the row's value, city name, product
		/// id and time. A bad value (Decimal.Parse on "" or non-numeric text), a bad GUID or a
		/// service error is recorded, and the record is left as it was. The caller then goes on to
		/// the next match.
		/// </summary>
		private void UpdateSalesForeCastEntiy(string salesForecastID, string salesForecastProductID, string salesForecastCustName, string salesForecastValue, string salesForecastTime)
		{
			try
			{
				new_salesforecast crmObject = new new_salesforecast();

				crmObject.new_salesforecastvalue = new CrmMoney();
				// Decimal.Parse uses the current culture, so the decimal separator in the report
				// must match the machine's settings.
				crmObject.new_salesforecastvalue.Value = System.Decimal.Parse(salesForecastValue);

				crmObject.new_salesforecastcityname = salesForecastCustName;
				crmObject.new_salesforecastproductid = salesForecastProductID;

				crmObject.new_salesforecasttime = new CrmDateTime();
				crmObject.new_salesforecasttime.Value = salesForecastTime;

				crmObject.new_salesforecastid = new Key();
				// The Key GUID tells Update which record to change; the other set attributes are
				// the new values.
				crmObject.new_salesforecastid.Value = new System.Guid(salesForecastID);

				m_CrmService.Update(crmObject);
			}
			catch (System.Exception ex)
			{
				m_ErrorMessage = ex.ToString();
			}			
		}


		/// <summary>
		/// Looks for a record that matches product, time and city exactly, updates every match
		/// with the row's value, and creates a record only when nothing matched.
		/// </summary>
		private void CreateSalesForeCastRecords(string salesForeCastEntityid, string customerName, string expressiontTime, string expressionSalesValue)
		{
			// Doubles as the "found" flag: it stays "" unless the query returns at least one
			// record, and after the loop it holds the last match's id.
			string strEntityID = "";
			string strDate = "";

			try
			{
				// Retrieve the Sales Forecast Entity based on Entity ID
				ConditionExpression expressionName = new ConditionExpression();
				expressionName.AttributeName = "new_salesforecastproductid";
				expressionName.Operator = ConditionOperator.Equal;
				// The product id is the third segment of the row's City_Product_Id, split by the
				// caller.
				expressionName.Values = new string[] { salesForeCastEntityid };

				// Format of 8 decimals can create problems.. format it to 4 decimals
				if (expressionSalesValue != "")
				{
					// Example: "12.34567891" becomes "12.3457". The same rounded text is used in
					// the update and the create. An empty value skips rounding, and a later
					// Decimal.Parse on it throws.
					expressionSalesValue = System.Decimal.Round(System.Decimal.Parse(expressionSalesValue), 4).ToString();
				}

				ConditionExpression expressionTime = new ConditionExpression();
				expressionTime.AttributeName = "new_salesforecasttime";
				expressionTime.Operator = ConditionOperator.Equal;
				// Parse the date to match the CRM date TIme format
				strDate = expressiontTime.Substring(0, 10);
				// Substring(0, 10) either yields ten characters or throws for shorter input, so
				// this test always passes. Shorter input goes to the catch below, and the row is
				// neither updated nor created.
				if (strDate != "")
				{
					System.DateTime dt = System.DateTime.Parse(strDate);
					// Stores the date at noon. The query, the update and the create all use this
					// noon value, so only existing records carrying the same noon time will match.
					dt = dt.AddHours(12);
					// DateTime.ToString uses the current culture's format, and this text is both
					// the query value and the stored time.
					expressiontTime = dt.ToString();
				}
				expressionTime.Values = new string[] { expressiontTime };

				ConditionExpression expressionCustName = new ConditionExpression();
				expressionCustName.AttributeName = "new_salesforecastcityname";
				expressionCustName.Operator = ConditionOperator.Equal;
				expressionCustName.Values = new string[] { customerName };

				FilterExpression filter = new FilterExpression();
				// All three conditions must hold, so a record matches only when product, time and
				// city are all equal.
				filter.FilterOperator = LogicalOperator.And;
				filter.Conditions = new ConditionExpression[] { expressionName, expressionTime, expressionCustName };

				QueryExpression query = new QueryExpression();
				query.EntityName = EntityName.new_salesforecast.ToString();
				query.ColumnSet = new ColumnSet();
				// The id column is requested because the loop below reads it to address each
				// update.
				query.ColumnSet.Attributes = new string[] { "new_salesforecastid", "new_salesforecastproductid", "new_salesforecastvalue", "new_salesforecasttime" };
				query.Criteria = filter;

				BusinessEntityCollection entities = new BusinessEntityCollection();
				entities = m_CrmService.RetrieveMultiple(query);

				new_salesforecast crmObject = new new_salesforecast();

				// Record already exist, then update it
				for (int i = 0; i < entities.BusinessEntities.Length; i++)
				{
					crmObject = (new_salesforecast)entities.BusinessEntities[i];
					strEntityID = crmObject.new_salesforecastid.Value.ToString();
					if (strEntityID != "")
					{
						// Every matching record gets the same value, so duplicates stay in step
						// rather than being merged.
						UpdateSalesForeCastEntiy(strEntityID, salesForeCastEntityid, customerName, expressionSalesValue, expressiontTime);
					}
				}

				// Record doesn't exist, then create a new one
				if (strEntityID == "")
				{
					WhoAmIRequest userRequest = new WhoAmIRequest();
					// Runs before the create. If it throws, the catch records the error and no
					// record is created.
					WhoAmIResponse userResponse = (WhoAmIResponse)m_CrmService.Execute(userRequest);

					crmObject = new new_salesforecast();

					crmObject.new_salesforecastproductid = salesForeCastEntityid;
					crmObject.new_salesforecastcityname = customerName;

					crmObject.new_salesforecastvalue = new CrmMoney();
					// This parses the text rounded to four places above. An empty value throws
					// here, and nothing is created.
					crmObject.new_salesforecastvalue.Value = System.Decimal.Parse(expressionSalesValue);

					crmObject.new_salesforecasttime = new CrmDateTime();
					crmObject.new_salesforecasttime.Value = expressiontTime.ToString();

					TargetCreateNew_SalesForeCast target = new TargetCreateNew_SalesForeCast();
					// The create request takes the new entity wrapped in this entity-specific
					// target type.
					target.New_SalesForeCast = crmObject;

					CreateRequest create = new CreateRequest();
					create.Target = target;

					CreateResponse created =
						(CreateResponse)m_CrmService.Execute(create);

					created.id.ToString();

				}
			}
			catch (System.Exception ex)
			{
				m_ErrorMessage = ex.ToString();
			}
		}
		/// <summary>
		/// Reads the report forward-only with XmlTextReader; each element named Detail is treated
		/// as one row. A failing row is recorded and skipped, and the loop continues with the next
		/// one.
		/// </summary>
		private void UpdateSalesForeCastDataToCRMDB(string salesForeCastDatainXmlStream)
		{
			System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
			System.Xml.XmlTextReader xmlTR = null;
			string salesForecastID = "";
			string expressiontTime = "";
			string expressionSalesValue = "";
			string[] expCityProdID = new string[3];

			// Split treats each listed character as a separator, so the repeated '|' makes "||"
			// yield an empty middle entry. For example, "A||B" gives "A", "", "B", so index 0 is
			// the city and index 2 is the product id. A single "A|B" gives only two entries, and
			// index 2 throws for that row.
			char[] delimiters = new char[] { '|', '|' };
			
			try
			{
				string strXmlData = salesForeCastDatainXmlStream;

				System.IO.StringReader Stream = new System.IO.StringReader(strXmlData);
				xmlTR = new System.Xml.XmlTextReader(Stream);
				// External DTDs and entities in the report are not resolved.
				xmlTR.XmlResolver = null;

				while (xmlTR.Read())
				{
					if (xmlTR.NodeType == System.Xml.XmlNodeType.Element)
					{
						// Name is the qualified name and the test is case-sensitive, so a prefixed
						// or differently cased Detail element is ignored.
						if (xmlTR.Name.ToString() == "Detail")
						{
							// A missing attribute makes GetAttribute return null, so ToString
							// throws. The catch below records the error, skips that one row and
							// moves on to the next.
							try
							{
								salesForecastID = xmlTR.GetAttribute("City_Product_Id").ToString();
								// Arguments below go as product id, city name, time, then value,
								// matching the Create method's parameter order.
								expCityProdID = salesForecastID.Split(delimiters);
								expressiontTime = xmlTR.GetAttribute("Expression__TIME").ToString();
								expressionSalesValue = xmlTR.GetAttribute("Expression_Sales_Value").ToString();

								// Create record in sales forecast CRM entity
								CreateSalesForeCastRecords(expCityProdID[2], expCityProdID[0], expressiontTime, expressionSalesValue);
							}
							catch (System.Exception ex)
							{
								m_ErrorMessage = ex.Message;
							}
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				m_ErrorMessage = ex.Message;
			}
			finally
			{
				// Runs whether or not parsing failed, closing the reader over the in-memory
				// string.
				xmlTR.Close();
				xmlTR = null;
			}
		}

		// Service Volume related operations
		private string GetServiceVolumeForeCastDataFromMiningReportingService()
		{
			// Same fetch as the sales report but for the service volume report. It returns "" when
			// the request fails, and the unparsed text when only the XML check fails.
			string strReportServerName = "";
			string serviceVolumeForecastDatainXmlStream = "";
			System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
			xmlDoc.XmlResolver = null;
			MSXML2.XMLHTTP xmlhttp = new MSXML2.XMLHTTPClass();

			try
			{
        strReportServerName = GetReportServerName();
        // call the report service
        m_ReportServerUrl = "http://" + strReportServerName + "/ReportServer/Pages/ReportViewer.aspx?%2fCRM+BI+Reports%2fServiceVolume_Forecast_DM&rs:Command=Render&rs:Command=Render&rs:format=xml";
				xmlhttp.open("GET", m_ReportServerUrl, false, null, null);
				xmlhttp.send(null);
				
				serviceVolumeForecastDatainXmlStream = xmlhttp.responseText;

				// load into XmlDocument object
				xmlDoc.LoadXml(serviceVolumeForecastDatainXmlStream);

				return serviceVolumeForecastDatainXmlStream;
			}
			catch (System.Exception ex)
			{
				m_ErrorMessage = ex.Message;
				return serviceVolumeForecastDatainXmlStream;
			}
		}

		/// <summary>
		/// Writes the activity count and the date onto the record with this GUID; the activity type
		/// is not sent.
		/// </summary>
		private void UpdateServiceVolumeForeCastEntiy(string serviceVolumeForecastID, string serviceVolumeForecastDateTime, string serviceVolumeForecastNoofActivities)
		{
			try
			{
				new_servicevolumeforecast crmObject = new new_servicevolumeforecast();

				crmObject.new_servicevolforecastnoofactivities = new CrmNumber();
				// int.Parse accepts only whole numbers, so a count such as "12.5" throws. The
				// error is recorded and the record is left unchanged.
				crmObject.new_servicevolforecastnoofactivities.Value = int.Parse(serviceVolumeForecastNoofActivities);

				crmObject.new_servicevolforecastdate = new CrmDateTime();
				crmObject.new_servicevolforecastdate.Value = serviceVolumeForecastDateTime;

				crmObject.new_servicevolumeforecastid = new Key();
				crmObject.new_servicevolumeforecastid.Value = new System.Guid(serviceVolumeForecastID);

				m_CrmService.Update(crmObject);
			}
			catch (System.Exception ex)
			{
				m_ErrorMessage = ex.ToString();
			}
		}

		/// <summary>
		/// Looks up records with the same activity type and noon-adjusted date, updates each one
		/// with the row's count, and creates one record only when none matched.
		/// </summary>
		private void CreateServiceVolumeForeCastRecords(string ServiceVolumeActivityType, string ServiceVolumeForecastDateTime, string ServiceVolumeForecastNoofActivities)
		{
			string strEntityID = "";
			string strDate = "";

			try
			{
				// Retrieve the Service volume Entity based on Activity type and Date
				ConditionExpression expressionName = new ConditionExpression();
				expressionName.AttributeName = "new_servicevolforecastactivitytype";
				expressionName.Operator = ConditionOperator.Equal;
				expressionName.Values = new string[] { ServiceVolumeActivityType };

				// Cut off the time portion of the date and set it to 12 PM
				ConditionExpression expressionTime = new ConditionExpression();
				expressionTime.AttributeName = "new_servicevolforecastdate";
				expressionTime.Operator = ConditionOperator.Equal;
				// Parse the date to match the CRM date TIme format
				strDate = ServiceVolumeForecastDateTime.Substring(0, 10);
				// As in the sales path, input shorter than ten characters throws on the Substring
				// above, and the row is dropped by the catch.
				if (strDate != "")
				{
					System.DateTime dt = System.DateTime.Parse(strDate);
					dt = dt.AddHours(12);
					ServiceVolumeForecastDateTime = dt.ToString();
				}
				expressionTime.Values = new string[] { ServiceVolumeForecastDateTime };

				FilterExpression filter = new FilterExpression();
				filter.FilterOperator = LogicalOperator.And;
				// Both conditions must hold, so records are keyed by activity type plus day.
				filter.Conditions = new ConditionExpression[] { expressionName, expressionTime };

				QueryExpression query = new QueryExpression();
				query.EntityName = EntityName.new_servicevolumeforecast.ToString();
				query.ColumnSet = new ColumnSet();
				query.ColumnSet.Attributes = new string[] { "new_servicevolumeforecastid", "new_servicevolforecastactivitytype", "new_servicevolforecastdate", "new_servicevolforecastnoofactivities" };
				query.Criteria = filter;

				BusinessEntityCollection entities = new BusinessEntityCollection();
				entities = m_CrmService.RetrieveMultiple(query);

				new_servicevolumeforecast crmObject = new new_servicevolumeforecast();

				// Record already exist, then update it
				for (int i = 0; i < entities.BusinessEntities.Length; i++)
				{
					crmObject = (new_servicevolumeforecast)entities.BusinessEntities[i];
					strEntityID = crmObject.new_servicevolumeforecastid.Value.ToString();
					if (strEntityID != "")
					{
						// The noon-adjusted date text is passed on, so the update stores the same
						// value the query matched on.
						UpdateServiceVolumeForeCastEntiy(strEntityID, ServiceVolumeForecastDateTime, ServiceVolumeForecastNoofActivities);
					}
				}

				// Record doesn't exist, then create a new one
				if (strEntityID == "")
				{
					WhoAmIRequest userRequest = new WhoAmIRequest();
					WhoAmIResponse userResponse = (WhoAmIResponse)m_CrmService.Execute(userRequest);

					crmObject = new new_servicevolumeforecast();

					crmObject.new_servicevolforecastactivitytype = ServiceVolumeActivityType;

					crmObject.new_servicevolforecastnoofactivities = new CrmNumber();
					// A non-integer count throws here, so no new record is created for this row.
					crmObject.new_servicevolforecastnoofactivities.Value = int.Parse(ServiceVolumeForecastNoofActivities);

					crmObject.new_servicevolforecastdate = new CrmDateTime();
					crmObject.new_servicevolforecastdate.Value = ServiceVolumeForecastDateTime;

					TargetCreateNew_ServiceVolumeForecast target = new TargetCreateNew_ServiceVolumeForecast();
					target.New_ServiceVolumeForecast = crmObject;

					CreateRequest create = new CreateRequest();
					create.Target = target;

					CreateResponse created =
						(CreateResponse)m_CrmService.Execute(create);

					created.id.ToString();
				}
			}
			catch (System.Exception ex)
			{
				m_ErrorMessage = ex.ToString();
			}
		}

		/// <summary>
		/// Same row walk as the sales path. Each Detail row supplies activity type, time and count
		/// directly from its attributes, with no splitting.
		/// </summary>
		private void UpdateServiceVolumeForeCastDataToCRMDB(string serviceVolumeForecastDatainXmlStream)
		{
			System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
			System.Xml.XmlTextReader xmlTR = null;
			string serviceVolumeForecastID = "";
			string serviceVolumeForecastDateTime = "";
			string serviceVolumeForecastNoofActivities = "";

			try
			{
				string strXmlData = serviceVolumeForecastDatainXmlStream;

				System.IO.StringReader Stream = new System.IO.StringReader(strXmlData);
				xmlTR = new System.Xml.XmlTextReader(Stream);
				xmlTR.XmlResolver = null;

				while (xmlTR.Read())
				{
					if (xmlTR.NodeType == System.Xml.XmlNodeType.Element)
					{
						if (xmlTR.Name.ToString() == "Detail")
						{
							try
							{
								// Rows without one of the three attributes are skipped by the catch
								// below, which records the error.
								serviceVolumeForecastID = xmlTR.GetAttribute("Service_Activity_Type").ToString();
								serviceVolumeForecastDateTime = xmlTR.GetAttribute("Expression__TIME").ToString();
								serviceVolumeForecastNoofActivities = xmlTR.GetAttribute("Expression_No_Of_Service_Activities").ToString();

								// Create record in service volume forecast CRM entity
								CreateServiceVolumeForeCastRecords(serviceVolumeForecastID, serviceVolumeForecastDateTime, serviceVolumeForecastNoofActivities);
							}
							catch (System.Exception ex)
							{
								m_ErrorMessage = ex.Message;
							}
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				m_ErrorMessage = ex.Message;
			}
			finally
			{
				xmlTR.Close();
				xmlTR = null;
			}
		}


		// Case Volume related operations

		private string GetCaseVolumeForeCastDataFromMiningReportingService()
		{
			// Same fetch as the other reports but for the case volume report. It returns "" on a
			// failed request and the unparsed text when only the XML check fails.
			string strReportServerName = "";
			string caseVolumeForeCastDatainXmlStream = "";
			System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
			xmlDoc.XmlResolver = null;
			MSXML2.XMLHTTP xmlhttp = new MSXML2.XMLHTTPClass();

			try
			{
        strReportServerName = GetReportServerName();
        // call the report service
        m_ReportServerUrl = "http://" + strReportServerName + "/ReportServer/Pages/ReportViewer.aspx?%2fCRM+BI+Reports%2fCaseVolume_Forecast_DM&rs:Command=Render&rs:format=xml";
				xmlhttp.open("GET", m_ReportServerUrl, false, null, null);

				xmlhttp.send(null);
				
				caseVolumeForeCastDatainXmlStream = xmlhttp.responseText;

				// load into XmlDocument object
				xmlDoc.LoadXml(caseVolumeForeCastDatainXmlStream);

				return caseVolumeForeCastDatainXmlStream;
			}
			catch (System.Exception ex)
			{
				m_ErrorMessage = ex.Message;
				return caseVolumeForeCastDatainXmlStream;
			}
		}

		/// <summary>
		/// Writes count, case type and date onto the record with this GUID. The case type sent is
		/// the one the record was matched on, so it does not change.
		/// </summary>
		private void UpdateCaseVolumeForeCastEntiy(string caseVolumeForecastID, string caseVolumeForecastCaseType, string caseVolumeForecastDateTime, string caseVolumeForeCastNoofCases)
		{
			try
			{
				new_casevolumeforecast crmObject = new new_casevolumeforecast();

				crmObject.new_casevolumeforecastnoofcases = new CrmNumber();
				// A count that is not a whole number makes int.Parse throw, and the record is left
				// as it was.
				crmObject.new_casevolumeforecastnoofcases.Value = int.Parse(caseVolumeForeCastNoofCases);

				crmObject.new_casevolumeforecastcasetypes = caseVolumeForecastCaseType;
				crmObject.new_casevolumeforecastdate = new CrmDateTime();
				crmObject.new_casevolumeforecastdate.Value = caseVolumeForecastDateTime;

				crmObject.new_casevolumeforecastid = new Key();
				crmObject.new_casevolumeforecastid.Value = new System.Guid(caseVolumeForecastID);

				m_CrmService.Update(crmObject);

			}
			catch (System.Exception ex)
			{
				m_ErrorMessage = ex.ToString();
			}
		}


		/// <summary>
		/// Looks up records with the same case type and noon-adjusted date, updates each match with
		/// the row's count, and creates one record only when none matched.
		/// </summary>
		private void CreateCaseVolumeForeCastRecords(string caseVolumeForecastCaseType, string caseVolumeForecastDateTime, string caseVolumeForeCastNoofCases)
		{
			string strEntityID = "";
			System.DateTime dt;
			string strDate = "";
			try
			{
				// Retrieve the Case volume Entity based on Case type and Date
				ConditionExpression expressionName = new ConditionExpression();
				expressionName.AttributeName = "new_casevolumeforecastcasetypes";
				expressionName.Operator = ConditionOperator.Equal;
				expressionName.Values = new string[] { caseVolumeForecastCaseType };

				ConditionExpression expressionTime = new ConditionExpression();
				expressionTime.AttributeName = "new_casevolumeforecastdate";
				expressionTime.Operator = ConditionOperator.Equal;
				// Parse the date to match the CRM date TIme format
				strDate = caseVolumeForecastDateTime.Substring(0, 10);
				// Ten-character truncation then noon, as in the other two paths; shorter input
				// throws on the Substring and the row is skipped.
				if (strDate != "")
				{
					dt = System.DateTime.Parse(strDate);
					dt = dt.AddHours(12);
					caseVolumeForecastDateTime = dt.ToString();
				}
				expressionTime.Values = new string[] { caseVolumeForecastDateTime };

				FilterExpression filter = new FilterExpression();
				filter.FilterOperator = LogicalOperator.And;
				filter.Conditions = new ConditionExpression[] { expressionName, expressionTime };

				QueryExpression query = new QueryExpression();
				query.EntityName = EntityName.new_casevolumeforecast.ToString();
				query.ColumnSet = new ColumnSet();
				query.ColumnSet.Attributes = new string[] { "new_casevolumeforecastid", "new_casevolumeforecastcasetypes", "new_casevolumeforecastdate", "new_casevolumeforecastnoofcases" };
				query.Criteria = filter;

				BusinessEntityCollection entities = new BusinessEntityCollection();
				entities = m_CrmService.RetrieveMultiple(query);

				new_casevolumeforecast crmObject = new new_casevolumeforecast();

				// Record already exist, then update it
				for (int i = 0; i < entities.BusinessEntities.Length; i++)
				{
					crmObject = (new_casevolumeforecast)entities.BusinessEntities[i];
					strEntityID = crmObject.new_casevolumeforecastid.Value.ToString();
					if (strEntityID != "")
					{
						// Every record with this case type and day receives the row's count.
						UpdateCaseVolumeForeCastEntiy(strEntityID, caseVolumeForecastCaseType, caseVolumeForecastDateTime, caseVolumeForeCastNoofCases);
					}
				}
				
				// Record doesn't exist, then create a new one
				if (strEntityID == "")
				{
					WhoAmIRequest userRequest = new WhoAmIRequest();
					WhoAmIResponse userResponse = (WhoAmIResponse)m_CrmService.Execute(userRequest);

					crmObject = new new_casevolumeforecast();

					crmObject.new_casevolumeforecastcasetypes = caseVolumeForecastCaseType;

					crmObject.new_casevolumeforecastnoofcases = new CrmNumber();
					// The count is parsed before the create request is built, so a bad count means
					// nothing is sent.
					crmObject.new_casevolumeforecastnoofcases.Value = int.Parse(caseVolumeForeCastNoofCases);

					crmObject.new_casevolumeforecastdate = new CrmDateTime();
					crmObject.new_casevolumeforecastdate.Value = caseVolumeForecastDateTime.ToString();

					TargetCreateNew_CaseVolumeForecast target = new TargetCreateNew_CaseVolumeForecast();
					target.New_CaseVolumeForecast = crmObject;

					CreateRequest create = new CreateRequest();
					create.Target = target;

					CreateResponse created =
						(CreateResponse)m_CrmService.Execute(create);

					created.id.ToString();
				}
			}
			catch (System.Exception ex)
			{
				m_ErrorMessage = ex.ToString();
			}
		}
		/// <summary>
		/// Same row walk as the other reports, reading Case_Type, Expression__TIME and
		/// Expression_No_OF_Cases from each Detail element.
		/// </summary>
		private void UpdateCaseVolumeForeCastDataToCRMDB(string caseVolumeForeCastDatainXmlStream)
		{
			System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
			System.Xml.XmlTextReader xmlTR = null;
			string caseVolumeForecastCaseType = "";
			string caseVolumeForecastDateTime = "";
			string caseVolumeForeCastNoofCases = "";
			char[] delimiters = new char[] { '|', '|' };
			
			try
			{
				string strXmlData = caseVolumeForeCastDatainXmlStream;

				System.IO.StringReader Stream = new System.IO.StringReader(strXmlData);
				xmlTR = new System.Xml.XmlTextReader(Stream);
				xmlTR.XmlResolver = null;

				while (xmlTR.Read())
				{
					if (xmlTR.NodeType == System.Xml.XmlNodeType.Element)
					{
						if (xmlTR.Name.ToString() == "Detail")
						{
							try
							{
								// A missing attribute returns null and ToString throws, so that
								// row is recorded and skipped.
								caseVolumeForecastCaseType = xmlTR.GetAttribute("Case_Type").ToString();
								caseVolumeForecastDateTime = xmlTR.GetAttribute("Expression__TIME").ToString();
								caseVolumeForeCastNoofCases = xmlTR.GetAttribute("Expression_No_OF_Cases").ToString();

								// Create record in case volume forecast CRM entity
								CreateCaseVolumeForeCastRecords(caseVolumeForecastCaseType, caseVolumeForecastDateTime, caseVolumeForeCastNoofCases);
							}
							catch (System.Exception ex)
							{
								m_ErrorMessage = ex.Message;
							}
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				m_ErrorMessage = ex.Message;
			}
			finally
			{
				// Closes the reader after the last row or after a failure.
				xmlTR.Close();
				xmlTR = null;
			}
		}


		/// <summary>
		/// Entry point for the sales forecast. An empty fetch result skips parsing, and any error
		/// ends up in m_ErrorMessage instead of reaching the caller.
		/// </summary>
		public void ScheduleSalesForeCastDataIntoCRM()
		{
			string SalesForeCastDatainXmlStream = "";

			try
			{
				// Schedule the Sales Forecast Volume
				SalesForeCastDatainXmlStream = GetSalesForeCastDataFromMiningReportingService();
				if (SalesForeCastDatainXmlStream != "")
				{
					UpdateSalesForeCastDataToCRMDB(SalesForeCastDatainXmlStream);
				}
			}
			catch (System.Exception ex)
			{
				m_ErrorMessage = ex.ToString();
			}
		}

		/// <summary>
		/// Entry point for the case volume forecast. It re-reads the server name on each run, so
		/// config changes are picked up without a new object.
		/// </summary>
		public void ScheduleCaseVolumeForecastDataIntoCRM()
		{
			string caseVolumeForeCastDatainXmlStream = "";

			try
			{
				// Schedule the Case Forecast Volume
				caseVolumeForeCastDatainXmlStream = GetCaseVolumeForeCastDataFromMiningReportingService();
				if (caseVolumeForeCastDatainXmlStream != "")
				{
					UpdateCaseVolumeForeCastDataToCRMDB(caseVolumeForeCastDatainXmlStream);
				}
			}
			catch (System.Exception ex)
			{
				m_ErrorMessage = ex.ToString();
			}
		}

		/// <summary>
		/// Entry point for the service volume forecast. Parsing runs only when the fetch returned
		/// some text, which may still be an error page.
		/// </summary>
		public void ScheduleServiceVolumeForecastDataIntoCRM()
		{
			string serviceVolumeForecastDatainXmlStream = "";

			try
			{
				// Schedule the Service Forecast Volume
				serviceVolumeForecastDatainXmlStream = GetServiceVolumeForeCastDataFromMiningReportingService();
				if (serviceVolumeForecastDatainXmlStream != "")
				{
					UpdateServiceVolumeForeCastDataToCRMDB(serviceVolumeForecastDatainXmlStream);
				}
			}
			catch (System.Exception ex)
			{
				m_ErrorMessage = ex.ToString();
			}
		}
	}
}
