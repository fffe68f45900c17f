// The scheduler's import job, Scheduler.CRMBIDataScheduling, against stubs/CrmServer: the fixture
// starts bin/CrmServer.exe on port 5555 over a temp store and report folder, sets the registry values
// under HKLM\SOFTWARE\Microsoft\MSCRM that a test asks for, and at the end restores them and stops
// the server. The callout's tests use the same fixture.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml;
using Microsoft.Win32;
using Xunit;

public class CrmServerFixture : IDisposable
{
	/// <summary>
	/// The GUID in "N" format makes the folder name unique for each fixture instance, so two runs
	/// never share a store or report folder; Dispose deletes the whole folder recursively.
	/// </summary>
	public readonly string Folder = Path.Combine(Path.GetTempPath(), "scheduler-tests-" + Guid.NewGuid().ToString("N"));
	private readonly Process m_Server;
	/// <summary>
	/// Holds the registry values as they were before the tests, keyed by value name, with null for
	/// a value that was absent; Dispose writes them back, and a null there deletes the value again.
	/// </summary>
	private readonly Dictionary<string, object> m_OldValues = new Dictionary<string, object>();

	public CrmServerFixture()
	{
		Directory.CreateDirectory(Path.Combine(Folder, "reports"));
		// The store file must exist before the server starts, because its path is one of the
		// server's arguments.
		ResetStore();
		// CreateSubKey opens the key, or creates it if it is missing, so these reads also work on
		// a machine without it; GetValue returns null for a missing value. Only these two names
		// are saved here, so only these two are written back by Dispose.
		using (RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\MSCRM"))
		{
			m_OldValues["ReportServerUrl"] = key.GetValue("ReportServerUrl");
			m_OldValues["ServerUrl"] = key.GetValue("ServerUrl");
		}
		string bin = Path.GetDirectoryName(typeof(Scheduler.CRMBIDataScheduling).Assembly.Location);
		// The server runs under mono with three arguments: the store path, the reports folder and
		// port 5555. Each path is quoted so that spaces in the temp path stay inside one argument.
		ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(bin, "CrmServer.exe") + "\" \"" + Path.Combine(Folder, "store.xml") + "\" \"" + Path.Combine(Folder, "reports") + "\" 5555");
		start.UseShellExecute = false;
		// Standard output is redirected only so that the fixture can tell when the server is
		// ready.
		start.RedirectStandardOutput = true;
		ManualResetEvent ready = new ManualResetEvent(false);
		m_Server = Process.Start(start);
		// No output is read before BeginOutputReadLine, so attaching the handler after
		// Process.Start still sees every line. The event is set by the first line containing
		// "listening".
		m_Server.OutputDataReceived += (sender, e) => { if (e.Data != null && e.Data.Contains("listening")) ready.Set(); };
		m_Server.BeginOutputReadLine();
		// This waits at most 30 seconds. On timeout, Dispose is called by hand before the throw,
		// because a constructor that throws yields no object, so nothing else would kill the
		// process, restore the registry or delete the folder.
		if (!ready.WaitOne(30000))
		{
			Dispose();
			throw new Exception("CrmServer did not start");
		}
	}

	/// <summary>
	/// This replaces the whole store. With the default empty string the file becomes
	/// "&lt;store&gt;&lt;/store&gt;", which holds no records of any entity.
	/// </summary>
	public void ResetStore(string records = "")
	{
		File.WriteAllText(Path.Combine(Folder, "store.xml"), "<store>" + records + "</store>");
	}

