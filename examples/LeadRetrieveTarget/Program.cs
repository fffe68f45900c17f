// The Lead part of the CRM web service proxy (001) is a library piece. This example writes a
// TargetRetrieveLead through an XmlSerializer for TargetRetrieve, prints the XML with its
// xsi:type, and reads it back as a TargetRetrieveLead.
// Usage: LeadRetrieveTarget.exe [leadId]
using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Crm.Callout.Lead.crmservice;

class Program
{
	static void Main(string[] args)
	{
		TargetRetrieveLead target = new TargetRetrieveLead();
		target.EntityId = args.Length > 0 ? new Guid(args[0]) : Guid.NewGuid();
		XmlSerializer serializer = new XmlSerializer(typeof(TargetRetrieve));
		StringWriter writer = new StringWriter();
		serializer.Serialize(writer, target);
		Console.WriteLine(writer.ToString());
		TargetRetrieve read = (TargetRetrieve)serializer.Deserialize(new StringReader(writer.ToString()));
		Console.WriteLine("read back: " + read.GetType().Name + " " + ((TargetRetrieveLead)read).EntityId);
	}
}
