// Stand-in for Microsoft.XLANGs.BaseTypes: the attributes, enums and base classes that compiled schemas, maps,
// port types, message types and orchestrations of an orchestration engine are built on.
using System;

namespace Microsoft.XLANGs.BaseTypes
{
	public enum EXLangSAccess { ePublic, eInternal }
	public enum EXLangSMessageInfo { eThirdKind, eWebMethod }
	public enum SchemaTypeEnum { Document }
	[Flags] public enum EXLangSParameter { ePort = 1, eImplements = 2 }
	public enum EXLangSServiceInfo { eNone }
	public enum EXLangSCallCompensationInfo { eNone }
	public enum Polarity { implements }

	// Attributes the host reads keep their arguments; the others only mark the code.
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ServiceAttribute : Attribute
	{
		public ServiceAttribute(EXLangSAccess access, EXLangSServiceInfo info) { }
	}

	// An activating subscription: a message on this port's operation starts a new instance.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class StaticSubscriptionAttribute : Attribute
	{
		public readonly string PortName, OperationName;
		public StaticSubscriptionAttribute(int index, string port, string operation, int a, int b, bool activate)
		{
			PortName = port;
			OperationName = operation;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class SchemaAttribute : Attribute
	{
		public readonly string TargetNamespace, RootElementName;
		public SchemaAttribute(string targetNamespace, string rootElementName)
		{
			TargetNamespace = targetNamespace;
			RootElementName = rootElementName;
		}
	}

	// On a schema class: a field that orchestration code reads and writes by Name at XPath.
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Field, AllowMultiple = true)]
	public sealed class DistinguishedFieldAttribute : Attribute
	{
		public readonly string Name;
		public string XPath, XsdType;
		public DistinguishedFieldAttribute() { }
		public DistinguishedFieldAttribute(Type type, string name) { Name = name; }
	}

	// On a schema class: the value at XPath is promoted to the message context property PropertyType.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class PropertyAttribute : Attribute
	{
		public readonly Type PropertyType;
		public string XPath;
		public PropertyAttribute(Type propertyType) { PropertyType = propertyType; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class WSDLProxyNameAttribute : Attribute
	{
		public readonly Type ProxyType;
		public WSDLProxyNameAttribute(Type proxyType) { ProxyType = proxyType; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class WebServiceUrlAttribute : Attribute
	{
		public WebServiceUrlAttribute(string url) { }
	}

	public sealed class ServicePortsAttribute : Attribute
	{
		public ServicePortsAttribute(EXLangSParameter[] flags, Type[] types, string[] names, Type[] bindings) { }
	}
	public sealed class LogicalBindingAttribute : Attribute { }
	public sealed class PortAttribute : Attribute { public PortAttribute(EXLangSParameter p) { } }
	public sealed class CallCompensationAttribute : Attribute
	{
		public CallCompensationAttribute(EXLangSCallCompensationInfo info, string[] a, string[] b) { }
	}
	public sealed class CorrelationTypeAttribute : Attribute
	{
		public CorrelationTypeAttribute(EXLangSAccess access, string[] properties) { }
	}
	public sealed class BPELExportableAttribute : Attribute { public BPELExportableAttribute(bool exportable) { } }
	public sealed class TargetXmlNamespaceAttribute : Attribute { public TargetXmlNamespaceAttribute(string ns) { } }
	public sealed class PortTypeAttribute : Attribute { public PortTypeAttribute(EXLangSAccess access, string s) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class PortTypeOperationAttribute : Attribute
	{
		public PortTypeOperationAttribute(string name, Type[] messageTypes, string[] faults) { }
	}
	public sealed class MessageTypeAttribute : Attribute
	{
		public MessageTypeAttribute(EXLangSAccess access, EXLangSMessageInfo info, string name, Type[] schemas,
			string[] partNames, Type[] partTypes, int bodyPart, string messageType) { }
	}
	public sealed class SchemaTypeAttribute : Attribute { public SchemaTypeAttribute(SchemaTypeEnum t) { } }
	public sealed class SchemaRootsAttribute : Attribute { public SchemaRootsAttribute(string[] roots) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class SchemaReferenceAttribute : Attribute
	{
		public SchemaReferenceAttribute(string name, Type schema) { }
	}

	public abstract class SchemaBase
	{
		public abstract string XmlContent { get; }
		public abstract string[] RootNodes { get; }
		protected abstract object RawSchema { get; set; }
	}

	public abstract class TransformBase
	{
		public abstract string XmlContent { get; }
		public abstract string XsltArgumentListContent { get; }
		public abstract string[] SourceSchemas { get; }
		public abstract string[] TargetSchemas { get; }
	}

	// A message context property; its class is its identity.
	public abstract class PropertyBase { }

	/// <summary>
	/// Only the two context-property accessors exist here; the library's message class also exposes
	/// the message's name and parts.
	/// </summary>
	public abstract class XLANGMessage
	{
		public abstract void SetPropertyValue(Type property, object value);
		public abstract object GetPropertyValue(Type property);
	}
}
