// Tests of Security.exe (003_SECURITY): the role migration job on a CRM database the test seeds, served by
// the SQL Server stand-in, into a copy of the sample Analysis Services server file; and the settings of
// Security.exe.config that the scheduler service reads by position.
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using Mono.Data.Sqlite;
using Xunit;

namespace SECURITY.Tests
{
    public class SecurityTests
    {
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        static readonly string Root = Path.Combine(Bin, "..");

        const string Org = "0A000000-0000-0000-0000-000000000001", Unit = "0B000000-0000-0000-0000-000000000001", SubUnit = "0B000000-0000-0000-0000-000000000002";
        const string None = "0C000000-0000-0000-0000-000000000001", Basic = "0C000000-0000-0000-0000-000000000002", Local = "0C000000-0000-0000-0000-000000000003",
            Deep = "0C000000-0000-0000-0000-000000000004", Global = "0C000000-0000-0000-0000-000000000005", Sum = "0C000000-0000-0000-0000-000000000006",
            Disabled = "0C000000-0000-0000-0000-000000000007";
        const string Team = "0D000000-0000-0000-0000-000000000001";
        // Records 1 created by Basic, 2 by Disabled (in the sub-unit), 3 by Local; activity n belongs to service n.
        const string P1 = "0E000000-0000-0000-0000-000000000001", P2 = "0E000000-0000-0000-0000-000000000002", P3 = "0E000000-0000-0000-0000-000000000003";
        const string S1 = "0F000000-0000-0000-0000-000000000001", S2 = "0F000000-0000-0000-0000-000000000002", S3 = "0F000000-0000-0000-0000-000000000003";
        const string A1 = "1A000000-0000-0000-0000-000000000001", A2 = "1A000000-0000-0000-0000-000000000002", A3 = "1A000000-0000-0000-0000-000000000003";

        [Fact]
        public void MigrationGivesEachActiveUserOneRoleWithTheSetsOfItsDepthMask()
        {
            string db = Path.Combine(Path.GetTempPath(), "SecurityTests-" + Guid.NewGuid().ToString("N") + ".db");
            Seed(db);
            Process sql = StartSqlServer(db);
            string folder = Environment.CurrentDirectory;
            // Security.exe runs in a process of its own; here its code gets an application domain of its
            // own with the tests' settings. Under Mono, a domain that has used a web service client (the
            // scheduler's and the callout's tests) reads its appSettings from an absent web.config.
            AppDomain domain = AppDomain.CreateDomain("Security.exe", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // Security.exe runs from bin/, where its entity XML and the server file are.
                Environment.CurrentDirectory = Bin;
                domain.DoCallBack(MigrateTwice);

                XmlDocument file = new XmlDocument();
                file.Load((string)domain.GetData("AnalysisServer"));
                string[] roles = { "Basil Basic", "Dora Deep", "Gil Global", "Lena Local", "Nora None", "Sid Sum" };
                Assert.Equal(roles, file.SelectNodes("//Role").Cast<XmlElement>().Select(role => role.GetAttribute("Name")).OrderBy(name => name));
                Assert.Equal(roles.Length, file.SelectNodes("//Cube/CubePermission").Count);
                // Each role's one member is its own user's domain account.
                Assert.Equal(roles.Select(name => "EXAMPLE\\" + name.Split(' ')[0]),
                    roles.Select(name => ((XmlElement)Assert.Single(file.SelectNodes("//Role[@Name='" + name + "']/RoleMember").Cast<XmlNode>())).GetAttribute("Name")));

                // Products are read by their creator only, shares aside.
                AssertSet(file, "Product", "Basil Basic", "AllowedSet", P1);
                AssertSet(file, "Product", "Lena Local", "AllowedSet", P1, P3);
                AssertSet(file, "Product", "Dora Deep", "AllowedSet", P1, P2, P3);
                AssertSet(file, "Product", "Gil Global", "DeniedSet");
                AssertSet(file, "Product", "Nora None", "AllowedSet");
                AssertSet(file, "Product", "Sid Sum", "AllowedSet");
                // Service activities follow their service, shared with the user (S2 to Basic) or a team (S2 to Local's).
                AssertSet(file, "Service Activities", "Basil Basic", "AllowedSet", A1, A2);
                AssertSet(file, "Service Activities", "Lena Local", "AllowedSet", A1, A3, A2);
                AssertSet(file, "Service Activities", "Dora Deep", "AllowedSet", A1, A2, A3);
                AssertSet(file, "Service Activities", "Gil Global", "DeniedSet");
                AssertSet(file, "Service Activities", "Nora None", "AllowedSet");
                AssertSet(file, "Service Activities", "Sid Sum", "AllowedSet");
            }
            finally
            {
                string server = (string)domain.GetData("AnalysisServer");
                AppDomain.Unload(domain);
                sql.Kill();
                if (server != null)
                    File.Delete(server);
                Environment.CurrentDirectory = folder;
                File.Delete(db);
            }
        }

