// Stands in for the permission objects of the Analysis Services management objects (namespace
// Microsoft.AnalysisServices). Update() saves a permission into the server file under the object it
// is on, in place of what was saved before for the same role. Only the members that Security.exe
// (003_SECURITY) calls are here.
using System;
using System.Collections.Generic;
using System.Xml;

namespace Microsoft.AnalysisServices
{
    public abstract class Permission
    {
        internal Server Server;
        internal XmlElement Parent;
        internal string RoleID;

        public ReadAccess Read { get; set; }

        internal virtual void Load(XmlElement node)
        {
            Read = (ReadAccess)Enum.Parse(typeof(ReadAccess), node.GetAttribute("Read"));
        }

        internal virtual XmlElement Write()
        {
            XmlElement node = Parent.OwnerDocument.CreateElement(GetType().Name);
            node.SetAttribute("RoleID", RoleID);
            node.SetAttribute("Read", Read.ToString());
            return node;
        }

        public void Update()
        {
            Server.Store(Parent, Write(), "RoleID");
        }
    }

    public class PermissionCollection<T> : List<T> where T : Permission, new()
    {
        internal Server Server;
        internal XmlElement Parent;

        public T Add(string roleId)
        {
            T permission = new T();
            permission.Server = Server;
            permission.Parent = Parent;
            permission.RoleID = roleId;
            Add(permission);
            return permission;
        }

        internal void Load(Server server, XmlElement parent)
        {
            Server = server;
            Parent = parent;
            foreach (XmlNode node in parent.ChildNodes)
                if (node.Name == typeof(T).Name)
                    Add(((XmlElement)node).GetAttribute("RoleID")).Load((XmlElement)node);
        }
    }

    public class DatabasePermission : Permission
    {
        public ReadDefinitionAccess ReadDefinition { get; set; }

        internal override void Load(XmlElement node)
        {
            base.Load(node);
            ReadDefinition = (ReadDefinitionAccess)Enum.Parse(typeof(ReadDefinitionAccess), node.GetAttribute("ReadDefinition"));
        }

        internal override XmlElement Write()
        {
            XmlElement node = base.Write();
            node.SetAttribute("ReadDefinition", ReadDefinition.ToString());
            return node;
        }
    }

    public class DataSourcePermission : Permission
    {
    }

    public class CubePermission : Permission
    {
    }

    public class DimensionPermission : Permission
    {
        public AttributePermissionCollection AttributePermissions { get; } = new AttributePermissionCollection();

        internal override void Load(XmlElement node)
        {
            base.Load(node);
            foreach (XmlNode child in node.ChildNodes)
                if (child.Name == "AttributePermission")
                    AttributePermissions.Add(((XmlElement)child).GetAttribute("AttributeID")).Load((XmlElement)child);
        }

        // The attribute permissions are saved with their dimension permission.
        internal override XmlElement Write()
        {
            XmlElement node = base.Write();
            foreach (AttributePermission attributePermission in AttributePermissions)
                node.AppendChild(attributePermission.Write(node.OwnerDocument));
            return node;
        }
    }

    public class AttributePermission
    {
        internal string AttributeID;

        public string AllowedSet { get; set; }
        public string DeniedSet { get; set; }
        public string VisualTotals { get; set; }

        internal void Load(XmlElement node)
        {
            if (node.HasAttribute("AllowedSet"))
                AllowedSet = node.GetAttribute("AllowedSet");
            if (node.HasAttribute("DeniedSet"))
                DeniedSet = node.GetAttribute("DeniedSet");
            if (node.HasAttribute("VisualTotals"))
                VisualTotals = node.GetAttribute("VisualTotals");
        }

        internal XmlElement Write(XmlDocument document)
        {
            XmlElement node = document.CreateElement("AttributePermission");
            node.SetAttribute("AttributeID", AttributeID);
            if (AllowedSet != null)
                node.SetAttribute("AllowedSet", AllowedSet);
            if (DeniedSet != null)
                node.SetAttribute("DeniedSet", DeniedSet);
            if (VisualTotals != null)
                node.SetAttribute("VisualTotals", VisualTotals);
            return node;
        }
    }

    public class AttributePermissionCollection : List<AttributePermission>
    {
        public AttributePermission Add(string attributeId)
        {
            AttributePermission attributePermission = new AttributePermission();
            attributePermission.AttributeID = attributeId;
            Add(attributePermission);
            return attributePermission;
        }
    }
}
