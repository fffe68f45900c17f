// The opportunity callout, run the way the CRM server runs it, against stubs/CrmServer (through
// the fixture of SchedulerTests.cs), and the Lead part of the proxy.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Crm.Callout;
using Microsoft.Crm.Callout.Lead.crmservice;
using Microsoft.Crm.Callout.Opportunity;
using Xunit;

/// <summary>
/// Each test starts from a store holding one opportunity with estimated value 100 and close
/// probability 10, a registry ServerUrl pointing at the stub server, a report server config naming
/// the same port, and a closure report giving 63.6 for that opportunity. The tests call the
/// callout's PostCreate or PostUpdate directly and then read the stored record back. The xUnit
/// collection shares the fixture and keeps these tests from running in parallel with the others in
/// that collection.
/// </summary>
[Collection("CrmServer")]
public class CalloutTests : IDisposable
{
	// Under Mono, Program Files is "", so the callout reads \ReportServerConfig.xml.
	private const string ReportServerConfig = "/ReportServerConfig.xml";
	private const string OpportunityId = "b7164934-1c01-4e0c-bc80-ab12ac710bec";
	private readonly CrmServerFixture m_Fixture;
	private readonly string m_OldReportServerConfig;

	public CalloutTests(CrmServerFixture fixture)
	{
		m_Fixture = fixture;
		m_Fixture.ResetStore("<opportunity><opportunityid>" + OpportunityId + "</opportunityid><estimatedvalue>100</estimatedvalue><closeprobability>10</closeprobability></opportunity>");
		m_Fixture.SetRegistryValue("ServerUrl", "http://localhost:5555/MSCRMServices");
		// The earlier content is kept so Dispose can restore it, or delete the file if there was
		// none.
		m_OldReportServerConfig = File.Exists(ReportServerConfig) ? File.ReadAllText(ReportServerConfig) : null;
		File.WriteAllText(ReportServerConfig, "<ReportServerConfig><ReportServerName>localhost:5555</ReportServerName></ReportServerConfig>");
		WriteClosureReport("63.6");
	}

	public void Dispose()
	{
		if (m_OldReportServerConfig == null)
			File.Delete(ReportServerConfig);
		else
			File.WriteAllText(ReportServerConfig, m_OldReportServerConfig);
	}

	private void WriteClosureReport(string probability)
	{
		m_Fixture.WriteReport("OpportunityClosure", "<Detail OpportunityId=\"" + OpportunityId + "\" ClosureProbability=\"" + probability + "\" />");
	}

	private static string PostImage(string estimatedValue)
	{
		return "<BusinessEntity Name=\"opportunity\"><Properties><Property Name=\"name\"><Value>Bikes</Value></Property><Property Name=\"estimatedvalue\"><Value>" + estimatedValue + "</Value></Property></Properties></BusinessEntity>";
	}

	private Dictionary<string, string> Opportunity()
	{
		return Assert.Single(m_Fixture.Records("opportunity"));
	}

	[Fact]
	public void PostCreateAndPostUpdate_WriteTheReportsProbabilityAndTheRevenue()
	{
		// The report's 63.6 is stored as 64, and the post image's estimated value of 5000 replaces
		// the 100 from the store.
		new UpdateOpportunityCloseProbability().PostCreate(new CalloutUserContext(), new CalloutEntityContext(3, new Guid(OpportunityId)), PostImage("5000"));

		Assert.Equal("64", Opportunity()["closeprobability"]);
		Assert.Equal("5000", Opportunity()["estimatedvalue"]);

		// Rewriting the report between calls shows that PostUpdate reads it again. The 20.2
		// becomes 20, and the post image's 7000 is stored rather than the pre image's 5000.
		WriteClosureReport("20.2");
		new UpdateOpportunityCloseProbability().PostUpdate(new CalloutUserContext(), new CalloutEntityContext(3, new Guid(OpportunityId)), PostImage("5000"), PostImage("7000"));

		Assert.Equal("20", Opportunity()["closeprobability"]);
		Assert.Equal("7000", Opportunity()["estimatedvalue"]);
	}

	[Fact]
	public void NoServerUrlInTheRegistry_FallsBackToTheLocalCrmServer()
	{
		// The result is expected to be the same with no ServerUrl, so this test passes only when
		// the callout's fallback address reaches the stub on port 5555.
		m_Fixture.SetRegistryValue("ServerUrl", null);

		new UpdateOpportunityCloseProbability().PostCreate(new CalloutUserContext(), new CalloutEntityContext(3, new Guid(OpportunityId)), PostImage("5000"));

		Assert.Equal("64", Opportunity()["closeprobability"]);
	}

	[Fact]
	public void AnotherEntityOrNoReportRow_LeavesTheOpportunityUnchanged()
	{
		new UpdateOpportunityCloseProbability().PostCreate(new CalloutUserContext(), new CalloutEntityContext(4, new Guid(OpportunityId)), PostImage("5000"));
		// The report now lists only a different opportunity, so filtering by OpportunityId leaves
		// no row. Since entity code 4 was already ignored, both calls leave 10 and 100 in place.
		m_Fixture.WriteReport("OpportunityClosure", "<Detail OpportunityId=\"c0c889ed-e8f5-4f57-8e8c-b27f6f609d8a\" ClosureProbability=\"41\" />");
		new UpdateOpportunityCloseProbability().PostUpdate(new CalloutUserContext(), new CalloutEntityContext(3, new Guid(OpportunityId)), PostImage("5000"), PostImage("5000"));

		Assert.Equal("10", Opportunity()["closeprobability"]);
		Assert.Equal("100", Opportunity()["estimatedvalue"]);
	}

	[Fact]
	public void TargetRetrieveLead_WrittenAsTargetRetrieve_CarriesItsTypeAndReadsBackAsItself()
	{
		TargetRetrieveLead target = new TargetRetrieveLead();
		target.EntityId = new Guid(OpportunityId);
		XmlSerializer serializer = new XmlSerializer(typeof(TargetRetrieve));
		StringWriter writer = new StringWriter();
		serializer.Serialize(writer, target);

		// Serializing through the base type marks the element with an xsi type naming the derived
		// class, and that type is what lets Deserialize return a TargetRetrieveLead.
		Assert.Contains("type=\"q1:TargetRetrieveLead\"", writer.ToString());
		TargetRetrieveLead read = Assert.IsType<TargetRetrieveLead>(serializer.Deserialize(new StringReader(writer.ToString())));
		Assert.Equal(target.EntityId, read.EntityId);
	}
}