        // Copies the sample server file to the one that the settings name, and runs the migration twice:
        // a second run replaces the roles and permissions rather than adding more.
        static void MigrateTwice()
        {
            string server = ConfigurationManager.AppSettings["AnalysisServer"];
            File.Copy(Path.Combine(Root, "stubs", "AnalysisServices", "AnalysisServer.xml"), server, true);
            AppDomain.CurrentDomain.SetData("AnalysisServer", Path.GetFullPath(server));
            using (Security first = new Security())
                Assert.True(first.SecurityMigration());
            using (Security second = new Security())
                Assert.True(second.SecurityMigration());
        }

        [Fact]
        public void SecurityConfigHoldsTheAnalysisServerSettingsWhereTheServiceReadsThem()
        {
            // CRMBIScheduler.scheduleTimer_Tick reads the second and third add of the first child.
            XmlDocument config = new XmlDocument();
            config.Load(Path.Combine(Bin, "Security.exe.config"));
            XmlNode appSettings = config.DocumentElement.ChildNodes[0];
            Assert.Equal("AnalysisServer", appSettings.ChildNodes[1].Attributes["key"].Value);
            Assert.Equal("AnalysisServiceDatabaseName", appSettings.ChildNodes[2].Attributes["key"].Value);
            Assert.Equal("CRM Analyzer P2", appSettings.ChildNodes[2].Attributes["value"].Value);
        }

        // The role's one attribute permission on the dimension holds the set of kind (and no other) with these records.
        static void AssertSet(XmlDocument file, string dimension, string role, string kind, params string[] ids)
        {
            XmlElement permission = (XmlElement)Assert.Single(file.SelectNodes("//Dimension[@Name='" + dimension + "']/DimensionPermission[@RoleID='" + role + "']/AttributePermission").Cast<XmlNode>());
            string attribute = ((XmlElement)permission.SelectSingleNode("../../DimensionAttribute")).GetAttribute("Name");
            Assert.False(permission.HasAttribute(kind == "AllowedSet" ? "DeniedSet" : "AllowedSet"));
            string set = permission.GetAttribute(kind);
            Assert.True(set.StartsWith("{") && set.EndsWith("}"), set);
            Assert.Equal(ids.Select(id => "[" + dimension + "].[" + attribute + "].&[{" + id + "}]").OrderBy(member => member),
                set.Substring(1, set.Length - 2).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).OrderBy(member => member));
        }

