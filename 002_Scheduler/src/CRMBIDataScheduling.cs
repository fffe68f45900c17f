/*
 * Fetches three forecast reports (sales, service volume and case volume) from a report server as
 * XML and writes each row into a matching custom CRM entity, updating records whose key fields
 * match and creating one when none do. Each public Schedule method runs one pipeline: a fetch
 * method reads server, domain and credentials from the registry and issues a synchronous HTTP GET,
 * an XML walk visits every Detail element, and a per-row method queries CRM by key fields before
 * updating or creating. All methods share one CRM service proxy, the last built report URL and the
 * last error text. Failures are caught at row, document and pipeline level and only recorded, so
 * one bad row skips just that row. The three Schedule methods do not depend on each other and can
 * run in any order.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Data;
using System.Security.Cryptography;
using System.ServiceProcess;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using MSXML2;
using Microsoft.AnalysisServices;
using Microsoft.Crm.Callout.Opportunity.crmservice;
using crmservice = Microsoft.Crm.Callout.Opportunity.crmservice;

namespace Scheduler
{
	/// <summary>
	/// Holds one CRM proxy for the life of the object, so every query, update and create goes
	/// through the same service instance.
	/// </summary>
	internal class CRMBIDataScheduling
	{
		/// <summary>
		/// Text of the most recent caught exception; every catch overwrites it, so only the last
		/// failure survives. Some catches store the full ToString() text with stack trace, the XML
		/// loops store only Message.
		/// </summary>
		private string m_ErrorMessage = "";
		/// <summary>
		/// Overwritten by each fetch method with the URL it is about to request, including the
		/// localhost URL on the fallback path.
		/// </summary>
		private string m_ReportServerUrl = "";
		private crmservice.CrmService m_CrmService = new crmservice.CrmService();

		public CRMBIDataScheduling()
		{
		}

		/// <summary>
		/// Reads one registry value holding four '|'-separated fields in the order server, domain,
		/// user, password; for example "srv|corp|svc|pw" yields server "srv", domain "corp", user
		/// "svc", password "pw".
		/// </summary>
		private void GetMiningReportServerNameFromRegistry(ref string reportServerName, ref string domainName, ref string userName, ref string passWord)
		{
			try
			{
				// OpenSubKey returns null when the key is absent, so the next line throws and the
				// catch leaves all four ref values as the caller set them.
				RegistryKey crmKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\MSCRM");
				object reportServerValue = crmKey.GetValue("ReportServerUrl");
				crmKey.Close();
				// Fields are assigned in order, so a value with only two fields sets server and
				// domain and then fails at parts[2], leaving user and password at their prior
				// values.
				string[] parts = reportServerValue.ToString().Split(new char[] { '|' });
				reportServerName = parts[0];
				domainName = parts[1];
				userName = parts[2];
				passWord = parts[3];
			}
			catch (Exception ex)
			{
				// Errors are not rethrown; callers detect failure only through the ref values
				// staying empty.
				m_ErrorMessage = ex.ToString();
			}
		}

		/// <summary>
		/// Returns the raw XML text of the sales forecast report, or "" when the registry gave no
		/// server or no domain.
		/// </summary>
		private string GetSalesForeCastDataFromMiningReportingService()
		{
			string reportServerName = "";
			string domainName = "";
			string userName = "";
			string passWord = "";
			string responseText = "";
			XMLHTTP request = new XMLHTTPClass();
			try
			{
				GetMiningReportServerNameFromRegistry(ref reportServerName, ref domainName, ref userName, ref passWord);
				// Both sides are plain comparisons, so the non-short-circuit & gives the same
				// result as &&; an empty server or domain skips the request and returns "".
				if (reportServerName != "" & domainName != "")
				{
					// rs:Command=Render with rs:format=xml asks the report server to render the
					// report as XML; %2f and + in the path are URL-encoded '/' and space.
					m_ReportServerUrl = "http://" + reportServerName + "/ReportServer/Pages/ReportViewer.aspx?%2fCRM+BI+Reports%2fSalesForecast_DM&rs:Command=Render&rs:format=xml";
					if (userName != "" && passWord != "")
					{
						if (userName == "null" && passWord == "null")
						{
							// The third argument false makes the request synchronous, so
							// responseText is complete once send returns.
							request.open("GET", m_ReportServerUrl, false, null, null);
						}
						if (userName != "null" && passWord != "null")
						{
							request.open("GET", m_ReportServerUrl, false, domainName + "\\" + userName, passWord);
						}
					}
					if (passWord == "null" && userName != "null")
					{
						request.open("GET", m_ReportServerUrl, false, domainName + "\\" + userName, null);
					}
					// Any exception from the lookup, open or send drops into the catch below and
					// retries against localhost.
					request.send(null);
					responseText = request.responseText;
				}
				return responseText;
			}
			catch (Exception)
			{
				// Fallback request to the local machine with a fixed account; an exception here is
				// not caught in this method and reaches the handler in
				// ScheduleSalesForeCastDataIntoCRM.
				m_ReportServerUrl = "http://localhost/ReportServer/Pages/ReportViewer.aspx?%2fCRM+BI+Reports%2fSalesForecast_DM&rs:Command=Render&rs:format=xml";
				request.open("GET", m_ReportServerUrl, false, "DOMAIN\\USERNAME_PLACEHOLDER", "PASSWORD_PLACEHOLDER");
				request.send(null);
				responseText = request.responseText;
				return responseText;
			}
		}

		/// <summary>
		/// Writes new value, city name, product id and time onto the existing record whose id is
		/// given; the object is built fresh and carries only these fields plus the key.
		/// </summary>
		private void UpdateSalesForeCastEntiy(string salesForecastID, string salesForecastProductID, string salesForecastCustName, string salesForecastValue, string salesForecastTime)
		{
			try
			{
				new_salesforecast salesForecast = new new_salesforecast();
				salesForecast.new_salesforecastvalue = new CrmMoney();
				// decimal.Parse uses the current culture and throws on "", which the catch
				// records, leaving the record unchanged.
				salesForecast.new_salesforecastvalue.Value = decimal.Parse(salesForecastValue);
				salesForecast.new_salesforecastcityname = salesForecastCustName;
				salesForecast.new_salesforecastproductid = salesForecastProductID;
				salesForecast.new_salesforecasttime = new CrmDateTime();
				salesForecast.new_salesforecasttime.Value = salesForecastTime;
				salesForecast.new_salesforecastid = new Key();
				// new Guid throws on a malformed id string; the catch swallows it like any other
				// failure here.
				salesForecast.new_salesforecastid.Value = new Guid(salesForecastID);
				m_CrmService.Update(salesForecast);
			}
			catch (Exception ex)
			{
				m_ErrorMessage = ex.ToString();
			}
		}

		/// <summary>
		/// Upserts one sales forecast row keyed on product id, time and city name; the caller
		/// passes the city in customerName.
		/// </summary>
		private void CreateSalesForeCastRecords(string salesForeCastEntityid, string customerName, string expressiontTime, string expressionSalesValue)
		{
			string salesForecastId = "";
			string datePart = "";
			try
			{
				ConditionExpression productCondition = new ConditionExpression();
				productCondition.AttributeName = "new_salesforecastproductid";
				productCondition.Operator = ConditionOperator.Equal;
				productCondition.Values = new string[] { salesForeCastEntityid };

				// Values are rounded to 4 decimals before they are stored. For example
				// "12.345678" becomes "12.3457". Parsing uses the current culture.
				if (expressionSalesValue != "")
				{
					expressionSalesValue = decimal.Round(decimal.Parse(expressionSalesValue), 4).ToString();
				}

				ConditionExpression timeCondition = new ConditionExpression();
				timeCondition.AttributeName = "new_salesforecasttime";
				timeCondition.Operator = ConditionOperator.Equal;
				// Substring(0, 10) keeps the date part of a "yyyy-MM-ddTHH:mm:ss" value and throws
				// for strings shorter than 10 characters, which skips the whole row via the catch.
				datePart = expressiontTime.Substring(0, 10);
				if (datePart != "")
				{
					DateTime forecastDate = DateTime.Parse(datePart);
					// Every time of a day becomes noon of that day, and the same string is used
					// for the query, the update and the create, so repeated runs find the record
					// written earlier. ToString formats it in the current culture.
					forecastDate = forecastDate.AddHours(12d);
					expressiontTime = forecastDate.ToString();
				}
				timeCondition.Values = new string[] { expressiontTime };

				ConditionExpression cityCondition = new ConditionExpression();
				cityCondition.AttributeName = "new_salesforecastcityname";
				cityCondition.Operator = ConditionOperator.Equal;
				cityCondition.Values = new string[] { customerName };

				FilterExpression filter = new FilterExpression();
				filter.FilterOperator = LogicalOperator.And;
				// A record matches when product, time and city are equal, so a changed forecast
				// value updates the record that holds the old one.
				filter.Conditions = new ConditionExpression[] { productCondition, timeCondition, cityCondition };

				QueryExpression query = new QueryExpression();
				query.EntityName = EntityName.new_salesforecast.ToString();
				ColumnSet columns = new ColumnSet();
				// Only these columns come back; the loop below reads just the id.
				columns.Attributes = new string[] { "new_salesforecastid", "new_salesforecastproductid", "new_salesforecastvalue", "new_salesforecasttime" };
				query.ColumnSet = columns;
				query.Criteria = filter;

				BusinessEntityCollection results = m_CrmService.RetrieveMultiple(query);
				// Every matching record is updated with the new values; after the loop
				// salesForecastId holds the id of the last match.
				for (int index = 0; index < results.BusinessEntities.Length; index++)
				{
					new_salesforecast existing = (new_salesforecast)results.BusinessEntities[index];
					salesForecastId = existing.new_salesforecastid.Value.ToString();
					if (salesForecastId != "")
					{
						UpdateSalesForeCastEntiy(salesForecastId, salesForeCastEntityid, customerName, expressionSalesValue, expressiontTime);
					}
				}

				// Still "" only when the query returned no rows, in which case one new record is
				// created with the same key fields and value.
				if (salesForecastId == "")
				{
					m_CrmService.Execute(new WhoAmIRequest());
					new_salesforecast salesForecast = new new_salesforecast();
					salesForecast.new_salesforecastproductid = salesForeCastEntityid;
					salesForecast.new_salesforecastcityname = customerName;
					salesForecast.new_salesforecastvalue = new CrmMoney();
					// An empty value reaches decimal.Parse unrounded and throws, so no record is
					// created for it.
					salesForecast.new_salesforecastvalue.Value = decimal.Parse(expressionSalesValue);
					salesForecast.new_salesforecasttime = new CrmDateTime();
					salesForecast.new_salesforecasttime.Value = expressiontTime;
					TargetCreateNew_SalesForeCast target = new TargetCreateNew_SalesForeCast();
					target.New_SalesForeCast = salesForecast;
					CreateRequest createRequest = new CreateRequest();
					createRequest.Target = target;
					m_CrmService.Execute(createRequest);
				}
			}
			catch (Exception ex)
			{
				m_ErrorMessage = ex.ToString();
			}
		}

		/// <summary>
		/// Walks the sales report XML and hands each Detail element to CreateSalesForeCastRecords.
		/// </summary>
		private void UpdateSalesForeCastDataToCRMDB(string salesForeCastDatainXmlStream)
		{
			XmlTextReader reader = null;
			string cityProductId = "";
			string forecastTime = "";
			string salesValue = "";
			string[] idParts = new string[3];
			// The array lists '|' twice, which splits the same as a single '|'.
			char[] separators = new char[] { '|', '|' };
			try
			{
				try
				{
					reader = new XmlTextReader(new StringReader(salesForeCastDatainXmlStream));
					// With no resolver the reader does not fetch external resources such as DTDs
					// referenced by the document.
					reader.XmlResolver = null;
					while (reader.Read())
					{
						// Only Detail elements carry row data; every other node is skipped.
						if (reader.NodeType == XmlNodeType.Element && reader.Name == "Detail")
						{
							try
							{
								// GetAttribute returns null for a missing attribute, so ToString
								// throws and the inner catch skips just this element.
								cityProductId = reader.GetAttribute("City_Product_Id").ToString();
								// For example "North||P1" splits into "North", "" and "P1";
								// "North|P1" gives two parts, idParts[2] then throws and the row
								// is skipped.
								idParts = cityProductId.Split(separators);
								forecastTime = reader.GetAttribute("Expression__TIME").ToString();
								salesValue = reader.GetAttribute("Expression_Sales_Value").ToString();
								// idParts[2] is passed as the product id and idParts[0] as the
								// city name; idParts[1] is not used.
								CreateSalesForeCastRecords(idParts[2], idParts[0], forecastTime, salesValue);
							}
							catch (Exception ex)
							{
								m_ErrorMessage = ex.Message;
							}
						}
					}
				}
				catch (Exception ex)
				{
					// Malformed XML ends the walk here; rows already written to CRM stay written.
					m_ErrorMessage = ex.Message;
				}
			}
			finally
			{
				// Runs after success or failure, closing the reader and the string reader beneath
				// it.
				reader.Close();
				reader = null;
			}
		}

		/// <summary>
		/// Same fetch and fallback logic as the sales method, for the service volume report.
		/// </summary>
		private string GetServiceVolumeForeCastDataFromMiningReportingService()
		{
			string reportServerName = "";
			string domainName = "";
			string userName = "";
			string passWord = "";
			string responseText = "";
			XMLHTTP request = new XMLHTTPClass();
			try
			{
				GetMiningReportServerNameFromRegistry(ref reportServerName, ref domainName, ref userName, ref passWord);
				if (reportServerName != "" & domainName != "")
				{
					// The query string repeats rs:Command=Render; the request is otherwise built
					// like the sales one.
					m_ReportServerUrl = "http://" + reportServerName + "/ReportServer/Pages/ReportViewer.aspx?%2fCRM+BI+Reports%2fServiceVolume_Forecast_DM&rs:Command=Render&rs:Command=Render&rs:format=xml";
					if (userName != "" && passWord != "")
					{
						if (userName == "null" && passWord == "null")
						{
							request.open("GET", m_ReportServerUrl, false, null, null);
						}
						if (userName != "null" && passWord != "null")
						{
							request.open("GET", m_ReportServerUrl, false, domainName + "\\" + userName, passWord);
						}
					}
					if (passWord == "null" && userName != "null")
					{
						request.open("GET", m_ReportServerUrl, false, domainName + "\\" + userName, null);
					}
					request.send(null);
					responseText = request.responseText;
				}
				return responseText;
			}
			catch (Exception)
			{
				// Fallback to localhost with the fixed account; exceptions propagate to
				// ScheduleServiceVolumeForecastDataIntoCRM.
				m_ReportServerUrl = "http://localhost/ReportServer/Pages/ReportViewer.aspx?%2fCRM+BI+Reports%2fServiceVolume_Forecast_DM&rs:Command=Render&rs:Command=Render&rs:format=xml";
				request.open("GET", m_ReportServerUrl, false, "DOMAIN\\USERNAME_PLACEHOLDER", "PASSWORD_PLACEHOLDER");
				request.send(null);
				responseText = request.responseText;
				return responseText;
			}
		}

		/// <summary>
		/// Updates count and date on the record with the given id; the activity type is not
		/// written, since it is part of the key that found the record.
		/// </summary>
		private void UpdateServiceVolumeForeCastEntiy(string serviceVolumeForecastID, string serviceVolumeForecastDateTime, string serviceVolumeForecastNoofActivities)
		{
			try
			{
				new_servicevolumeforecast serviceVolumeForecast = new new_servicevolumeforecast();
				serviceVolumeForecast.new_servicevolforecastnoofactivities = new CrmNumber();
				// int.Parse accepts whole numbers only, so a count such as "12.5" throws and the
				// catch leaves the record unchanged.
				serviceVolumeForecast.new_servicevolforecastnoofactivities.Value = int.Parse(serviceVolumeForecastNoofActivities);
				serviceVolumeForecast.new_servicevolforecastdate = new CrmDateTime();
				serviceVolumeForecast.new_servicevolforecastdate.Value = serviceVolumeForecastDateTime;
				serviceVolumeForecast.new_servicevolumeforecastid = new Key();
				serviceVolumeForecast.new_servicevolumeforecastid.Value = new Guid(serviceVolumeForecastID);
				m_CrmService.Update(serviceVolumeForecast);
			}
			catch (Exception ex)
			{
				m_ErrorMessage = ex.ToString();
			}
		}

		/// <summary>
		/// Upserts one service volume row keyed on activity type and date, with the count as the
		/// value.
		/// </summary>
		private void CreateServiceVolumeForeCastRecords(string ServiceVolumeActivityType, string ServiceVolumeForecastDateTime, string ServiceVolumeForecastNoofActivities)
		{
			string serviceVolumeForecastId = "";
			string datePart = "";
			try
			{
				ConditionExpression activityTypeCondition = new ConditionExpression();
				activityTypeCondition.AttributeName = "new_servicevolforecastactivitytype";
				activityTypeCondition.Operator = ConditionOperator.Equal;
				activityTypeCondition.Values = new string[] { ServiceVolumeActivityType };

				ConditionExpression dateCondition = new ConditionExpression();
				dateCondition.AttributeName = "new_servicevolforecastdate";
				dateCondition.Operator = ConditionOperator.Equal;
				// Same noon normalization as the sales rows, so query and stored dates match
				// across runs.
				datePart = ServiceVolumeForecastDateTime.Substring(0, 10);
				if (datePart != "")
				{
					DateTime forecastDate = DateTime.Parse(datePart);
					forecastDate = forecastDate.AddHours(12d);
					ServiceVolumeForecastDateTime = forecastDate.ToString();
				}
				dateCondition.Values = new string[] { ServiceVolumeForecastDateTime };

				FilterExpression filter = new FilterExpression();
				filter.FilterOperator = LogicalOperator.And;
				// Both conditions must match; unlike sales rows there is no city or product in the
				// key.
				filter.Conditions = new ConditionExpression[] { activityTypeCondition, dateCondition };

				QueryExpression query = new QueryExpression();
				query.EntityName = EntityName.new_servicevolumeforecast.ToString();
				ColumnSet columns = new ColumnSet();
				columns.Attributes = new string[] { "new_servicevolumeforecastid", "new_servicevolforecastactivitytype", "new_servicevolforecastdate", "new_servicevolforecastnoofactivities" };
				query.ColumnSet = columns;
				query.Criteria = filter;

				BusinessEntityCollection results = m_CrmService.RetrieveMultiple(query);
				// Each match is updated; the id left after the loop decides whether a create
				// follows.
				for (int index = 0; index < results.BusinessEntities.Length; index++)
				{
					new_servicevolumeforecast existing = (new_servicevolumeforecast)results.BusinessEntities[index];
					serviceVolumeForecastId = existing.new_servicevolumeforecastid.Value.ToString();
					if (serviceVolumeForecastId != "")
					{
						UpdateServiceVolumeForeCastEntiy(serviceVolumeForecastId, ServiceVolumeForecastDateTime, ServiceVolumeForecastNoofActivities);
					}
				}

				// Creates a record only when the query found none.
				if (serviceVolumeForecastId == "")
				{
					m_CrmService.Execute(new WhoAmIRequest());
					new_servicevolumeforecast serviceVolumeForecast = new new_servicevolumeforecast();
					serviceVolumeForecast.new_servicevolforecastactivitytype = ServiceVolumeActivityType;
					serviceVolumeForecast.new_servicevolforecastnoofactivities = new CrmNumber();
					// A count that int.Parse rejects throws here and no record is created.
					serviceVolumeForecast.new_servicevolforecastnoofactivities.Value = int.Parse(ServiceVolumeForecastNoofActivities);
					serviceVolumeForecast.new_servicevolforecastdate = new CrmDateTime();
					serviceVolumeForecast.new_servicevolforecastdate.Value = ServiceVolumeForecastDateTime;
					TargetCreateNew_ServiceVolumeForecast target = new TargetCreateNew_ServiceVolumeForecast();
					target.New_ServiceVolumeForecast = serviceVolumeForecast;
					CreateRequest createRequest = new CreateRequest();
					createRequest.Target = target;
					m_CrmService.Execute(createRequest);
				}
			}
			catch (Exception ex)
			{
				m_ErrorMessage = ex.ToString();
			}
		}

		/// <summary>
		/// Walks the service volume XML; each Detail element with all three attributes becomes one
		/// upsert.
		/// </summary>
		private void UpdateServiceVolumeForeCastDataToCRMDB(string serviceVolumeForecastDatainXmlStream)
		{
			XmlTextReader reader = null;
			string activityType = "";
			string forecastTime = "";
			string activityCount = "";
			try
			{
				try
				{
					reader = new XmlTextReader(new StringReader(serviceVolumeForecastDatainXmlStream));
					reader.XmlResolver = null;
					while (reader.Read())
					{
						if (reader.NodeType == XmlNodeType.Element && reader.Name == "Detail")
						{
							try
							{
								// A missing attribute makes ToString throw, skipping only this
								// element.
								activityType = reader.GetAttribute("Service_Activity_Type").ToString();
								forecastTime = reader.GetAttribute("Expression__TIME").ToString();
								activityCount = reader.GetAttribute("Expression_No_Of_Service_Activities").ToString();
								// Attribute values are passed as strings; rounding and parsing
								// happen in the callee.
								CreateServiceVolumeForeCastRecords(activityType, forecastTime, activityCount);
							}
							catch (Exception ex)
							{
								m_ErrorMessage = ex.Message;
							}
						}
					}
				}
				catch (Exception ex)
				{
					// Malformed XML stops the walk; earlier rows remain in CRM.
					m_ErrorMessage = ex.Message;
				}
			}
			finally
			{
				// Closes the reader after success or failure.
				reader.Close();
				reader = null;
			}
		}

		/// <summary>
		/// Same fetch and fallback logic as the sales method, for the case volume report.
		/// </summary>
		private string GetCaseVolumeForeCastDataFromMiningReportingService()
		{
			string reportServerName = "";
			string domainName = "";
			string userName = "";
			string passWord = "";
			string responseText = "";
			XMLHTTP request = new XMLHTTPClass();
			try
			{
				GetMiningReportServerNameFromRegistry(ref reportServerName, ref domainName, ref userName, ref passWord);
				if (reportServerName != "" & domainName != "")
				{
					// Builds the case volume report URL from the registry server name.
					m_ReportServerUrl = "http://" + reportServerName + "/ReportServer/Pages/ReportViewer.aspx?%2fCRM+BI+Reports%2fCaseVolume_Forecast_DM&rs:Command=Render&rs:format=xml";
					if (userName != "" && passWord != "")
					{
						if (userName == "null" && passWord == "null")
						{
							request.open("GET", m_ReportServerUrl, false, null, null);
						}
						if (userName != "null" && passWord != "null")
						{
							request.open("GET", m_ReportServerUrl, false, domainName + "\\" + userName, passWord);
						}
					}
					if (passWord == "null" && userName != "null")
					{
						request.open("GET", m_ReportServerUrl, false, domainName + "\\" + userName, null);
					}
					request.send(null);
					responseText = request.responseText;
				}
				return responseText;
			}
			catch (Exception)
			{
				// Fallback to localhost with the fixed account; exceptions propagate to
				// ScheduleCaseVolumeForecastDataIntoCRM.
				m_ReportServerUrl = "http://localhost/ReportServer/Pages/ReportViewer.aspx?%2fCRM+BI+Reports%2fCaseVolume_Forecast_DM&rs:Command=Render&rs:format=xml";
				request.open("GET", m_ReportServerUrl, false, "DOMAIN\\USERNAME_PLACEHOLDER", "PASSWORD_PLACEHOLDER");
				request.send(null);
				responseText = request.responseText;
				return responseText;
			}
		}

		/// <summary>
		/// Updates count, case type and date on the record with the given id.
		/// </summary>
		private void UpdateCaseVolumeForeCastEntiy(string caseVolumeForecastID, string caseVolumeForecastCaseType, string caseVolumeForecastDateTime, string caseVolumeForeCastNoofCases)
		{
			try
			{
				new_casevolumeforecast caseVolumeForecast = new new_casevolumeforecast();
				caseVolumeForecast.new_casevolumeforecastnoofcases = new CrmNumber();
				caseVolumeForecast.new_casevolumeforecastnoofcases.Value = int.Parse(caseVolumeForeCastNoofCases);
				// Writes back the same case type that matched in the query, so the key fields do
				// not change.
				caseVolumeForecast.new_casevolumeforecastcasetypes = caseVolumeForecastCaseType;
				caseVolumeForecast.new_casevolumeforecastdate = new CrmDateTime();
				caseVolumeForecast.new_casevolumeforecastdate.Value = caseVolumeForecastDateTime;
				caseVolumeForecast.new_casevolumeforecastid = new Key();
				caseVolumeForecast.new_casevolumeforecastid.Value = new Guid(caseVolumeForecastID);
				m_CrmService.Update(caseVolumeForecast);
			}
			catch (Exception ex)
			{
				m_ErrorMessage = ex.ToString();
			}
		}

		/// <summary>
		/// Upserts one case volume row keyed on case type and date.
		/// </summary>
		private void CreateCaseVolumeForeCastRecords(string caseVolumeForecastCaseType, string caseVolumeForecastDateTime, string caseVolumeForeCastNoofCases)
		{
			string caseVolumeForecastId = "";
			string datePart = "";
			try
			{
				ConditionExpression caseTypeCondition = new ConditionExpression();
				caseTypeCondition.AttributeName = "new_casevolumeforecastcasetypes";
				caseTypeCondition.Operator = ConditionOperator.Equal;
				caseTypeCondition.Values = new string[] { caseVolumeForecastCaseType };

				ConditionExpression dateCondition = new ConditionExpression();
				dateCondition.AttributeName = "new_casevolumeforecastdate";
				dateCondition.Operator = ConditionOperator.Equal;
				// Date is cut to its first ten characters and turned into noon of that day, as for
				// the other forecasts.
				datePart = caseVolumeForecastDateTime.Substring(0, 10);
				if (datePart != "")
				{
					DateTime forecastDate = DateTime.Parse(datePart);
					forecastDate = forecastDate.AddHours(12d);
					caseVolumeForecastDateTime = forecastDate.ToString();
				}
				dateCondition.Values = new string[] { caseVolumeForecastDateTime };

				FilterExpression filter = new FilterExpression();
				filter.FilterOperator = LogicalOperator.And;
				// Both conditions must match for a record to be updated.
				filter.Conditions = new ConditionExpression[] { caseTypeCondition, dateCondition };

				QueryExpression query = new QueryExpression();
				query.EntityName = EntityName.new_casevolumeforecast.ToString();
				ColumnSet columns = new ColumnSet();
				columns.Attributes = new string[] { "new_casevolumeforecastid", "new_casevolumeforecastcasetypes", "new_casevolumeforecastdate", "new_casevolumeforecastnoofcases" };
				query.ColumnSet = columns;
				query.Criteria = filter;

				BusinessEntityCollection results = m_CrmService.RetrieveMultiple(query);
				// Updates every match; the last id left decides whether to create.
				for (int index = 0; index < results.BusinessEntities.Length; index++)
				{
					new_casevolumeforecast existing = (new_casevolumeforecast)results.BusinessEntities[index];
					caseVolumeForecastId = existing.new_casevolumeforecastid.Value.ToString();
					if (caseVolumeForecastId != "")
					{
						UpdateCaseVolumeForeCastEntiy(caseVolumeForecastId, caseVolumeForecastCaseType, caseVolumeForecastDateTime, caseVolumeForeCastNoofCases);
					}
				}

				// Creates a record only when no existing one matched.
				if (caseVolumeForecastId == "")
				{
					m_CrmService.Execute(new WhoAmIRequest());
					new_casevolumeforecast caseVolumeForecast = new new_casevolumeforecast();
					caseVolumeForecast.new_casevolumeforecastcasetypes = caseVolumeForecastCaseType;
					caseVolumeForecast.new_casevolumeforecastnoofcases = new CrmNumber();
					// Non-integer case counts throw here and the row is not created.
					caseVolumeForecast.new_casevolumeforecastnoofcases.Value = int.Parse(caseVolumeForeCastNoofCases);
					caseVolumeForecast.new_casevolumeforecastdate = new CrmDateTime();
					caseVolumeForecast.new_casevolumeforecastdate.Value = caseVolumeForecastDateTime;
					TargetCreateNew_CaseVolumeForecast target = new TargetCreateNew_CaseVolumeForecast();
					target.New_CaseVolumeForecast = caseVolumeForecast;
					CreateRequest createRequest = new CreateRequest();
					createRequest.Target = target;
					m_CrmService.Execute(createRequest);
				}
			}
			catch (Exception ex)
			{
				m_ErrorMessage = ex.ToString();
			}
		}

		/// <summary>
		/// Walks the case volume XML and upserts one record per Detail element.
		/// </summary>
		private void UpdateCaseVolumeForeCastDataToCRMDB(string caseVolumeForeCastDatainXmlStream)
		{
			XmlTextReader reader = null;
			string caseType = "";
			string forecastTime = "";
			string caseCount = "";
			try
			{
				try
				{
					reader = new XmlTextReader(new StringReader(caseVolumeForeCastDatainXmlStream));
					reader.XmlResolver = null;
					while (reader.Read())
					{
						if (reader.NodeType == XmlNodeType.Element && reader.Name == "Detail")
						{
							try
							{
								// The count attribute is read as Expression_No_OF_Cases with that
								// exact casing; attribute names are case-sensitive in XML.
								caseType = reader.GetAttribute("Case_Type").ToString();
								forecastTime = reader.GetAttribute("Expression__TIME").ToString();
								caseCount = reader.GetAttribute("Expression_No_OF_Cases").ToString();
								// A failure inside the callee is caught there, so the loop
								// continues with the next element.
								CreateCaseVolumeForeCastRecords(caseType, forecastTime, caseCount);
							}
							catch (Exception ex)
							{
								m_ErrorMessage = ex.Message;
							}
						}
					}
				}
				catch (Exception ex)
				{
					// Malformed XML stops the walk; earlier rows remain in CRM.
					m_ErrorMessage = ex.Message;
				}
			}
			finally
			{
				// Closes the reader after success or failure.
				reader.Close();
				reader = null;
			}
		}

		/// <summary>
		/// Fetches the sales forecast report and, when it returned text, writes its rows into CRM;
		/// exceptions from the localhost fallback end up in the catch here.
		/// </summary>
		public void ScheduleSalesForeCastDataIntoCRM()
		{
			string forecastData = "";
			try
			{
				forecastData = GetSalesForeCastDataFromMiningReportingService();
				// An empty response means no server or domain was configured, so nothing is
				// written.
				if (forecastData != "")
				{
					UpdateSalesForeCastDataToCRMDB(forecastData);
				}
			}
			catch (Exception ex)
			{
				m_ErrorMessage = ex.ToString();
			}
		}

		/// <summary>
		/// Same pipeline for case volume: fetch, then upsert each row when the response is not
		/// empty.
		/// </summary>
		public void ScheduleCaseVolumeForecastDataIntoCRM()
		{
			string forecastData = "";
			try
			{
				forecastData = GetCaseVolumeForeCastDataFromMiningReportingService();
				if (forecastData != "")
				{
					UpdateCaseVolumeForeCastDataToCRMDB(forecastData);
				}
			}
			catch (Exception ex)
			{
				m_ErrorMessage = ex.ToString();
			}
		}

		/// <summary>
		/// Same pipeline for service volume; errors are recorded in m_ErrorMessage and never
		/// rethrown.
		/// </summary>
		public void ScheduleServiceVolumeForecastDataIntoCRM()
		{
			string forecastData = "";
			try
			{
				// Returns "" when the registry gave no server or domain, which skips the write
				// below.
				forecastData = GetServiceVolumeForeCastDataFromMiningReportingService();
				if (forecastData != "")
				{
					UpdateServiceVolumeForeCastDataToCRMDB(forecastData);
				}
			}
			catch (Exception ex)
			{
				m_ErrorMessage = ex.ToString();
			}
		}
	}
}
