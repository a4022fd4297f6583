// Stand-in for the engine runtime's XML parser (Mono.Xml.SecurityParser): it hands the parsing on to
// .NET's System.Xml and gives the tree as System.Security.SecurityElement nodes.
using System.Security;
using System.Xml;

namespace Mono.Xml
{
	public class SecurityParser
	{
		SecurityElement m_root;

		public void LoadXml(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(xml);
			m_root = Convert(doc.DocumentElement);
		}

		public SecurityElement ToXml() { return m_root; }

		static SecurityElement Convert(XmlElement element)
		{
			SecurityElement node = new SecurityElement(element.Name);
			foreach (XmlAttribute a in element.Attributes) node.AddAttribute(a.Name, SecurityElement.Escape(a.Value));
			foreach (XmlNode child in element.ChildNodes)
			{
				if (child is XmlElement) node.AddChild(Convert((XmlElement)child));
				else if (child is XmlText) node.Text = SecurityElement.Escape(child.Value);
			}
			return node;
		}
	}
}