        static void Seed(string db)
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + db))
            {
                connection.Open();
                new SqliteCommand(File.ReadAllText(Path.Combine(Root, "stubs", "SqlServer", "CrmSchema.sql")), connection).ExecuteNonQuery();
                Insert(connection, "OrganizationBase (OrganizationId, Name)", Org, "Org");
                Insert(connection, "BusinessUnitBase (BusinessUnitId, Name, ParentBusinessUnitId, OrganizationId)", Unit, "Unit", null, Org);
                Insert(connection, "BusinessUnitBase (BusinessUnitId, Name, ParentBusinessUnitId, OrganizationId)", SubUnit, "Sub-unit", Unit, Org);
                Insert(connection, "PrivilegeBase (PrivilegeId, Name)", "prvProduct", "prvReadProduct");
                Insert(connection, "PrivilegeBase (PrivilegeId, Name)", "prvService", "prvReadService");
                foreach (int mask in new[] { 1, 2, 4, 8 })
                {
                    Insert(connection, "RoleBase (RoleId, Name)", "role" + mask, "Depth " + mask);
                    Insert(connection, "RolePrivileges (RoleId, PrivilegeId, PrivilegeDepthMask)", "role" + mask, "prvProduct", mask);
                    Insert(connection, "RolePrivileges (RoleId, PrivilegeId, PrivilegeDepthMask)", "role" + mask, "prvService", mask);
                }
                User(connection, None, "Nora None", Unit, 0);
                User(connection, Basic, "Basil Basic", Unit, 0, 1);
                User(connection, Local, "Lena Local", Unit, 0, 2);
                User(connection, Deep, "Dora Deep", Unit, 0, 4);
                User(connection, Global, "Gil Global", Unit, 0, 8);
                User(connection, Sum, "Sid Sum", Unit, 0, 1, 4);
                User(connection, Disabled, "Dan Disabled", SubUnit, 1, 1);
                string[] creators = { Basic, Disabled, Local }, products = { P1, P2, P3 }, services = { S1, S2, S3 }, activities = { A1, A2, A3 };
                for (int i = 0; i < 3; i++)
                {
                    Insert(connection, "ProductBase (ProductId, CreatedBy)", products[i], creators[i]);
                    Insert(connection, "ServiceBase (ServiceId, CreatedBy)", services[i], creators[i]);
                    Insert(connection, "ActivityPointerBase (ActivityId, ServiceId)", activities[i], services[i]);
                }
                Insert(connection, "PrincipalObjectAccess (PrincipalId, ObjectId, ObjectTypeCode, AccessRightsMask)", Basic, S2, 4001, 1);
                Insert(connection, "TeamMemberShip (TeamId, SystemUserId)", Team, Local);
                Insert(connection, "PrincipalObjectAccess (PrincipalId, ObjectId, ObjectTypeCode, AccessRightsMask)", Team, S2, 4001, 1);
            }
        }

        static void User(SqliteConnection connection, string id, string name, string unit, int disabled, params int[] masks)
        {
            Insert(connection, "SystemUserBase (SystemUserId, FullName, DomainName, BusinessUnitId, IsDisabled, CreatedBy)", id, name, "EXAMPLE\\" + name.Split(' ')[0], unit, disabled, Basic);
            foreach (int mask in masks)
                Insert(connection, "SystemUserRoles (SystemUserId, RoleId)", id, "role" + mask);
        }

        static void Insert(SqliteConnection connection, string table, params object[] values)
        {
            SqliteCommand command = new SqliteCommand("INSERT INTO " + table + " VALUES (" + string.Join(", ", values.Select((value, i) => "@p" + i)) + ")", connection);
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("@p" + i, values[i]);
            command.ExecuteNonQuery();
        }

        // The SQL Server stand-in on the default port, where the Kerberos realm has its service principal.
        static Process StartSqlServer(string db)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "SqlServer.exe") + "\" \"" + db + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            Process sql = Process.Start(start);
            ManualResetEvent listening = new ManualResetEvent(false);
            sql.OutputDataReceived += (sender, e) => { if (e.Data != null && e.Data.Contains("listening")) listening.Set(); };
            sql.BeginOutputReadLine();
            Assert.True(listening.WaitOne(30000), "the SQL Server stand-in did not start");
            return sql;
        }
    }
}