	/// <summary>
	/// Passing null deletes the value; the false argument stops DeleteValue from throwing when the
	/// value is already absent.
	/// </summary>
	public void SetRegistryValue(string name, string value)
	{
		using (RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\MSCRM"))
		{
			if (value == null)
			{
				key.DeleteValue(name, false);
			}
			else
			{
				key.SetValue(name, value);
			}
		}
	}

	// A report as Reporting Services renders it in XML, with the given Detail rows.
	public void WriteReport(string name, params string[] details)
	{
		// The file is named after the report. The same name serves as both the Name attribute and
		// the default namespace, and the rows are joined with no separator inside
		// table1/Detail_Collection.
		File.WriteAllText(Path.Combine(Folder, "reports", name + ".xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><Report Name=\"" + name + "\" xmlns=\"" + name + "\"><table1><Detail_Collection>" + string.Join("", details) + "</Detail_Collection></table1></Report>");
	}

	// The records of one entity in the store, each as field name -> text.
	public List<Dictionary<string, string>> Records(string entityName)
	{
		XmlDocument store = new XmlDocument();
		store.Load(Path.Combine(Folder, "store.xml"));
		List<Dictionary<string, string>> records = new List<Dictionary<string, string>>();
		// SelectNodes(entityName) picks the root's direct children with that element name, so "*"
		// returns the records of every entity.
		foreach (XmlNode record in store.DocumentElement.SelectNodes(entityName))
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			foreach (XmlNode field in record.ChildNodes)
			{
				// If a record repeats a field name, the last occurrence wins.
				fields[field.Name] = field.InnerText;
			}
			records.Add(fields);
		}
		return records;
	}

	public void Dispose()
	{
		foreach (KeyValuePair<string, object> old in m_OldValues)
		{
			SetRegistryValue(old.Key, (string)old.Value);
		}
		// The server is killed only if it is still running. WaitForExit then makes sure the
		// process is gone before its folder is deleted.
		if (!m_Server.HasExited)
		{
			m_Server.Kill();
		}
		m_Server.WaitForExit();
		Directory.Delete(Folder, true);
	}
}

/// <summary>
/// Every test class marked [Collection("CrmServer")] shares this single fixture instance, and tests
/// in one collection do not run in parallel, so they never touch the shared store or registry at
/// the same time.
/// </summary>
[CollectionDefinition("CrmServer")]
public class CrmServerCollection : ICollectionFixture<CrmServerFixture>
{
}

[Collection("CrmServer")]
public class SchedulerTests
{
	private readonly CrmServerFixture m_Fixture;

	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts with an empty store, a
	/// ReportServerUrl that points at port 5555, and the default reports.
	/// </summary>
	public SchedulerTests(CrmServerFixture fixture)
	{
		m_Fixture = fixture;
		m_Fixture.ResetStore();
		m_Fixture.SetRegistryValue("ReportServerUrl", "localhost:5555|CORP|alice|secret");
		// City_Product_Id packs city and product together with "||", and the import is expected to
		// split them into separate city and product fields.
		m_Fixture.WriteReport("SalesForecast_DM",
			"<Detail City_Product_Id=\"Seattle||Bike\" Expression__TIME=\"2008-01-15T00:00:00\" Expression_Sales_Value=\"1234.567891\" />",
			"<Detail City_Product_Id=\"Redmond||Helmet\" Expression__TIME=\"2008-02-01T00:00:00\" Expression_Sales_Value=\"99.5\" />");
		WriteVolumeReports("12", "30");
	}

	private void WriteVolumeReports(string activities, string cases)
	{
		m_Fixture.WriteReport("ServiceVolume_Forecast_DM",
			"<Detail Service_Activity_Type=\"Repair\" Expression__TIME=\"2008-01-15T00:00:00\" Expression_No_Of_Service_Activities=\"" + activities + "\" />",
			"<Detail Service_Activity_Type=\"Installation\" Expression__TIME=\"2008-01-15T00:00:00\" Expression_No_Of_Service_Activities=\"5\" />");
		m_Fixture.WriteReport("CaseVolume_Forecast_DM",
			"<Detail Case_Type=\"Problem\" Expression__TIME=\"2008-01-15T00:00:00\" Expression_No_OF_Cases=\"" + cases + "\" />",
			"<Detail Case_Type=\"Question\" Expression__TIME=\"2008-03-01T00:00:00\" Expression_No_OF_Cases=\"8\" />");
	}

