/*
 * Runs as a hidden Windows form that copies CRM privileges into Analysis Services roles as soon as
 * it loads, then exits. SecurityMigration reads privilege mappings from an XML file named in the
 * app settings, asks the DataAccess object for user rows, and creates or reuses one role per user
 * through CreateRole. Depending on each row's privilege value, an AddPermissions method builds a
 * SQL query over the CRM tables, FetchMembers turns its result into a member set, and AddDimension
 * writes that set as an attribute permission. CreateRole must run before AddDimension, which
 * relies on the NewRole and CubePerm fields it sets.
 */
namespace SECURITY
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Data.SqlClient;
    using System.Data;
    using System.Xml;
    using System.Configuration;

	public class Security : System.Windows.Forms.Form
	{

		// Main program form
		public Microsoft.AnalysisServices.Database DB;
		/// <summary>
		/// Role currently receiving permissions. It starts as a detached Role never added to DB;
		/// CreateRole replaces it, and SecurityMigration compares its Name with each user row.
		/// </summary>
		public Microsoft.AnalysisServices.Role NewRole = new Microsoft.AnalysisServices.Role();
		/// <summary>
		/// Cube read permission of the current role, set in CreateRole; AddDimension calls its
		/// Update, so it must not be null by then.
		/// </summary>
		public Microsoft.AnalysisServices.CubePermission CubePerm;
		public DataAccess DataAccessObj = new DataAccess();
		/// <summary>
		/// Apart from InitializeComponent, no method here touches these controls; the form runs
		/// with zero opacity.
		/// </summary>
		private System.Windows.Forms.Panel panel1;
        private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox TxtCRMDBName;
		private System.Windows.Forms.TextBox TxtCRMServerName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox TxtASServerName;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button BtnCreateRole;
		private System.Windows.Forms.Button BtnCancel;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBox3;


		public Security()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
        		//Executes the queries to create roles
        private void Security_Load(object sender, System.EventArgs e)
        {
            // Returns false only when the connection cannot be opened; an exception thrown during
            // the migration is not caught here.
            if (SecurityMigration() == true)
            {
                // The form is invisible, so this message box is the only sign of success;
                // Application.Exit then ends the message loop.
                MessageBox.Show("Roles Created Successfully", "Security.exe", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                Application.Exit();
            }
            else
            {
                MessageBox.Show("Error in creating Roles", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                // A failing exit code tells the scheduler service that no roles were created.
                Environment.ExitCode = 1;
                Application.Exit();
            }

        }
		/// <summary>
		/// Order matters: load the XML mappings, fill the user rows, resolve DB, then per row
		/// create or reuse a role and add one dimension permission for the first mapping whose
		/// PrivilegeName equals the row's privilege name.
		/// </summary>
		public bool SecurityMigration()
		{
            if (DataAccessObj.InitializeConnection()==true)
            {
                // Path of the mapping file; each child of its root element maps one CRM privilege
                // to a table, key column, dimension and attribute.
                string XMLFilePath = System.Configuration.ConfigurationSettings.AppSettings["EntityXml"];
                XmlDocument doc = new XmlDocument();
                doc.Load(XMLFilePath);
                XmlNode root = doc.DocumentElement;
                // One row per child node, columns in order: privilege name, object type code,
                // table, column, dimension, attribute. Every child must carry all six attributes;
                // a missing one yields null from the indexer, and a node without attributes, such
                // as an XML comment, has null Attributes, so either throws.
                string[,] strDefinition = new string[doc.DocumentElement.ChildNodes.Count, 6];
                for (int count = 0; count < doc.DocumentElement.ChildNodes.Count; count++)
                {
                    strDefinition[count, 0] = root.ChildNodes[count].Attributes["PrivilegeName"].Value;
                    strDefinition[count, 1] = root.ChildNodes[count].Attributes["ObjectTypeCode"].Value;
                    strDefinition[count, 2] = root.ChildNodes[count].Attributes["TableName"].Value;
                    strDefinition[count, 3] = root.ChildNodes[count].Attributes["ColumnName"].Value;
                    strDefinition[count, 4] = root.ChildNodes[count].Attributes["DimensionName"].Value;
                    strDefinition[count, 5] = root.ChildNodes[count].Attributes["AttributeName"].Value;
                }

                // Fills SystemUserArr. Columns used below: 0 is the user ID placed in the SQL, 1
                // the role name, 2 the member account, 3 the privilege name, 4 the privilege value
                // as a string.
                DataAccessObj.PopulateUserDetails();
                // This setting names the Analysis Services database, not a cube; the cube comes
                // from the CubeName setting in CreateRole.
                string cubeName = System.Configuration.ConfigurationSettings.AppSettings["AnalysisServiceDatabaseName"];
                DB = DataAccessObj.ASServer.Databases.GetByName(cubeName);
                for (int count = 0; count < DataAccessObj.SystemUserArr.GetUpperBound(0); count++)
                {
                    // A role is created only when the role name differs from the current role's.
                    // Rows A, A, B give role A with two dimension permissions, then role B; rows
                    // A, B, A would recreate A and lose its first permission.
                    if (NewRole.Name != DataAccessObj.SystemUserArr[count, 1])
                    {
                        CreateRole(DataAccessObj.SystemUserArr[count, 1], DataAccessObj.SystemUserArr[count, 2]);

                    }
                    string strPrivileges = DataAccessObj.SystemUserArr[count, 4];
                    for (int typeCount = 0; typeCount <= strDefinition.GetUpperBound(0); typeCount++)
                    {
                        if (DataAccessObj.SystemUserArr[count, 3] == strDefinition[typeCount, 0])
                        {
                            // Values are compared as exact strings: 1 or 16 runs the basic query,
                            // 2 or 32 local, 4 or 64 deep; 8 or 128 writes an empty denied set and
                            // anything else an empty allowed set, without querying CRM.
                            // Convert.ToInt16 throws on a non-numeric or out-of-range type code.
                            if (strPrivileges == "1" || strPrivileges == "16")
                                AddPermissionsBasic(strDefinition[typeCount, 2], strDefinition[typeCount, 3], strDefinition[typeCount, 4], strDefinition[typeCount, 5], Convert.ToInt16(strDefinition[typeCount, 1]), DataAccessObj.SystemUserArr[count, 0]);
                            else if (strPrivileges == "2" || strPrivileges == "32")
                                AddPermissionsLocal(strDefinition[typeCount, 2], strDefinition[typeCount, 3], strDefinition[typeCount, 4], strDefinition[typeCount, 5], Convert.ToInt16(strDefinition[typeCount, 1]), DataAccessObj.SystemUserArr[count, 0]);
                            else if (strPrivileges == "4" || strPrivileges == "64")
                                AddPermissionsDeep(strDefinition[typeCount, 2], strDefinition[typeCount, 3], strDefinition[typeCount, 4], strDefinition[typeCount, 5], Convert.ToInt16(strDefinition[typeCount, 1]), DataAccessObj.SystemUserArr[count, 0]);
                            else if (strPrivileges == "8" || strPrivileges == "128")
                                AddDimension(strDefinition[typeCount, 4], strDefinition[typeCount, 5], "{}", 0);
                            else
                                AddDimension(strDefinition[typeCount, 4], strDefinition[typeCount, 5], "{}", 1);
                            // Only the first mapping with a matching privilege name is applied; a
                            // later duplicate PrivilegeName in the XML is ignored.
                            break;
                        }
                    }
                }

                // Reached only after every row succeeds; an exception above skips the close.
                DataAccessObj.sConnection.Close();
                return true;
            }
            else
            {
                return false;
            }
		}

		//Deletes the role if exists and de-allocates all resources that were allocated to the role. 
		// Creates new role and adds some basic permissions to the role
		public void CreateRole (string roleName, string domainName)
		{
            // The role gets read access at three levels, each saved by its own Update: the
            // database, a data source found by fixed name, and the cube from the CubeName setting.
            Microsoft.AnalysisServices.DataSource ds;
			Microsoft.AnalysisServices.DataSourcePermission dsPerm = new Microsoft.AnalysisServices.DataSourcePermission();
            Microsoft.AnalysisServices.Cube cube = new Microsoft.AnalysisServices.Cube();
			try
			{
				// Removing an existing role of the same name rebuilds it from scratch. If the
				// lookup or removal throws, for example because no role has that name, the empty
				// catch ignores it.
				DB.Roles.Remove(DB.Roles.GetByName(roleName).ID); 
			}
			catch
			{
			}

			// Update sends the role and its member to the server before any permission that refers
			// to NewRole.ID is saved.
			NewRole = DB.Roles.Add(roleName); 
            NewRole.Members.Add(new Microsoft.AnalysisServices.RoleMember(domainName));
			NewRole.Update();

			Microsoft.AnalysisServices.DatabasePermission DBPerm = DB.DatabasePermissions.Add(NewRole.ID); 
			DBPerm.Read = Microsoft.AnalysisServices.ReadAccess.Allowed; 
			DBPerm.ReadDefinition = Microsoft.AnalysisServices.ReadDefinitionAccess.Allowed; 
			DBPerm.Update();

			// Add DataSourcePermission to the role
			ds = DB.DataSources.GetByName("Adventure Works Cycle MSCRM");
			// The database must contain a data source with exactly this name.
			dsPerm = ds.DataSourcePermissions.Add(NewRole.ID);

			dsPerm.Read = Microsoft.AnalysisServices.ReadAccess.Allowed;
			dsPerm.Update();

			// Add CubePermission to the role (to the cube)

            string cubeName = System.Configuration.ConfigurationSettings.AppSettings["CubeName"];
            cube = DB.Cubes.GetByName(cubeName);

			// Kept in the CubePerm field because AddDimension saves it again after each dimension
			// permission.
			CubePerm = cube.CubePermissions.Add(NewRole.ID);
			CubePerm.Read = Microsoft.AnalysisServices.ReadAccess.Allowed;
			CubePerm.Update();
		}

		/// <summary>
		/// allowDeny 0 writes members as the denied set, any other value as the allowed set. With
		/// "{}" the set is empty: denied, it hides nothing; allowed, it lets no member through.
		/// </summary>
		public void AddDimension(string dimensionName, string attributeName, string members, int allowDeny)
		{
			Microsoft.AnalysisServices.Dimension dim = DB.Dimensions.GetByName(dimensionName);
			Microsoft.AnalysisServices.DimensionAttribute dimAttr;
			// A new permission object for the role is added on each call, with read access on the
			// dimension; the attribute permission below restricts its members.
			Microsoft.AnalysisServices.DimensionPermission dimPerm = dim.DimensionPermissions.Add(NewRole.ID);
			dimPerm.Read = Microsoft.AnalysisServices.ReadAccess.Allowed;
			dimAttr = dim.Attributes.GetByName(attributeName);
			Microsoft.AnalysisServices.AttributePermission attrPerm = dimPerm.AttributePermissions.Add(dimAttr.ID);
			if (allowDeny == 0)
				attrPerm.DeniedSet = members;
			else
				attrPerm.AllowedSet = members;
			// Totals on this attribute are then computed from the members the role may see.
			attrPerm.VisualTotals = "1";
			dimPerm.Update();
			CubePerm.Update();
		}

		// Doubles single quotes so a value can be placed inside a SQL string literal
		private static string QuoteSafe(string value)
		{
			// Null passes through. Example: ab'c becomes ab''c, which reads back as ab'c inside a
			// quoted literal.
			if (value == null)
				return null;
			return value.Replace("'", "''");
		}

		/// <summary>
		/// Basic scope: records the user created, plus, except for Product, records shared with the
		/// user directly or through a team; the result is written as the allowed set.
		/// </summary>
		public void AddPermissionsBasic(string tableName, string colName, string dimName, string attributeName, int objectTypeCode, string systemUser)
		{
			systemUser = QuoteSafe(systemUser);
			string queryStr = "";
            // Service Activities returns activity IDs reached through their service, created by or
            // shared with the user. Other dimensions return colName of tableName for created
            // records and the ObjectID of shared records of objectTypeCode with AccessRightsMask
            // of at least 1.
            if (dimName == "Product")
                queryStr = "SELECT " + colName + " FROM " + tableName + " WHERE CreatedBy='" + systemUser + "'";
            else if (dimName == "Service Activities")
                queryStr = "SELECT ActivityID FROM ActivityPointerBase INNER JOIN ServiceBase ON ServiceBase.ServiceID=ActivityPointerBase.ServiceID WHERE ServiceBase.CreatedBy='" + systemUser + "' UNION ALL SELECT ActivityID FROM ActivityPointerBase INNER JOIN (SELECT ObjectID FROM PrincipalObjectAccess WHERE PrincipalID='" + systemUser + "' AND ObjectTypeCode=" + objectTypeCode + " AND AccessRightsMask >=1) AS SharedRecords ON SharedRecords.ObjectID=ActivityPointerBase.ServiceID UNION ALL SELECT ActivityID FROM ActivityPointerBase INNER JOIN (SELECT PrincipalObjectAccess.ObjectID FROM TeamMemberShip INNER JOIN PrincipalObjectAccess ON PrincipalObjectAccess.PrincipalID=TeamMemberShip.TeamID AND ObjectTypeCode=" + objectTypeCode + " AND AccessRightsMask >=1 AND TeamMemberShip.SystemUserID='" + systemUser + "') AS SharedRecords ON SharedRecords.ObjectID=ActivityPointerBase.ServiceID";
            else
                queryStr = "SELECT " + colName + " FROM " + tableName + " WHERE CreatedBy='" + systemUser + "' UNION ALL SELECT ObjectID FROM PrincipalObjectAccess WHERE PrincipalID='" + systemUser + "' AND ObjectTypeCode=" + objectTypeCode + " AND AccessRightsMask >= 1 UNION ALL SELECT PrincipalObjectAccess.ObjectID FROM TeamMemberShip INNER JOIN PrincipalObjectAccess ON PrincipalObjectAccess.PrincipalID=TeamMemberShip.TeamID AND ObjectTypeCode=" + objectTypeCode + " AND AccessRightsMask >=1 AND TeamMemberShip.SystemUserID='" + systemUser + "'";
            
			string members = ""; 
			// UNION ALL keeps duplicates, so a record both created by and shared with the user
			// appears twice in the rows FetchMembers receives.
			members = DataAccessObj.FetchMembers(queryStr, dimName, attributeName);
			// An empty member string becomes "{}", an empty allowed set.
			if (members == "")
				AddDimension(dimName,attributeName, "{}", 1);    
			else
				AddDimension(dimName, attributeName, members, 1);
		}

		/// <summary>
		/// Local scope: records created by any user in the same business unit as systemUser, plus,
		/// except for Product, records shared with the user or the user's teams.
		/// </summary>
		public void AddPermissionsLocal (string tableName, string colName, string dimName, string attributeName, int objectTypeCode,string systemUser)
		{
			systemUser = QuoteSafe(systemUser);
			string queryStr="";
            if (dimName == "Product")
            {
                // SampleOrgChart recursively joins organizations (O), units (BU, reporting to the
                // parent unit or else the organization) and users (SU, reporting to their parent
                // user or else their unit). The anchor keeps rows with no reporting level, which O
                // rows always satisfy; each step adds rows reporting to a row already in the
                // chart, OrgLevel one higher. Creators are SU rows sharing the BusinessUnitID of
                // systemUser's row; if the user is not in the chart, nothing is returned.
                queryStr = "WITH SampleOrgChart (Level,EntityType, Position, ReportingLevel, OrgLevel,BusinessUnitID)"+
                    "AS (SELECT A.Level,A.EntityType,A.Position,A.ReportingLevelID,0,A.BusinessUnitID FROM "+
                    "(SELECT OrganizationId AS Level,'O' AS EntityType, Name AS Position, NULL AS ReportingLevelID,NULL AS BusinessUnitID FROM OrganizationBase UNION ALL SELECT BusinessUnitId AS Level,'BU' AS EntityType, Name AS Position, COALESCE(ParentBusinessUnitId,OrganizationId) AS ReportingLevelID,BusinessUnitID AS BusinessUnitID FROM BusinessUnitBase " +
                    "UNION ALL SELECT SystemUserId AS Level,'SU' AS EntityType, FullName AS Position, COALESCE(ParentSystemUserId,BusinessUnitId) AS ReportingLevelID,BusinessUnitID AS BusinessUnitID FROM SystemUserBase ) A "+
                    "WHERE A.ReportingLevelID IS NULL UNION ALL SELECT A.Level,A.EntityType,A.Position,A.ReportingLevelID,B.OrgLevel+1,A.BusinessUnitID FROM " +
                    "( SELECT OrganizationId AS Level,'O' AS EntityType, Name AS Position, NULL AS ReportingLevelID,NULL AS BusinessUnitID FROM OrganizationBase UNION ALL SELECT BusinessUnitId AS Level, 'BU' AS EntityType, Name AS Position, COALESCE(ParentBusinessUnitId,OrganizationId) AS ReportingLevelID,BusinessUnitID AS BusinessUnitID FROM BusinessUnitBase " +
                    "UNION ALL SELECT SystemUserId AS Level,'SU' AS EntityType, FullName AS Position, COALESCE(ParentSystemUserId,BusinessUnitId) AS ReportingLevelID,BusinessUnitID AS BusinessUnitID FROM SystemUserBase ) A INNER JOIN SampleOrgChart B ON A.ReportingLevelID = B.Level ) "+
                    " SELECT ProductID FROM ProductBase OB WHERE OB.CreatedBy IN (SELECT A.Level FROM SampleOrgChart A INNER JOIN (SELECT * FROM SampleOrgChart WHERE Level='" + systemUser + "') B ON A.BusinessUnitID=B.BusinessUnitID WHERE A.EntityType='SU')";
            }
            else if (dimName == "Service Activities")
            {
                // Example: user U in unit B reports to M, also in B; the chart holds O at 0, B at
                // 1, M at 2, U at 3, so services created by U, M or any SU row of B count. The
                // shared-record branches here use the fixed type code 4001, not objectTypeCode.
                queryStr = "WITH SampleOrgChart (Level,EntityType, Position, ReportingLevel, OrgLevel,BusinessUnitID)" +
                    "AS ( SELECT A.Level,A.EntityType,A.Position,A.ReportingLevelID,0,A.BusinessUnitID FROM ( SELECT OrganizationId AS Level,'O' AS EntityType, Name AS Position, NULL AS ReportingLevelID,NULL AS BusinessUnitID FROM OrganizationBase " +
                    "UNION ALL SELECT BusinessUnitId AS Level,'BU' AS EntityType, Name AS Position, COALESCE(ParentBusinessUnitId,OrganizationId) AS ReportingLevelID,	BusinessUnitID AS BusinessUnitID FROM BusinessUnitBase " +
                    "UNION ALL SELECT SystemUserId AS Level,'SU' AS EntityType, FullName AS Position, COALESCE(ParentSystemUserId,BusinessUnitId) AS 	ReportingLevelID,BusinessUnitID AS BusinessUnitID FROM SystemUserBase ) A WHERE A.ReportingLevelID IS NULL UNION ALL SELECT A.Level,A.EntityType,A.Position,A.ReportingLevelID,B.OrgLevel+1,A.BusinessUnitID FROM " +
                    "( SELECT OrganizationId AS Level,'O' AS EntityType, Name AS Position, NULL AS ReportingLevelID,NULL AS BusinessUnitID FROM OrganizationBase UNION ALL SELECT BusinessUnitId AS Level, 'BU' AS EntityType, Name AS Position, COALESCE(ParentBusinessUnitId,OrganizationId) AS ReportingLevelID,BusinessUnitID AS BusinessUnitID FROM BusinessUnitBase " +
                    "UNION ALL SELECT SystemUserId AS Level,'SU' AS EntityType, FullName AS Position, COALESCE(ParentSystemUserId,BusinessUnitId) AS ReportingLevelID,BusinessUnitID AS BusinessUnitID FROM SystemUserBase ) A INNER JOIN SampleOrgChart B ON A.ReportingLevelID = B.Level ) " +
                    " SELECT ActivityID FROM ActivityPointerBase INNER JOIN ServiceBase ON ServiceBase.ServiceID=ActivityPointerBase.ServiceID WHERE ServiceBase.CreatedBy IN (SELECT A.Level FROM SampleOrgChart A INNER JOIN (SELECT * FROM SampleOrgChart WHERE Level='" + systemUser + "') B ON A.BusinessUnitID=B.BusinessUnitID WHERE A.EntityType='SU') UNION ALL " +
                    "SELECT ActivityID FROM ActivityPointerBase INNER JOIN (SELECT ObjectID FROM PrincipalObjectAccess WHERE PrincipalID='" + systemUser + "' AND ObjectTypeCode=4001 AND AccessRightsMask >=1) AS SharedRecords ON SharedRecords.ObjectID=ActivityPointerBase.ServiceID UNION ALL SELECT ActivityID FROM ActivityPointerBase INNER JOIN (SELECT PrincipalObjectAccess.ObjectID FROM TeamMemberShip INNER JOIN PrincipalObjectAccess ON PrincipalObjectAccess.PrincipalID=TeamMemberShip.TeamID AND ObjectTypeCode=4001 AND AccessRightsMask >=1 AND TeamMemberShip.SystemUserID='" + systemUser + "') AS SharedRecords ON SharedRecords.ObjectID=ActivityPointerBase.ServiceID";
            }
                
            else
                queryStr = "WITH SampleOrgChart (Level,EntityType, Position, ReportingLevel, OrgLevel,BusinessUnitID)"+
                    "AS(SELECT A.Level,A.EntityType,A.Position,A.ReportingLevelID,0,A.BusinessUnitID FROM (SELECT OrganizationId AS Level,'O' AS EntityType, Name AS Position, NULL AS ReportingLevelID,NULL AS BusinessUnitID FROM OrganizationBase UNION ALL SELECT BusinessUnitId AS Level,'BU' AS EntityType, Name AS Position, COALESCE(ParentBusinessUnitId,OrganizationId) AS ReportingLevelID,BusinessUnitID AS BusinessUnitID FROM BusinessUnitBase " +
                    "UNION ALL SELECT SystemUserId AS Level,'SU' AS EntityType, FullName AS Position, COALESCE(ParentSystemUserId,BusinessUnitId) AS ReportingLevelID,BusinessUnitID AS BusinessUnitID FROM SystemUserBase ) A WHERE A.ReportingLevelID IS NULL UNION ALL SELECT A.Level,A.EntityType,A.Position,A.ReportingLevelID,B.OrgLevel+1,A.BusinessUnitID FROM ( SELECT OrganizationId AS Level,'O' AS EntityType, Name AS Position, NULL AS ReportingLevelID,NULL AS BusinessUnitID FROM OrganizationBase " +
                    "UNION ALL SELECT BusinessUnitId AS Level, 'BU' AS EntityType, Name AS Position, COALESCE(ParentBusinessUnitId,OrganizationId) AS ReportingLevelID,BusinessUnitID AS BusinessUnitID FROM BusinessUnitBase UNION ALL SELECT SystemUserId AS Level,'SU' AS EntityType, FullName AS Position, COALESCE(ParentSystemUserId,BusinessUnitId) AS ReportingLevelID,BusinessUnitID AS BusinessUnitID FROM SystemUserBase ) A INNER JOIN SampleOrgChart B ON A.ReportingLevelID = B.Level )" +
                    " SELECT " + colName + " FROM " + tableName + " OB WHERE OB.CreatedBy IN (SELECT A.Level FROM SampleOrgChart A INNER JOIN (SELECT * FROM SampleOrgChart WHERE Level='" + systemUser + "') B ON A.BusinessUnitID=B.BusinessUnitID WHERE A.EntityType='SU') UNION ALL SELECT ObjectID FROM PrincipalObjectAccess WHERE PrincipalID='" + systemUser + "' AND ObjectTypeCode=" + objectTypeCode + " AND AccessRightsMask >= 1 UNION ALL " +
                    "SELECT PrincipalObjectAccess.ObjectID FROM TeamMemberShip INNER JOIN PrincipalObjectAccess ON PrincipalObjectAccess.PrincipalID=TeamMemberShip.TeamID AND ObjectTypeCode=" + objectTypeCode + " AND AccessRightsMask >=1 AND TeamMemberShip.SystemUserID='" + systemUser + "'";

            // For other dimensions the query above filters colName of tableName by the same unit
            // rule and adds the objectTypeCode shared-record branches; an empty result again
            // becomes "{}".
            string members = "";
			members = DataAccessObj.FetchMembers(queryStr,dimName,attributeName);
			if (members == "")
				AddDimension(dimName,attributeName, "{}", 1);    
			else
				AddDimension(dimName, attributeName, members, 1);
		
		}

		public void AddPermissionsDeep (string tableName, string colName, string dimName, string attributeName, int objectTypeCode,string systemUser)
		{
			systemUser = QuoteSafe(systemUser);
			string queryStr="";
            if (dimName == "Product")
            {
                // Recursion adds every row reporting, directly or through others, to that unit.
                // Example: unit B has child C holding user X, so the chart holds B, C and X and
                // products created by X count. If systemUser is not in SystemUserBase, @ParentBU
                // stays NULL, the anchor matches nothing and no product is returned.
                string CHBQuery = "DECLARE @ParentBU AS Varchar(100) SELECT @ParentBU=BusinessUnitID FROM SystemUserBase WHERE SystemUserID='" + systemUser +"'; "+
                    "WITH SampleOrgChart (Level,EntityType, Position, ReportingLevel, OrgLevel,BusinessUnitID) "+
                    "AS(SELECT A.Level,A.EntityType,A.Position,A.ReportingLevelID,0,A.BusinessUnitID "+
                    "FROM(SELECT OrganizationId AS Level,'O' AS EntityType, Name AS Position, NULL AS ReportingLevelID,NULL AS BusinessUnitID FROM OrganizationBase "+
                    "UNION ALL "+
                    "SELECT BusinessUnitId AS Level,'BU' AS EntityType, Name AS Position, COALESCE(ParentBusinessUnitId,OrganizationId) AS ReportingLevelID,BusinessUnitID AS BusinessUnitID FROM BusinessUnitBase "+
                    "UNION ALL "+
                    "SELECT SystemUserId AS Level,'SU' AS EntityType, FullName AS Position, COALESCE(ParentSystemUserId,BusinessUnitId) AS ReportingLevelID,BusinessUnitID AS BusinessUnitID FROM SystemUserBase ) A WHERE A.Level=@ParentBU "+
                    "UNION ALL   SELECT A.Level,A.EntityType,A.Position,A.ReportingLevelID,B.OrgLevel+1,A.BusinessUnitID FROM (SELECT OrganizationId AS Level,'O' AS EntityType, Name AS Position, NULL AS ReportingLevelID,NULL AS BusinessUnitID FROM OrganizationBase "+
                    "UNION ALL SELECT BusinessUnitId AS Level, 'BU' AS EntityType, Name AS Position, COALESCE(ParentBusinessUnitId,OrganizationId) AS ReportingLevelID,BusinessUnitID AS BusinessUnitID FROM BusinessUnitBase "+
                    "UNION ALL "+
                    "SELECT SystemUserId AS Level,'SU' AS EntityType, FullName AS Position, COALESCE(ParentSystemUserId,BusinessUnitId) AS ReportingLevelID,BusinessUnitID AS BusinessUnitID FROM SystemUserBase "+
                    ") A    INNER JOIN SampleOrgChart B ON A.ReportingLevelID = B.Level) " +
                    "SELECT ProductID FROM ProductBase OB WHERE OB.CreatedBy IN (SELECT A.Level FROM SampleOrgChart A  WHERE A.EntityType='SU' )";

                queryStr = CHBQuery;
            }
            else if (dimName == "Service Activities")
            {
                // Activities whose service was created inside the subtree, then the shared-service
                // branches with the fixed type code 4001.
                string SAquery = "DECLARE @ParentBU AS Varchar(100) SELECT @ParentBU=BusinessUnitID FROM SystemUserBase WHERE SystemUserID='" + systemUser + "'; " +
                    "WITH SampleOrgChart (Level,EntityType, Position, ReportingLevel, OrgLevel,BusinessUnitID) "+
                    "AS(SELECT A.Level,A.EntityType,A.Position,A.ReportingLevelID,0,A.BusinessUnitID "+
                    "FROM (SELECT OrganizationId AS Level,'O' AS EntityType, Name AS Position, NULL AS ReportingLevelID,NULL AS BusinessUnitID FROM OrganizationBase "+
                    "UNION ALL "+
                    "SELECT BusinessUnitId AS Level,'BU' AS EntityType, Name AS Position, COALESCE(ParentBusinessUnitId,OrganizationId) AS ReportingLevelID,BusinessUnitID AS BusinessUnitID FROM BusinessUnitBase "+
                    "UNION ALL "+
                    "SELECT SystemUserId AS Level,'SU' AS EntityType, FullName AS Position, COALESCE(ParentSystemUserId,BusinessUnitId) AS ReportingLevelID,BusinessUnitID AS BusinessUnitID FROM SystemUserBase) A WHERE A.Level=@ParentBU  "+
                    "UNION ALL   SELECT A.Level,A.EntityType,A.Position,A.ReportingLevelID,B.OrgLevel+1,A.BusinessUnitID FROM (SELECT OrganizationId AS Level,'O' AS EntityType, Name AS Position, NULL AS ReportingLevelID,NULL AS BusinessUnitID FROM OrganizationBase "+
                    "UNION ALL "+
                    "SELECT BusinessUnitId AS Level, 'BU' AS EntityType, Name AS Position, COALESCE(ParentBusinessUnitId,OrganizationId) AS ReportingLevelID,BusinessUnitID AS BusinessUnitID FROM BusinessUnitBase "+
                    "UNION ALL "+
                    "SELECT SystemUserId AS Level,'SU' AS EntityType, FullName AS Position, COALESCE(ParentSystemUserId,BusinessUnitId) AS ReportingLevelID,BusinessUnitID AS BusinessUnitID FROM SystemUserBase) A    INNER JOIN SampleOrgChart B ON A.ReportingLevelID = B.Level) "+
                    "SELECT ActivityID FROM ActivityPointerBase INNER JOIN ServiceBase ON ServiceBase.ServiceID=ActivityPointerBase.ServiceID WHERE ServiceBase.CreatedBy IN (SELECT A.Level FROM SampleOrgChart A  WHERE A.EntityType='SU' ) UNION ALL SELECT ActivityID FROM ActivityPointerBase INNER JOIN (SELECT ObjectID FROM PrincipalObjectAccess " +
                    "WHERE PrincipalID='" + systemUser + "' AND ObjectTypeCode=4001 AND AccessRightsMask >=1) AS SharedRecords ON SharedRecords.ObjectID=ActivityPointerBase.ServiceID UNION ALL SELECT ActivityID FROM ActivityPointerBase INNER JOIN (SELECT PrincipalObjectAccess.ObjectID " +
                    "FROM TeamMemberShip INNER JOIN PrincipalObjectAccess ON PrincipalObjectAccess.PrincipalID=TeamMemberShip.TeamID AND ObjectTypeCode=4001 AND AccessRightsMask >=1 AND TeamMemberShip.SystemUserID='" + systemUser +"') AS SharedRecords ON SharedRecords.ObjectID=ActivityPointerBase.ServiceID";

                queryStr = SAquery;
                    
            }
                
            else
                queryStr = "DECLARE @ParentBU AS Varchar(100) SELECT @ParentBU=BusinessUnitID FROM SystemUserBase WHERE SystemUserID='" + systemUser +"'; "+
                    "WITH SampleOrgChart (Level,EntityType, Position, ReportingLevel, OrgLevel,BusinessUnitID) "+
                    "AS(SELECT A.Level,A.EntityType,A.Position,A.ReportingLevelID,0,A.BusinessUnitID FROM (SELECT OrganizationId AS Level,'O' AS "+
                    "EntityType, Name AS Position, NULL AS ReportingLevelID,NULL AS BusinessUnitID FROM OrganizationBase "+
                    "UNION ALL "+
                    "SELECT BusinessUnitId AS Level,'BU' AS EntityType, Name AS Position, COALESCE(ParentBusinessUnitId,OrganizationId) AS ReportingLevelID,BusinessUnitID AS BusinessUnitID FROM BusinessUnitBase "+ 
                    "UNION ALL  "+
                    "SELECT SystemUserId AS Level,'SU' AS EntityType, FullName AS Position, COALESCE(ParentSystemUserId,BusinessUnitId) AS ReportingLevelID,BusinessUnitID AS BusinessUnitID FROM SystemUserBase "+
                    ") A WHERE A.Level=@ParentBU  "+
                    "UNION ALL   SELECT A.Level,A.EntityType,A.Position,A.ReportingLevelID,B.OrgLevel+1,A.BusinessUnitID FROM(SELECT OrganizationId AS Level,'O' AS EntityType,Name AS Position, NULL AS ReportingLevelID,NULL AS BusinessUnitID FROM OrganizationBase UNION ALL "+
                    "SELECT BusinessUnitId AS Level, 'BU' AS EntityType, Name AS Position, COALESCE(ParentBusinessUnitId,OrganizationId) AS ReportingLevelID,BusinessUnitID AS BusinessUnitID FROM BusinessUnitBase "+
                    "UNION ALL "+
                    "SELECT SystemUserId AS Level,'SU' AS EntityType, FullName AS Position, COALESCE(ParentSystemUserId,BusinessUnitId) AS ReportingLevelID,BusinessUnitID AS BusinessUnitID FROM SystemUserBase "+
                    ") A INNER JOIN SampleOrgChart B ON A.ReportingLevelID = B.Level) "+
                    "SELECT " + colName + " FROM " + tableName + " OB WHERE OB.CreatedBy IN (SELECT A.Level FROM SampleOrgChart A  WHERE A.EntityType='SU' ) UNION ALL " +
                    "SELECT ObjectID FROM PrincipalObjectAccess WHERE PrincipalID='" + systemUser +"' AND ObjectTypeCode=" + objectTypeCode +" AND AccessRightsMask >= 1 UNION ALL " +
                    "SELECT PrincipalObjectAccess.ObjectID FROM TeamMemberShip INNER JOIN PrincipalObjectAccess ON PrincipalObjectAccess.PrincipalID=TeamMemberShip.TeamID AND ObjectTypeCode=" + objectTypeCode + " AND AccessRightsMask >=1 AND TeamMemberShip.SystemUserID='" + systemUser + "'";

			// The query for other dimensions above applies the subtree filter to colName of
			// tableName and adds the objectTypeCode shared-record branches.
			string members="";
			members = DataAccessObj.FetchMembers(queryStr, dimName,attributeName);
			if (members =="")
				AddDimension(dimName,attributeName, "{}", 1);    
			else
				AddDimension(dimName, attributeName, members, 1);
		
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent never assigns components, so it stays null and only the base
			// form is disposed.
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Security));
            this.panel1 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.TxtASServerName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.TxtCRMDBName = new System.Windows.Forms.TextBox();
            this.TxtCRMServerName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.BtnCreateRole = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.TxtASServerName);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.TxtCRMDBName);
            this.panel1.Controls.Add(this.TxtCRMServerName);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(12, 97);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(334, 180);
            this.panel1.TabIndex = 0;
            this.panel1.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(66, 153);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(69, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Server Name";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(66, 75);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Database Name";
            // 
            // TxtASServerName
            // 
            this.TxtASServerName.Location = new System.Drawing.Point(155, 146);
            this.TxtASServerName.Name = "TxtASServerName";
            this.TxtASServerName.Size = new System.Drawing.Size(93, 20);
            this.TxtASServerName.TabIndex = 3;
            this.TxtASServerName.Text = "localhost";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(66, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Server Name";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(22, 122);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(89, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Analysis Services";
            // 
            // TxtCRMDBName
            // 
            this.TxtCRMDBName.Location = new System.Drawing.Point(157, 68);
            this.TxtCRMDBName.Name = "TxtCRMDBName";
            this.TxtCRMDBName.Size = new System.Drawing.Size(90, 20);
            this.TxtCRMDBName.TabIndex = 2;
            this.TxtCRMDBName.Text = "Adventure_Works_Cycle_MSCRM";
            // 
            // TxtCRMServerName
            // 
            this.TxtCRMServerName.Location = new System.Drawing.Point(155, 30);
            this.TxtCRMServerName.Name = "TxtCRMServerName";
            this.TxtCRMServerName.Size = new System.Drawing.Size(93, 20);
            this.TxtCRMServerName.TabIndex = 1;
            this.TxtCRMServerName.Text = "localhost";
            this.TxtCRMServerName.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "CRM Database ";
            // 
            // BtnCreateRole
            // 
            this.BtnCreateRole.Location = new System.Drawing.Point(62, 394);
            this.BtnCreateRole.Name = "BtnCreateRole";
            this.BtnCreateRole.Size = new System.Drawing.Size(94, 26);
            this.BtnCreateRole.TabIndex = 4;
            this.BtnCreateRole.Text = "Create &Roles";
            this.BtnCreateRole.UseVisualStyleBackColor = true;
            this.BtnCreateRole.Visible = false;
            // 
            // BtnCancel
            // 
            this.BtnCancel.Location = new System.Drawing.Point(194, 394);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(93, 26);
            this.BtnCancel.TabIndex = 5;
            this.BtnCancel.Text = "&Cancel";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Visible = false;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.textBox1);
            this.panel2.Controls.Add(this.label4);
            this.panel2.ForeColor = System.Drawing.Color.Black;
            this.panel2.Location = new System.Drawing.Point(-1, -1);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(361, 92);
            this.panel2.TabIndex = 6;
            this.panel2.Visible = false;
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(16, 29);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(337, 41);
            this.textBox1.TabIndex = 2;
            this.textBox1.Text = resources.GetString("textBox1.Text");
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(0, 5);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(282, 16);
            this.label4.TabIndex = 0;
            this.label4.Text = "Migrating CRM privileges to Analysis Services";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 284);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(334, 23);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 7;
            this.progressBar1.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 293);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(0, 13);
            this.label7.TabIndex = 9;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(15, 323);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(0, 13);
            this.label8.TabIndex = 10;
            // 
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox2.Location = new System.Drawing.Point(111, 323);
            this.textBox2.Name = "textBox2";
            this.textBox2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox2.Size = new System.Drawing.Size(235, 13);
            this.textBox2.TabIndex = 11;
            this.textBox2.Visible = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(21, 323);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(84, 13);
            this.label9.TabIndex = 12;
            this.label9.Text = "Creating role for ";
            this.label9.Visible = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(21, 358);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(33, 13);
            this.label10.TabIndex = 14;
            this.label10.Text = "Entity";
            this.label10.Visible = false;
            // 
            // textBox3
            // 
            this.textBox3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.textBox3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox3.Location = new System.Drawing.Point(111, 358);
            this.textBox3.Name = "textBox3";
            this.textBox3.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox3.Size = new System.Drawing.Size(235, 13);
            this.textBox3.TabIndex = 13;
            this.textBox3.Visible = false;
            // 
            // Security
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(358, 432);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnCreateRole);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Security";
            this.Opacity = 0;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CRM - BI Security";
            this.Load += new System.EventHandler(this.Security_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

	}
}
