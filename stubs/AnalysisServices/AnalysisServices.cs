// Stands in for the Analysis Services management objects (namespace Microsoft.AnalysisServices) and
// for the Analysis Services server behind them. A server is an XML file, named by the Data Source of
// the connection string; Update() and Process() write to it. Only the members that Security.exe
// (003_SECURITY) and the scheduler service (CRMBIScheduler) call are here.
using System;
using System.Collections.Generic;
using System.Xml;

namespace Microsoft.AnalysisServices
{
    public enum ReadAccess { None, Allowed }

    public enum ReadDefinitionAccess { None, Basic, Allowed }

    public class Server
    {
        private string path;
        private XmlDocument document = new XmlDocument();

        public NamedCollection<Database> Databases { get; } = new NamedCollection<Database>();

        // A missing or unreadable file throws here, as an unreachable server does.
        public void Connect(string connectionString)
        {
            foreach (string part in connectionString.Split(';'))
                if (part.Trim().StartsWith("Data Source="))
                    path = part.Trim().Substring("Data Source=".Length);
            document.Load(path);
            Databases.Load(this, document.DocumentElement);
        }

        // Saves node under parent in place of the element of the same kind and key saved before.
        internal void Store(XmlElement parent, XmlElement node, string keyName)
        {
            foreach (XmlNode old in parent.ChildNodes)
            {
                if (old.Name == node.Name && ((XmlElement)old).GetAttribute(keyName) == node.GetAttribute(keyName))
                {
                    parent.ReplaceChild(node, old);
                    document.Save(path);
                    return;
                }
            }
            parent.AppendChild(node);
            document.Save(path);
        }

        internal void Save()
        {
            document.Save(path);
        }
    }

    public abstract class ModelObject
    {
        internal Server Server;
        internal XmlElement Node;

        public string Name { get; set; }
        public string ID { get; set; }

        internal virtual void Load(Server server, XmlElement node)
        {
            Server = server;
            Node = node;
            Name = node.GetAttribute("Name");
            ID = node.GetAttribute("ID");
        }
    }

    // Objects are stored as elements named after their type; GetByName throws when the name is absent.
    public class NamedCollection<T> : List<T> where T : ModelObject, new()
    {
        internal Server Server;
        internal XmlElement Parent;

        public T GetByName(string name)
        {
            foreach (T item in this)
                if (item.Name == name)
                    return item;
            throw new InvalidOperationException("The " + typeof(T).Name + " '" + name + "' was not found.");
        }

        internal void Load(Server server, XmlElement parent)
        {
            Server = server;
            Parent = parent;
            foreach (XmlNode node in parent.ChildNodes)
            {
                if (node.Name == typeof(T).Name)
                {
                    T item = new T();
                    item.Load(server, (XmlElement)node);
                    Add(item);
                }
            }
        }
    }

    public class Database : ModelObject
    {
        public RoleCollection Roles { get; } = new RoleCollection();
        public PermissionCollection<DatabasePermission> DatabasePermissions { get; } = new PermissionCollection<DatabasePermission>();
        public NamedCollection<DataSource> DataSources { get; } = new NamedCollection<DataSource>();
        public NamedCollection<Cube> Cubes { get; } = new NamedCollection<Cube>();
        public NamedCollection<Dimension> Dimensions { get; } = new NamedCollection<Dimension>();

        internal override void Load(Server server, XmlElement node)
        {
            base.Load(server, node);
            Roles.Load(server, node);
            DatabasePermissions.Load(server, node);
            DataSources.Load(server, node);
            Cubes.Load(server, node);
            Dimensions.Load(server, node);
        }

        /// <summary>
        /// The real Database.Process has the server process the database and its cubes from their
        /// data sources; this stub only stamps the LastProcessed attribute with the current local
        /// time and saves the file.
        /// </summary>
        public void Process()
        {
            Node.SetAttribute("LastProcessed", DateTime.Now.ToString("s"));
            Server.Save();
        }
    }

    public class DataSource : ModelObject
    {
        public PermissionCollection<DataSourcePermission> DataSourcePermissions { get; } = new PermissionCollection<DataSourcePermission>();

        internal override void Load(Server server, XmlElement node)
        {
            base.Load(server, node);
            DataSourcePermissions.Load(server, node);
        }
    }

    public class Cube : ModelObject
    {
        public PermissionCollection<CubePermission> CubePermissions { get; } = new PermissionCollection<CubePermission>();

        internal override void Load(Server server, XmlElement node)
        {
            base.Load(server, node);
            CubePermissions.Load(server, node);
        }
    }

    public class Dimension : ModelObject
    {
        public PermissionCollection<DimensionPermission> DimensionPermissions { get; } = new PermissionCollection<DimensionPermission>();
        public NamedCollection<DimensionAttribute> Attributes { get; } = new NamedCollection<DimensionAttribute>();

        internal override void Load(Server server, XmlElement node)
        {
            base.Load(server, node);
            DimensionPermissions.Load(server, node);
            Attributes.Load(server, node);
        }
    }

    public class DimensionAttribute : ModelObject
    {
    }

    public class RoleMember
    {
        public string Name;

        public RoleMember(string name)
        {
            Name = name;
        }
    }

    public class Role : ModelObject
    {
        internal XmlElement Parent;

        public List<RoleMember> Members { get; } = new List<RoleMember>();

        internal override void Load(Server server, XmlElement node)
        {
            base.Load(server, node);
            Parent = (XmlElement)node.ParentNode;
            foreach (XmlNode member in node.ChildNodes)
                if (member.Name == "RoleMember")
                    Members.Add(new RoleMember(((XmlElement)member).GetAttribute("Name")));
        }

        public void Update()
        {
            XmlElement node = Parent.OwnerDocument.CreateElement("Role");
            node.SetAttribute("ID", ID);
            node.SetAttribute("Name", Name);
            foreach (RoleMember member in Members)
            {
                XmlElement memberNode = Parent.OwnerDocument.CreateElement("RoleMember");
                memberNode.SetAttribute("Name", member.Name);
                node.AppendChild(memberNode);
            }
            Server.Store(Parent, node, "ID");
        }
    }

    public class RoleCollection : NamedCollection<Role>
    {
        // A new role's ID is its name.
        public Role Add(string name)
        {
            Role role = new Role();
            role.Server = Server;
            role.Parent = Parent;
            role.Name = name;
            role.ID = name;
            Add(role);
            return role;
        }

        // Changes only the collection in memory, until the database itself is updated.
        public void Remove(string id)
        {
            RemoveAll(role => role.ID == id);
        }
    }
}