	/// <summary>
	/// The three imports run in sequence, sales first, then service volume, then case volume, all
	/// on one scheduler instance.
	/// </summary>
	private static void RunImport()
	{
		Scheduler.CRMBIDataScheduling scheduling = new Scheduler.CRMBIDataScheduling();
		scheduling.ScheduleSalesForeCastDataIntoCRM();
		scheduling.ScheduleServiceVolumeForecastDataIntoCRM();
		scheduling.ScheduleCaseVolumeForecastDataIntoCRM();
	}

	private static Dictionary<string, string> Only(List<Dictionary<string, string>> records, string field, string value)
	{
		// This asserts that exactly one record has the given text in that field and returns it. A
		// record that lacks the field throws KeyNotFoundException instead of being skipped.
		return Assert.Single(records.FindAll(r => r[field] == value));
	}

	[Fact]
	public void Import_CreatesOneRecordPerRow_WithRoundedValuesAndNoonDates()
	{
		RunImport();

		List<Dictionary<string, string>> sales = m_Fixture.Records("new_salesforecast");
		Assert.Equal(2, sales.Count);
		Dictionary<string, string> bike = Only(sales, "new_salesforecastproductid", "Bike");
		Assert.Equal("Seattle", bike["new_salesforecastcityname"]);
		// The value 1234.567891 is expected back rounded to four decimals, 1234.5679, and the
		// report's midnight timestamps are expected to be stored at 12:00 of the same day.
		Assert.Equal("1234.5679", bike["new_salesforecastvalue"]);
		Assert.Equal(new DateTime(2008, 1, 15, 12, 0, 0), DateTime.Parse(bike["new_salesforecasttime"]));

		List<Dictionary<string, string>> services = m_Fixture.Records("new_servicevolumeforecast");
		Assert.Equal(2, services.Count);
		Dictionary<string, string> repair = Only(services, "new_servicevolforecastactivitytype", "Repair");
		Assert.Equal("12", repair["new_servicevolforecastnoofactivities"]);
		Assert.Equal(new DateTime(2008, 1, 15, 12, 0, 0), DateTime.Parse(repair["new_servicevolforecastdate"]));

		List<Dictionary<string, string>> cases = m_Fixture.Records("new_casevolumeforecast");
		Assert.Equal(2, cases.Count);
		Dictionary<string, string> problem = Only(cases, "new_casevolumeforecastcasetypes", "Problem");
		Assert.Equal("30", problem["new_casevolumeforecastnoofcases"]);
		Assert.Equal(new DateTime(2008, 1, 15, 12, 0, 0), DateTime.Parse(problem["new_casevolumeforecastdate"]));
	}

	[Fact]
	public void SecondRun_UpdatesEachRecordWithItsRowsNewValue()
	{
		RunImport();
		// The ids are captured after the first run so that the second run can be checked as
		// updating those same records rather than adding new ones; each entity must still have
		// exactly 2 records.
		string salesId = Only(m_Fixture.Records("new_salesforecast"), "new_salesforecastproductid", "Bike")["new_salesforecastid"];
		string repairId = Only(m_Fixture.Records("new_servicevolumeforecast"), "new_servicevolforecastactivitytype", "Repair")["new_servicevolumeforecastid"];
		string problemId = Only(m_Fixture.Records("new_casevolumeforecast"), "new_casevolumeforecastcasetypes", "Problem")["new_casevolumeforecastid"];
		m_Fixture.WriteReport("SalesForecast_DM",
			"<Detail City_Product_Id=\"Seattle||Bike\" Expression__TIME=\"2008-01-15T00:00:00\" Expression_Sales_Value=\"1500\" />",
			"<Detail City_Product_Id=\"Redmond||Helmet\" Expression__TIME=\"2008-02-01T00:00:00\" Expression_Sales_Value=\"99.5\" />");
		WriteVolumeReports("20", "45");

		RunImport();

		Assert.Equal(2, m_Fixture.Records("new_salesforecast").Count);
		Dictionary<string, string> bike = Only(m_Fixture.Records("new_salesforecast"), "new_salesforecastid", salesId);
		Assert.Equal("1500", bike["new_salesforecastvalue"]);
		Assert.Equal(2, m_Fixture.Records("new_servicevolumeforecast").Count);
		Dictionary<string, string> repair = Only(m_Fixture.Records("new_servicevolumeforecast"), "new_servicevolumeforecastid", repairId);
		Assert.Equal("20", repair["new_servicevolforecastnoofactivities"]);
		Assert.Equal(2, m_Fixture.Records("new_casevolumeforecast").Count);
		Dictionary<string, string> problem = Only(m_Fixture.Records("new_casevolumeforecast"), "new_casevolumeforecastid", problemId);
		Assert.Equal("45", problem["new_casevolumeforecastnoofcases"]);
	}

