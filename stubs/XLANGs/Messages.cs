// Stand-in for the messages of an orchestration engine (Microsoft.XLANGs.Core XMessage, Part, XSDPart and
// Microsoft.BizTalk.XLANGs.BTXEngine BTXMessage): a message is parts, each holding one XML document, and
// context properties.
using System;
using System.Collections;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.XLANGs.BaseTypes;

namespace Microsoft.XLANGs.Core
{
	public class XMessage : XLANGMessage
	{
		public readonly string Name;
		internal readonly ArrayList Parts = new ArrayList();
		readonly Hashtable properties = new Hashtable();

		// A message that the host builds outside any orchestration has no context (null).
		public XMessage(string name, Context ctx) { Name = name; }

		public void AddPart(string name, int index, Part part) { Parts.Add(part); }

		// The stand-in keeps no construction state: a message is what its parts and properties hold.
		public void ConstructionCompleteEvent() { }

		public override void SetPropertyValue(Type property, object value) { properties[property] = value; }

		public override object GetPropertyValue(Type property) { return properties[property]; }

		// Takes the content and context of a received message.
		internal void CopyFrom(XMessage m)
		{
			for (int i = 0; i < Parts.Count; i++)
			{
				XmlDocument d = ((Part)m.Parts[i]).doc;
				((Part)Parts[i]).doc = d == null ? null : (XmlDocument)d.Clone();
			}
			foreach (DictionaryEntry e in m.properties) properties[e.Key] = e.Value;
		}

		// Promotes the properties that its parts' schemas declare, from the parts' content.
		internal void Promote()
		{
			foreach (Part p in Parts)
				foreach (PropertyAttribute a in p.Schema.GetType().GetCustomAttributes(typeof(PropertyAttribute), false))
				{
					XmlNode n = p.doc == null ? null : p.doc.SelectSingleNode(a.XPath);
					if (n != null) properties[a.PropertyType] = n.InnerText;
				}
		}

		internal string Describe()
		{
			string s = Name;
			foreach (DictionaryEntry e in properties) s += " " + ((Type)e.Key).FullName + "=" + e.Value;
			return s;
		}
	}

	// A message part: one XML document of the schema that the part class names by its static PartSchema.
	public class Part
	{
		public readonly string Name;
		internal XmlDocument doc;

		public Part(XMessage msg, string name, int index) { Name = name; }

		internal SchemaBase Schema
		{
			get { return (SchemaBase)GetType().GetProperty("PartSchema", BindingFlags.Public | BindingFlags.Static).GetValue(null, null); }
		}

		// source: an XmlDocument or a string of XML; the part keeps its own copy.
		public void LoadFrom(object source)
		{
			doc = new XmlDocument();
			doc.LoadXml(source is XmlDocument ? ((XmlDocument)source).OuterXml : (string)source);
		}

		// typeof(XmlDocument) gives a copy of the document (null when the part is empty); another type is
		// deserialized with the schema's root element and target namespace.
		public object RetrieveAs(Type t)
		{
			if (doc == null) return null;
			if (t == typeof(XmlDocument)) return doc.Clone();
			SchemaAttribute s = (SchemaAttribute)Attribute.GetCustomAttribute(Schema.GetType(), typeof(SchemaAttribute));
			XmlRootAttribute root = new XmlRootAttribute(s.RootElementName);
			root.Namespace = s.TargetNamespace;
			return new XmlSerializer(t, root).Deserialize(new XmlNodeReader(doc));
		}

		public object GetDistinguishedField(string name)
		{
			XmlNode n = Field(name);
			return n == null ? null : n.InnerText;
		}

		public void SetDistinguishedField(string name, object value) { Field(name).InnerText = value.ToString(); }

		XmlNode Field(string name)
		{
			foreach (DistinguishedFieldAttribute a in Schema.GetType().GetCustomAttributes(typeof(DistinguishedFieldAttribute), false))
				if (a.Name == name) return doc == null ? null : doc.SelectSingleNode(a.XPath);
			throw new ArgumentException("no distinguished field " + name + " in " + Schema.GetType().FullName);
		}
	}

	public class XSDPart : Part
	{
		public XSDPart(XMessage msg, string name, int index) : base(msg, name, index) { }
	}
}

namespace Microsoft.BizTalk.XLANGs.BTXEngine
{
	public class BTXMessage : Microsoft.XLANGs.Core.XMessage
	{
		public BTXMessage(string name, Microsoft.XLANGs.Core.Context ctx) : base(name, ctx) { }
	}
}
