-- Stands in for the CRM database (Adventure_Works_Cycle_MSCRM) on SQL Server: the tables and columns that
-- Security.exe's SQL reads, for the SQLite database behind the SQL Server stand-in. Ids are GUIDs as text.

CREATE TABLE OrganizationBase (OrganizationId TEXT PRIMARY KEY, Name TEXT);
CREATE TABLE BusinessUnitBase (BusinessUnitId TEXT PRIMARY KEY, Name TEXT, ParentBusinessUnitId TEXT, OrganizationId TEXT);
CREATE TABLE SystemUserBase (SystemUserId TEXT PRIMARY KEY, FullName TEXT, DomainName TEXT, BusinessUnitId TEXT,
    ParentSystemUserId TEXT, DeletionStateCode INTEGER DEFAULT 0, IsDisabled INTEGER DEFAULT 0, CreatedBy TEXT);
CREATE TABLE RoleBase (RoleId TEXT PRIMARY KEY, Name TEXT, DeletionStateCode INTEGER DEFAULT 0);
CREATE TABLE SystemUserRoles (SystemUserId TEXT, RoleId TEXT);
CREATE TABLE PrivilegeBase (PrivilegeId TEXT PRIMARY KEY, Name TEXT);
CREATE TABLE RolePrivileges (RoleId TEXT, PrivilegeId TEXT, PrivilegeDepthMask INTEGER);
CREATE TABLE TeamMemberShip (TeamId TEXT, SystemUserId TEXT);
CREATE TABLE PrincipalObjectAccess (PrincipalId TEXT, ObjectId TEXT, ObjectTypeCode INTEGER, AccessRightsMask INTEGER);

-- The entity tables of EntityDefinitions.xml (SystemUserBase is above).
CREATE TABLE AccountBase (AccountId TEXT PRIMARY KEY, CreatedBy TEXT);
CREATE TABLE CampaignBase (CampaignId TEXT PRIMARY KEY, CreatedBy TEXT);
CREATE TABLE CompetitorBase (CompetitorId TEXT PRIMARY KEY, CreatedBy TEXT);
CREATE TABLE ContactBase (ContactId TEXT PRIMARY KEY, CreatedBy TEXT);
CREATE TABLE ContractBase (ContractId TEXT PRIMARY KEY, CreatedBy TEXT);
CREATE TABLE IncidentBase (IncidentId TEXT PRIMARY KEY, CreatedBy TEXT);
CREATE TABLE LeadBase (LeadId TEXT PRIMARY KEY, CreatedBy TEXT);
CREATE TABLE OpportunityBase (OpportunityId TEXT PRIMARY KEY, CreatedBy TEXT);
CREATE TABLE ProductBase (ProductId TEXT PRIMARY KEY, CreatedBy TEXT);
CREATE TABLE ServiceBase (ServiceId TEXT PRIMARY KEY, CreatedBy TEXT);
CREATE TABLE ActivityPointerBase (ActivityId TEXT PRIMARY KEY, ServiceId TEXT);