	// The rules the import rests on.

	[Fact]
	public void RowLackingAnAttribute_IsSkipped_WhileTheRestImport()
	{
		// Each report has one row missing a single attribute (the sales value, the activity type
		// or the time), and only the complete row of each report should be stored.
		m_Fixture.WriteReport("SalesForecast_DM",
			"<Detail City_Product_Id=\"Tacoma||Bike\" Expression__TIME=\"2008-01-15T00:00:00\" />",
			"<Detail City_Product_Id=\"Seattle||Bike\" Expression__TIME=\"2008-01-15T00:00:00\" Expression_Sales_Value=\"10\" />");
		m_Fixture.WriteReport("ServiceVolume_Forecast_DM",
			"<Detail Expression__TIME=\"2008-01-15T00:00:00\" Expression_No_Of_Service_Activities=\"3\" />",
			"<Detail Service_Activity_Type=\"Repair\" Expression__TIME=\"2008-01-15T00:00:00\" Expression_No_Of_Service_Activities=\"4\" />");
		m_Fixture.WriteReport("CaseVolume_Forecast_DM",
			"<Detail Case_Type=\"Problem\" Expression_No_OF_Cases=\"3\" />",
			"<Detail Case_Type=\"Question\" Expression__TIME=\"2008-01-15T00:00:00\" Expression_No_OF_Cases=\"4\" />");

		RunImport();

		Assert.Equal("Seattle", Assert.Single(m_Fixture.Records("new_salesforecast"))["new_salesforecastcityname"]);
		Assert.Equal("Repair", Assert.Single(m_Fixture.Records("new_servicevolumeforecast"))["new_servicevolforecastactivitytype"]);
		Assert.Equal("Question", Assert.Single(m_Fixture.Records("new_casevolumeforecast"))["new_casevolumeforecastcasetypes"]);
	}

	[Fact]
	public void NoReportServerUrl_FetchesNothing()
	{
		m_Fixture.SetRegistryValue("ReportServerUrl", null);

		RunImport();

		// With ReportServerUrl deleted, no record of any entity should be written.
		Assert.Empty(m_Fixture.Records("*"));
	}

	[Fact]
	public void NullAndRealCredentials_BothReachTheReportServer()
	{
		// The literal "null|null" pair and a real pair are each tried in turn, and the store is
		// reset on every pass, so the count of 2 reflects that pass alone.
		foreach (string credentials in new string[] { "null|null", "alice|secret" })
		{
			m_Fixture.ResetStore();
			m_Fixture.SetRegistryValue("ReportServerUrl", "localhost:5555|CORP|" + credentials);

			new Scheduler.CRMBIDataScheduling().ScheduleSalesForeCastDataIntoCRM();

			Assert.Equal(2, m_Fixture.Records("new_salesforecast").Count);
		}
	}
}
