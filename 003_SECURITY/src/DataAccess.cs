/*
 * Opens a SQL Server connection and an Analysis Services connection, then uses the SQL connection
 * to load per-user read-privilege data and to turn query results into MDX member sets.
 * InitializeConnection must succeed before PopulateUserDetails or FetchMembers is called, because
 * both run their commands on the shared sConnection. PopulateUserDetails first counts the result
 * rows to size SystemUserArr, then runs the same grouped query again to fill it. FetchMembers runs
 * a caller-supplied query and returns its first column as a brace-wrapped set string.
 */
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Configuration;
using Microsoft.AnalysisServices;

namespace SECURITY
{
    public class DataAccess
    {
        /// <summary>
        /// Created with no connection string; InitializeConnection sets it and opens the
        /// connection, and every later command reuses this one connection.
        /// </summary>
        public SqlConnection sConnection = new SqlConnection();
        /// <summary>
        /// Analysis Management Objects server, connected in InitializeConnection and exposed
        /// publicly to callers.
        /// </summary>
        public Server ASServer = new Server();
        /// <summary>
        /// Stays null until PopulateUserDetails runs. Each row holds user id, full name, domain
        /// name, privilege name and summed depth mask, all as strings.
        /// </summary>
        public string[,] SystemUserArr;

	/// <summary>
	/// Both server names come from appSettings. It returns true only when both connections succeed.
	/// A SQL failure returns before the Analysis Services connection is tried. An Analysis Services
	/// failure leaves sConnection open.
	/// </summary>
	public bool InitializeConnection()
        {
            string dbConnection = ConfigurationSettings.AppSettings["DatabaseServer"];
            string analysisservices = ConfigurationSettings.AppSettings["AnalysisServer"];

            // Uses Windows authentication. The configured server name is appended as is, and the
            // connect timeout is 30 seconds.
            sConnection.ConnectionString = "Integrated Security=True;database=\"Adventure_Works_Cycle_MSCRM\";server=" + dbConnection + ";Connect Timeout=30";
            try
            {
                sConnection.Open();
            }
            catch
            {
                // The exception is swallowed, and the user sees only this dialog plus the false
                // return value.
                MessageBox.Show("Connection Failed. Verify the CRM Database Server", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            try
            {
                ASServer.Connect("Provider=MSDMine.1;Data Source=" + analysisservices + ";Integrated Security=SSPI;Initial Catalog=\"CRM Analyzer P2\"");
            }
            catch
            {
                MessageBox.Show("Connection Failed. Verify the Analysis Server", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Needs an open sConnection. The count query wraps the exact grouped query run below, so
        /// the array size matches the rows read later.
        /// </summary>
        public void PopulateUserDetails()
        {
             // The inner join keeps active, non-deleted users with their non-deleted roles, and
             // only the eleven listed read privileges. The UNION ALL branches add a zero-mask row
             // for every active user and each of those privileges, so a user whose roles grant
             // none of them still gets a row per privilege. The outer COUNT counts the grouped
             // rows. For example, 3 active users give 33 rows.
             SqlCommand s = new SqlCommand("SELECT COUNT(*) AS SUCount FROM" +
                 "(SELECT Main.SystemUserId,Main.FullName,Main.DomainName,Main.Name,SUM(Main.PrivilegeDepthMask) AS PrivilegeDepthMask " +
                 " FROM" +
                 "(SELECT SUInfo.SystemUserId,SUInfo.FullName," +
                    "SUInfo.DomainName,PB.Name,RolePrivileges.PrivilegeDepthMask " +
                 "FROM RolePrivileges INNER JOIN " +
                    "(SELECT SUB.SystemUserId,SUB.FullName,   SUB.DomainName,  SUR.RoleId,   RB.Name AS RoleName   FROM   SystemUserBase  SUB  " +
                    "INNER JOIN (SELECT SystemUserId,RoleId FROM SystemUserRoles) SUR ON (SUR.SystemUserId=SUB.SystemUserId)  INNER JOIN " +
                    "(SELECT RoleId, Name FROM RoleBase WHERE DeletionStateCode=0)" +
                    "RB ON (RB.RoleId=SUR.RoleId) WHERE SUB.DeletionStateCode=0 AND SUB.IsDisabled=0  ) " +
                    "SUInfo ON (RolePrivileges.RoleId=SUInfo.RoleId) INNER JOIN " +
                    "( SELECT PrivilegeId,Name   FROM PrivilegeBase WHERE    " +
                        "Name LIKE 'prvReadAccount' OR   Name LIKE 'prvReadCampaign' OR   Name LIKE 'prvReadCompetitor' OR   " +
                        "Name LIKE 'prvReadContact' OR   Name LIKE 'prvReadContract' OR  Name LIKE 'prvReadIncident' OR   Name LIKE " +
                        "'prvReadLead' OR   Name LIKE 'prvReadOpportunity' OR   Name LIKE 'prvReadProduct' OR   Name LIKE 'prvReadService' OR   " +
                        "Name LIKE 'prvReadUser'  ) PB " +
                        "ON (PB.PrivilegeId=RolePrivileges.PrivilegeId)" +
                    "UNION ALL " +
                    "SELECT DISTINCT SystemUserID,FullName,DomainName,'prvReadAccount' AS Name, 0 AS PrivilegeDepthMask " +
                    "FROM SystemUserBase WHERE DeletionStateCode=0 AND IsDisabled=0 UNION ALL " +
                    "SELECT DISTINCT SystemUserID,FullName,DomainName,'prvReadCampaign' AS Name, 0 AS PrivilegeDepthMask " +
                    "FROM SystemUserBase WHERE DeletionStateCode=0 AND IsDisabled=0 UNION ALL " +
                    "SELECT DISTINCT SystemUserID,FullName,DomainName,'prvReadCompetitor' AS Name, 0 AS PrivilegeDepthMask " +
                    "FROM SystemUserBase WHERE DeletionStateCode=0 AND IsDisabled=0 UNION ALL " +
                    "SELECT DISTINCT SystemUserID,FullName,DomainName,'prvReadContact' AS Name, 0 AS PrivilegeDepthMask " +
                    "FROM SystemUserBase WHERE DeletionStateCode=0 AND IsDisabled=0  UNION ALL " +
                    "SELECT DISTINCT SystemUserID,FullName,DomainName,'prvReadContract'" +
                        "AS Name, 0 AS PrivilegeDepthMask FROM SystemUserBase WHERE DeletionStateCode=0 AND IsDisabled=0 UNION ALL " +
                    "SELECT DISTINCT SystemUserID,FullName,DomainName,'prvReadIncident' AS Name, 0 AS PrivilegeDepthMask " +
                    "FROM SystemUserBase WHERE DeletionStateCode=0 AND IsDisabled=0 UNION ALL SELECT DISTINCT SystemUserID,FullName,DomainName,'prvReadLead' AS Name, 0 AS PrivilegeDepthMask " +
                    "FROM SystemUserBase WHERE DeletionStateCode=0 AND IsDisabled=0  UNION ALL SELECT DISTINCT SystemUserID,FullName,DomainName,'prvReadOpportunity' AS Name, 0 ASPrivilegeDepthMask " +
                    "FROM SystemUserBase WHERE DeletionStateCode=0 AND IsDisabled=0  UNION ALL " +
                    "SELECT DISTINCT SystemUserID,FullName,DomainName,'prvReadProduct' AS Name, 0 AS PrivilegeDepthMask FROM SystemUserBase WHERE DeletionStateCode=0 AND IsDisabled=0  UNION ALL " +
                    "SELECT DISTINCT SystemUserID,FullName,DomainName,'prvReadService'" +
                        "AS Name, 0 AS PrivilegeDepthMask FROM SystemUserBase WHERE DeletionStateCode=0 AND IsDisabled=0  UNION ALL " +
                    "SELECT DISTINCT SystemUserID,FullName,DomainName,'prvReadUser' AS Name, 0 AS PrivilegeDepthMask FROM SystemUserBase WHERE DeletionStateCode=0 AND IsDisabled=0 ) " +
                    "Main GROUP BY Main.SystemUserId,Main.FullName,Main.DomainName,Main.Name) SystemUser");

            s.Connection = sConnection;
            SqlDataReader rdr = s.ExecuteReader();
            int numSysUsers = 0;
            // COUNT returns a single row, so the loop just leaves that one value in numSysUsers.
            while (rdr.Read())
            {
               numSysUsers = rdr.GetInt32(0);
            }
            // A SqlConnection without multiple active result sets allows only one open reader, so
            // this reader must be closed before the next command runs.
            rdr.Close();
            // Allocates one row more than the count, so after filling, the last row stays null.
            // For example, a count of 33 gives a 34×5 array.
            SystemUserArr = new string[numSysUsers+1, 5];

            int cnt = 0;
            // Groups by user and privilege name and sums the depth masks from all of the user's
            // roles. The zero rows add nothing to the sum. For example, two roles granting
            // prvReadAccount with masks 1 and 4 give 5.
            SqlCommand sql = new SqlCommand("SELECT Main.SystemUserId,Main.FullName,Main.DomainName,Main.Name,SUM(Main.PrivilegeDepthMask) AS PrivilegeDepthMask " +
                " FROM" +
                "(SELECT SUInfo.SystemUserId,SUInfo.FullName," +
                   "SUInfo.DomainName,PB.Name,RolePrivileges.PrivilegeDepthMask " +
                "FROM RolePrivileges INNER JOIN " +
                   "(SELECT SUB.SystemUserId,SUB.FullName,   SUB.DomainName,  SUR.RoleId,   RB.Name AS RoleName   FROM   SystemUserBase  SUB  " +
                   "INNER JOIN (SELECT SystemUserId,RoleId FROM SystemUserRoles) SUR ON (SUR.SystemUserId=SUB.SystemUserId)  INNER JOIN " +
                   "(SELECT RoleId, Name FROM RoleBase WHERE DeletionStateCode=0) " +
                   "RB ON (RB.RoleId=SUR.RoleId) WHERE SUB.DeletionStateCode=0 AND SUB.IsDisabled=0  ) " +
                   "SUInfo ON (RolePrivileges.RoleId=SUInfo.RoleId) INNER JOIN " +
                   "( SELECT PrivilegeId,Name   FROM PrivilegeBase   " +
                       " WHERE    Name LIKE 'prvReadAccount' OR   Name LIKE 'prvReadCampaign' OR   Name LIKE 'prvReadCompetitor' OR   " +
                       "Name LIKE 'prvReadContact' OR   Name LIKE 'prvReadContract' OR  Name LIKE 'prvReadIncident' OR   Name LIKE " +
                       "'prvReadLead' OR  Name LIKE 'prvReadOpportunity' OR   Name LIKE 'prvReadProduct' OR   Name LIKE 'prvReadService' OR " +
                        "Name LIKE 'prvReadUser'  ) PB " +
                       "ON (PB.PrivilegeId=RolePrivileges.PrivilegeId)" +
                   "UNION ALL " +
                   "SELECT DISTINCT SystemUserID,FullName,DomainName,'prvReadAccount' AS Name, 0 AS PrivilegeDepthMask " +
                   "FROM SystemUserBase WHERE DeletionStateCode=0 AND IsDisabled=0 UNION ALL " +
                   "SELECT DISTINCT SystemUserID,FullName,DomainName,'prvReadCampaign' AS Name, 0 AS PrivilegeDepthMask " +
                   "FROM SystemUserBase WHERE DeletionStateCode=0 AND IsDisabled=0 UNION ALL " +
                   "SELECT DISTINCT SystemUserID,FullName,DomainName,'prvReadCompetitor' AS Name, 0 AS PrivilegeDepthMask " +
                   "FROM SystemUserBase WHERE DeletionStateCode=0 AND IsDisabled=0 UNION ALL " +
                   "SELECT DISTINCT SystemUserID,FullName,DomainName,'prvReadContact' AS Name, 0 AS PrivilegeDepthMask " +
                   "FROM SystemUserBase WHERE DeletionStateCode=0 AND IsDisabled=0  UNION ALL " +
                   "SELECT DISTINCT SystemUserID,FullName,DomainName,'prvReadContract'" +
                       " AS Name, 0 AS PrivilegeDepthMask FROM SystemUserBase WHERE DeletionStateCode=0 AND IsDisabled=0 UNION ALL " +
                    "SELECT DISTINCT SystemUserID,FullName,DomainName,'prvReadIncident' AS Name, 0 AS PrivilegeDepthMask" +
                   " FROM SystemUserBase WHERE DeletionStateCode=0 AND IsDisabled=0 UNION ALL SELECT DISTINCT SystemUserID,FullName,DomainName,'prvReadLead' AS Name, 0 AS PrivilegeDepthMask " +
                   "FROM SystemUserBase WHERE DeletionStateCode=0 AND IsDisabled=0  UNION ALL SELECT DISTINCT SystemUserID,FullName,DomainName,'prvReadOpportunity' AS Name, 0 AS PrivilegeDepthMask " +
                   "FROM SystemUserBase WHERE DeletionStateCode=0 AND IsDisabled=0  UNION ALL " +
                   "SELECT DISTINCT SystemUserID,FullName,DomainName,'prvReadProduct' AS Name, 0 AS PrivilegeDepthMask FROM SystemUserBase WHERE DeletionStateCode=0 AND IsDisabled=0  UNION ALL " +
                   "SELECT DISTINCT SystemUserID,FullName,DomainName,'prvReadService'" +
                       " AS Name, 0 AS PrivilegeDepthMask FROM SystemUserBase WHERE DeletionStateCode=0 AND IsDisabled=0  UNION ALL " +
                    "SELECT DISTINCT SystemUserID,FullName,DomainName,'prvReadUser' AS Name, 0 AS PrivilegeDepthMask FROM SystemUserBase WHERE DeletionStateCode=0 AND IsDisabled=0 ) " +
                    "Main GROUP BY Main.SystemUserId,Main.FullName,Main.DomainName,Main.Name");

            sql.Connection = sConnection;
            SqlDataReader rdr2 = sql.ExecuteReader();
            // When no rows come back, every cell of SystemUserArr stays null.
            if (rdr2.HasRows == true)
            {
                while (rdr2.Read())
                {
                    // GetValue(...).ToString() turns the id, the names and the numeric sum into
                    // text. The column order follows the SELECT list.
                    SystemUserArr[cnt, 0] = rdr2.GetValue(0).ToString();
                    SystemUserArr[cnt, 1] = rdr2.GetValue(1).ToString();
                    SystemUserArr[cnt, 2] = rdr2.GetValue(2).ToString();
                    SystemUserArr[cnt, 3] = rdr2.GetValue(3).ToString();
                    SystemUserArr[cnt, 4] = rdr2.GetValue(4).ToString();
                    cnt = cnt + 1;
                }
            }
            // Closing here frees the shared connection for FetchMembers or a later call.
            rdr2.Close();
        }

        /// <summary>
        /// Runs the given SQL on the shared open connection and reads only column 0 of each row.
        /// Each value becomes a key reference of the form [dim].[attr].&amp;[{value}], and the
        /// references are joined with commas inside outer braces. For example, dimName "D",
        /// attrName "A" and values x and y give "{[D].[A].&amp;[{x}],[D].[A].&amp;[{y}]}".
        /// </summary>
        public string FetchMembers(string query, string dimName, string attrName)
        {
            SqlCommand cmd = new SqlCommand(query);
            cmd.Connection = sConnection;
            SqlDataReader rdr = cmd.ExecuteReader();

            System.Collections.ArrayList mArray = new System.Collections.ArrayList();
            while (rdr.Read())
            {
                // Values are kept as objects and converted with ToString only while the string is
                // built.
                mArray.Add(rdr.GetValue(0));
 
            }
            rdr.Close();

            // An empty result returns an empty string instead of "{}", so callers must check for
            // that case.
            string finalStr = "";
            if (mArray.Count > 0)
            {
                for (int i = 0; i < mArray.Count; i++)
                {
                    // The last element gets no trailing comma, which keeps the set free of an
                    // empty member.
                    if (i == (mArray.Count - 1))
                        finalStr = finalStr + "[" + dimName + "].[" + attrName + "].&[{" + mArray[i].ToString() + "}]";
                    else
                        finalStr = finalStr + "[" + dimName + "].[" + attrName + "].&[{" + mArray[i].ToString() + "}],";
                }
                // The outer braces turn the comma-separated member references into one set
                // expression.
                finalStr = "{" + finalStr + "}";
            }

            return finalStr;

        }
    }
}
