// Stands in for System.MessageBus, System.MessageBus.Services and System.Serialization as 004, 007,
// 008, 009 and 010 use them: services hosted at soap.tcp addresses that the program's configuration
// names, and typed channels that call them. The transport is in SoapTcp.cs.
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.MessageBus.Services;
using System.MessageBus.Services.Primitives;
using System.Reflection;
using System.Transactions;
using System.Xml;

namespace System.MessageBus
{
	public class ServiceEnvironment
	{
		ServiceManager manager = new ServiceManager();
		NameValueCollection services;
		Listener[] listeners = new Listener[0];

		// The services to host are the program's appSettings: each key names a class of the program,
		// its value the soap.tcp address to host it at.
		public static ServiceEnvironment Load()
		{
			ServiceEnvironment env = new ServiceEnvironment();
			env.services = ConfigurationManager.AppSettings;
			return env;
		}

		public object this[Type type] { get { return type == typeof(ServiceManager) ? manager : null; } }

		public void Open()
		{
			listeners = new Listener[services.Count];
			for (int i = 0; i < services.Count; i++)
				listeners[i] = new Listener(new Uri(services[i]), Assembly.GetEntryAssembly().GetType(services.GetKey(i), true));
		}

		public void Close()
		{
			foreach (Listener listener in listeners) listener.Close();
		}
	}

	public class ServiceManager
	{
		// Each [ServiceMethod] call on the channel is one request to the address.
		public object CreateChannel(Type channelType, Uri address)
		{
			return new Channel(channelType, address).GetTransparentProxy();
		}
	}

	// One SOAP envelope: the addressing headers To and Action, the caller's transaction if any, and the body.
	public class Message
	{
		internal const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";
		const string Addressing = "http://schemas.xmlsoap.org/ws/2004/08/addressing";
		const string Tx = "urn:message-bus:transaction";
		XmlDocument envelope = new XmlDocument();
		internal XmlElement Header, Body;

		internal Message(string to, string action)
		{
			envelope.LoadXml("<s:Envelope xmlns:s='" + Soap + "'><s:Header/><s:Body/></s:Envelope>");
			Find();
			Add(Header, "To", Addressing, to);
			Add(Header, "Action", Addressing, action);
		}

		internal Message(byte[] data)
		{
			envelope.Load(new MemoryStream(data));
			Find();
		}

		void Find()
		{
			Header = envelope.DocumentElement["Header", Soap];
			Body = envelope.DocumentElement["Body", Soap];
		}

		internal string To { get { return Header["To", Addressing].InnerText; } }
		internal string Action { get { return Header["Action", Addressing].InnerText; } }

		internal byte[] Bytes
		{
			get
			{
				MemoryStream stream = new MemoryStream();
				envelope.Save(stream);
				return stream.ToArray();
			}
		}

		internal Transaction Transaction
		{
			get
			{
				XmlElement t = Header["Transaction", Tx];
				if (t == null) return null;
				return new Transaction(new Guid(t.GetAttribute("Identifier")), t.GetAttribute("Description"),
					(IsolationLevel)Enum.Parse(typeof(IsolationLevel), t.GetAttribute("IsolationLevel")), TimeSpan.Parse(t.GetAttribute("Timeout")));
			}
			set
			{
				XmlElement t = Add(Header, "Transaction", Tx, null);
				t.SetAttribute("Identifier", value.Identifier.ToString());
				t.SetAttribute("Description", value.Description);
				t.SetAttribute("IsolationLevel", value.IsolationLevel.ToString());
				t.SetAttribute("Timeout", value.Timeout.ToString());
			}
		}

		internal static Message Fault(string text)
		{
			Message fault = new Message("", Addressing + "/fault");
			XmlElement f = Add(fault.Body, "Fault", Soap, null);
			Add(f, "faultcode", "", "s:Server");
			Add(f, "faultstring", "", text);
			return fault;
		}

		internal static XmlElement Add(XmlElement parent, string name, string ns, string text)
		{
			XmlElement e = parent.OwnerDocument.CreateElement(name, ns);
			if (text != null) e.InnerText = text;
			return (XmlElement)parent.AppendChild(e);
		}
	}
}

namespace System.MessageBus.Services
{
	public class DatagramPortTypeAttribute : Attribute { public string Name, Namespace; }
	public class PortTypeChannelAttribute : Attribute { public string Namespace; }
	public class ServiceMethodAttribute : Attribute { }
	public class MessageAttribute : Attribute { public string Namespace; }
	public class MessageBodyAttribute : Attribute { }
	public class WrappedMessageAttribute : Attribute { public string Namespace; }
	public class TransactedServiceAttribute : Attribute { }
	public enum TransactionContract { Required, RequireCallerTransaction, Possible }

	public class TransactedServiceContractAttribute : Attribute
	{
		internal TransactionContract Contract;
		public TransactedServiceContractAttribute(TransactionContract contract) { Contract = contract; }

		// Refuses a call without a transaction unless the method's contract makes one optional.
		internal static void Check(MethodInfo method, Transaction transaction, string refusal)
		{
			TransactedServiceContractAttribute c = (TransactedServiceContractAttribute)GetCustomAttribute(method, typeof(TransactedServiceContractAttribute));
			if (c != null && c.Contract != TransactionContract.Possible && transaction == null)
				throw new InvalidOperationException(method.Name + refusal);
		}
	}

	public interface IDatagramPortTypeChannel { }

	// A message whose [MessageBody] properties are the SOAP body, each an element in the class's
	// [Message] namespace.
	public class TypedMessage
	{
		Message received;

		public TypedMessage() { }
		public TypedMessage(Message message) { received = message; }

		string Namespace { get { return ((MessageAttribute)Attribute.GetCustomAttribute(GetType(), typeof(MessageAttribute))).Namespace; } }

		// Reads the body of a received message into the properties, once.
		protected void Initialize()
		{
			if (received == null) return;
			XmlElement body = received.Body;
			received = null;
			foreach (PropertyInfo p in GetType().GetProperties())
			{
				XmlElement e = body[p.Name, Namespace];
				if (e != null && Attribute.IsDefined(p, typeof(MessageBodyAttribute)))
					p.SetValue(this, Convert.ChangeType(e.InnerText, p.PropertyType, CultureInfo.InvariantCulture), null);
			}
		}

		internal static TypedMessage Read(Type type, Message message)
		{
			if (type.GetConstructor(new Type[] { typeof(Message) }) != null) return (TypedMessage)Activator.CreateInstance(type, message);
			TypedMessage typed = (TypedMessage)Activator.CreateInstance(type);
			typed.received = message;
			typed.Initialize();
			return typed;
		}

		internal void Write(XmlElement body)
		{
			foreach (PropertyInfo p in GetType().GetProperties())
				if (Attribute.IsDefined(p, typeof(MessageBodyAttribute)))
					Message.Add(body, p.Name, Namespace, Convert.ToString(p.GetValue(this, null), CultureInfo.InvariantCulture));
		}

		// The body as XML.
		public override string ToString()
		{
			XmlElement body = new XmlDocument().CreateElement("Body");
			Write(body);
			return body.InnerXml;
		}
	}
}

namespace System.Serialization
{
	public class XsdGlobalElementAttribute : Attribute { public Type ValueType; }
	public class XsdGlobalElement { }
}
