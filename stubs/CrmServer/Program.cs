// Stands in for two hosts: the CRM web service (POST /MSCRMServices/2006/CrmService.asmx, SOAP 1.1:
// Execute with WhoAmIRequest or CreateRequest, Update, RetrieveMultiple) over an XML store file, and
// Reporting Services (GET /ReportServer...) serving report XML from a folder.
//
//   mono CrmServer.exe <store.xml> <reports-folder> [port]
//
// The store is <store> holding one element per record, named by its entity, whose children are its
// fields as text. It is read before and written after each change.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace CrmServer
{
	/// <summary>
	/// Handles one request at a time on the listening thread and routes SOAP posts to Soap, report
	/// GETs to Report and everything else to a 404. Soap reloads the store file for every call, so
	/// changes made to the file between requests are picked up.
	/// </summary>
	public class Program
	{
		const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
		const string XsiNs = "http://www.w3.org/2001/XMLSchema-instance";
		const string WebServicesNs = "http://schemas.microsoft.com/crm/2006/WebServices";

		static string m_StorePath;
		static string m_ReportsFolder;
		static Guid m_UserId = Guid.NewGuid();

		public static void Main(string[] args)
		{
			m_StorePath = args[0];
			m_ReportsFolder = args[1];
			string port = args.Length > 2 ? args[2] : "5555";
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://localhost:" + port + "/");
			listener.Start();
			Console.WriteLine("CrmServer listening on http://localhost:" + port + "/ (user " + m_UserId + ")");
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				string path = context.Request.Url.AbsolutePath;
				Console.WriteLine(context.Request.HttpMethod + " " + context.Request.RawUrl);
				if (context.Request.HttpMethod == "POST" && path.Equals("/MSCRMServices/2006/CrmService.asmx", StringComparison.OrdinalIgnoreCase))
				{
					Soap(context);
				}
				else if (context.Request.HttpMethod == "GET" && path.StartsWith("/ReportServer", StringComparison.OrdinalIgnoreCase))
				{
					Report(context);
				}
				else
				{
					Answer(context, 404, "text/plain", "Not found");
				}
			}
		}

		static void Answer(HttpListenerContext context, int status, string contentType, string text)
		{
			byte[] body = new UTF8Encoding(false).GetBytes(text);
			context.Response.StatusCode = status;
			context.Response.ContentType = contentType;
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}

		// The first query parameter is the report's path; each other one that is not rs:... leaves
		// out the elements whose attribute of that name has another value.
		static void Report(HttpListenerContext context)
		{
			string[] parameters = context.Request.Url.Query.TrimStart('?').Split('&');
			string reportPath = Uri.UnescapeDataString(parameters[0].Replace('+', ' '));
			string file = Path.Combine(m_ReportsFolder, reportPath.Substring(reportPath.LastIndexOf('/') + 1) + ".xml");
			if (!File.Exists(file))
			{
				Answer(context, 404, "text/plain", "Report not found: " + reportPath);
				return;
			}
			XmlDocument report = new XmlDocument();
			report.Load(file);
			for (int i = 1; i < parameters.Length; i++)
			{
				string[] pair = parameters[i].Split(new char[] { '=' }, 2);
				string name = Uri.UnescapeDataString(pair[0]);
				if (name.StartsWith("rs:") || pair.Length < 2)
				{
					continue;
				}
				string value = Uri.UnescapeDataString(pair[1].Replace('+', ' '));
				// Reporting Services passes parameters to the report, but here they only filter
				// the report's XML. An element is dropped when it has an attribute named after the
				// parameter and that attribute holds a different value.
				foreach (XmlElement element in report.SelectNodes("//*[@" + name + "]"))
				{
					if (element.GetAttribute(name) != value)
					{
						element.ParentNode.RemoveChild(element);
					}
				}
			}
			Answer(context, 200, "text/xml; charset=utf-8", report.OuterXml);
		}

		static void Soap(HttpListenerContext context)
		{
			string result;
			try
			{
				XmlDocument request = new XmlDocument();
				request.Load(context.Request.InputStream);
				XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
				ns.AddNamespace("soap", SoapNs);
				XmlElement call = (XmlElement)request.SelectSingleNode("/soap:Envelope/soap:Body/*", ns);
				XmlDocument store = new XmlDocument();
				store.Load(m_StorePath);
				if (call.LocalName == "Execute" && TypeOf(Child(call, "Request")) == "WhoAmIRequest")
				{
					result = "<ExecuteResponse xmlns=\"" + WebServicesNs + "\"><Response xsi:type=\"WhoAmIResponse\"><UserId>" + m_UserId + "</UserId></Response></ExecuteResponse>";
				}
				else if (call.LocalName == "Execute" && TypeOf(Child(call, "Request")) == "CreateRequest")
				{
					XmlElement entity = (XmlElement)Child(Child(call, "Request"), "Target").FirstChild;
					string entityName = entity.LocalName.ToLowerInvariant();
					Guid id = Guid.NewGuid();
					XmlElement record = store.CreateElement(entityName);
					record.AppendChild(store.CreateElement(entityName + "id")).InnerText = id.ToString();
					foreach (XmlElement field in entity.ChildNodes)
					{
						record.AppendChild(store.CreateElement(field.LocalName)).InnerText = field.InnerText;
					}
					store.DocumentElement.AppendChild(record);
					store.Save(m_StorePath);
					result = "<ExecuteResponse xmlns=\"" + WebServicesNs + "\"><Response xsi:type=\"CreateResponse\"><id>" + id + "</id></Response></ExecuteResponse>";
				}
				else if (call.LocalName == "Update")
				{
					XmlElement entity = (XmlElement)Child(call, "entity");
					string entityName = TypeOf(entity);
					XmlElement record = Find(store, entityName, Child(entity, entityName + "id").InnerText);
					if (record == null)
					{
						throw new Exception("No " + entityName + " with id " + Child(entity, entityName + "id").InnerText);
					}
					foreach (XmlElement field in entity.ChildNodes)
					{
						XmlElement sent = store.CreateElement(field.LocalName);
						sent.InnerText = field.InnerText;
						XmlNode old = record.SelectSingleNode(field.LocalName);
						if (old != null)
						{
							record.ReplaceChild(sent, old);
						}
						else
						{
							record.AppendChild(sent);
						}
					}
					store.Save(m_StorePath);
					result = "<UpdateResponse xmlns=\"" + WebServicesNs + "\" />";
				}
				else if (call.LocalName == "RetrieveMultiple" && TypeOf(Child(call, "query")) == "QueryExpression")
				{
					result = RetrieveMultiple(store, (XmlElement)Child(call, "query"));
				}
				else
				{
					// Any message other than WhoAmI, Create, Update or RetrieveMultiple with a
					// QueryExpression comes back as a SOAP fault here, while the CRM 2006 service
					// accepts many more, such as Retrieve and Delete.
					throw new Exception("Not supported: " + call.LocalName);
				}
			}
			catch (Exception ex)
			{
				Answer(context, 500, "text/xml; charset=utf-8", Envelope("<soap:Fault><faultcode>soap:Server</faultcode><faultstring>" + System.Security.SecurityElement.Escape(ex.Message) + "</faultstring><detail /></soap:Fault>"));
				return;
			}
			Answer(context, 200, "text/xml; charset=utf-8", Envelope(result));
		}

		// An And filter of Equal conditions, each compared as text with the stored field.
		static string RetrieveMultiple(XmlDocument store, XmlElement query)
		{
			string entityName = Child(query, "EntityName").InnerText;
			XmlNode criteria = Child(query, "Criteria");
			// CRM QueryExpression supports Or filters and many condition operators, but this stub
			// raises a fault for anything other than And and Equal. Values are compared as exact
			// text, so "100" and "100.0" do not match.
			if (criteria != null && Child(criteria, "FilterOperator") != null && Child(criteria, "FilterOperator").InnerText != "And")
			{
				throw new Exception("Only And filters are supported");
			}
			StringBuilder found = new StringBuilder();
			foreach (XmlElement record in store.DocumentElement.SelectNodes(entityName))
			{
				bool match = true;
				if (criteria != null && Child(criteria, "Conditions") != null)
				{
					foreach (XmlElement condition in Child(criteria, "Conditions").ChildNodes)
					{
						if (Child(condition, "Operator").InnerText != "Equal")
						{
							throw new Exception("Only Equal conditions are supported");
						}
						XmlNode field = record.SelectSingleNode(Child(condition, "AttributeName").InnerText);
						match &= field != null && field.InnerText == Child(condition, "Values").InnerText;
					}
				}
				if (match)
				{
					found.Append("<BusinessEntity xsi:type=\"" + entityName + "\">");
					foreach (XmlElement attribute in Child(Child(query, "ColumnSet"), "Attributes").ChildNodes)
					{
						XmlNode field = record.SelectSingleNode(attribute.InnerText);
						if (field != null)
						{
							found.Append("<" + field.Name + ">" + System.Security.SecurityElement.Escape(field.InnerText) + "</" + field.Name + ">");
						}
					}
					found.Append("</BusinessEntity>");
				}
			}
			return "<RetrieveMultipleResponse xmlns=\"" + WebServicesNs + "\"><RetrieveMultipleResult><BusinessEntities>" + found + "</BusinessEntities></RetrieveMultipleResult></RetrieveMultipleResponse>";
		}

		static XmlElement Find(XmlDocument store, string entityName, string id)
		{
			foreach (XmlElement record in store.DocumentElement.SelectNodes(entityName))
			{
				XmlNode key = record.SelectSingleNode(entityName + "id");
				if (key != null && string.Equals(key.InnerText, id, StringComparison.OrdinalIgnoreCase))
				{
					return record;
				}
			}
			return null;
		}

		static XmlNode Child(XmlNode parent, string localName)
		{
			foreach (XmlNode child in parent.ChildNodes)
			{
				if (child.LocalName == localName)
				{
					return child;
				}
			}
			return null;
		}

		// The xsi:type's name without its prefix.
		static string TypeOf(XmlNode element)
		{
			string type = ((XmlElement)element).GetAttribute("type", XsiNs);
			return type.Substring(type.IndexOf(':') + 1);
		}

		static string Envelope(string body)
		{
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNs + "\" xmlns:xsi=\"" + XsiNs + "\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body>" + body + "</soap:Body></soap:Envelope>";
		}
	}
}
