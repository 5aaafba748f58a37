// Stands in for System.MessageBus.Services.Primitives: the soap.tcp transport under the services and
// channels of MessageBus.cs. A call is one connection: the caller writes a SOAP envelope and shuts its
// sending half, the service answers with one envelope (the reply or a fault) and closes.
using System.Collections;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Transactions;
using System.Xml;

namespace System.MessageBus.Services.Primitives
{
	static class SoapTcp
	{
		internal static byte[] Exchange(string host, int port, byte[] request)
		{
			using (TcpClient client = new TcpClient(host, port))
			{
				NetworkStream stream = client.GetStream();
				stream.Write(request, 0, request.Length);
				client.Client.Shutdown(SocketShutdown.Send);
				return ReadAll(stream);
			}
		}

		internal static byte[] ReadAll(Stream stream)
		{
			MemoryStream all = new MemoryStream();
			stream.CopyTo(all);
			return all.ToArray();
		}

		internal static Message Send(Uri address, Message request)
		{
			Message reply;
			try { reply = new Message(Exchange(address.Host, address.Port, request.Bytes)); }
			catch (SocketException e) { throw new InvalidOperationException("Nothing listens at " + address + ": " + e.Message, e); }
			XmlElement fault = reply.Body["Fault", Message.Soap];
			if (fault != null) throw new InvalidOperationException(address + " refused the call: " + fault["faultstring"].InnerText);
			return reply;
		}
	}

	delegate Message Handler(Message request);

	// Hosts one service at its soap.tcp address; several processes share the address's port by path.
	// Each listener serves its service on a loopback port of its own. The first to bind the shared port
	// routes what arrives there, by path, to the listeners that registered with it, itself included;
	// the others register every second, and so take the port over when its router ends.
	class Listener
	{
		const string Register = "urn:message-bus:register";
		Uri address;
		Type service;
		string ns;
		TcpListener own, router;
		Hashtable routes = Hashtable.Synchronized(new Hashtable());
		Timer timer;

		internal Listener(Uri address, Type service)
		{
			this.address = address;
			this.service = service;
			ns = ((DatagramPortTypeAttribute)Attribute.GetCustomAttribute(service, typeof(DatagramPortTypeAttribute))).Namespace;
			own = Listen(IPAddress.Loopback, 0, new Handler(Dispatch));
			Bind(null);
			timer = new Timer(new TimerCallback(Bind), null, 1000, 1000);
		}

		void Bind(object state)
		{
			if (router != null) return;
			int port = ((IPEndPoint)own.LocalEndpoint).Port;
			try
			{
				router = Listen(IPAddress.Any, address.Port, new Handler(Route));
				routes[address.AbsolutePath] = port;
			}
			catch (SocketException)
			{
				Message registration = new Message(address.ToString(), Register);
				registration.Body.InnerText = port.ToString();
				try { SoapTcp.Exchange("127.0.0.1", address.Port, registration.Bytes); }
				catch (Exception) { } // the router has just ended; the next turn takes its place
			}
		}

		static TcpListener Listen(IPAddress ip, int port, Handler handler)
		{
			TcpListener listener = new TcpListener(ip, port);
			listener.Start();
			Accept(listener, handler);
			return listener;
		}

		static void Accept(TcpListener listener, Handler handler)
		{
			listener.BeginAcceptTcpClient(delegate(IAsyncResult result)
			{
				TcpClient client;
				try { client = listener.EndAcceptTcpClient(result); }
				catch (Exception) { return; } // stopped
				Accept(listener, handler);
				using (client)
				{
					NetworkStream stream = client.GetStream();
					byte[] reply;
					try { reply = handler(new Message(SoapTcp.ReadAll(stream))).Bytes; }
					catch (Exception e) { reply = Message.Fault(e.Message).Bytes; }
					try { stream.Write(reply, 0, reply.Length); }
					catch (IOException) { } // the caller has gone
				}
			}, null);
		}

		Message Route(Message request)
		{
			string path = new Uri(request.To).AbsolutePath;
			if (request.Action == Register)
			{
				routes[path] = int.Parse(request.Body.InnerText);
				return request;
			}
			if (routes[path] == null) throw new InvalidOperationException("No service listens at " + request.To + ".");
			try { return new Message(SoapTcp.Exchange("127.0.0.1", (int)routes[path], request.Bytes)); }
			catch (SocketException)
			{
				routes.Remove(path);
				throw new InvalidOperationException("The service at " + request.To + " has stopped.");
			}
		}

		// A new instance of the service serves each request, chosen by port-type namespace and method name.
		Message Dispatch(Message request)
		{
			foreach (MethodInfo m in service.GetMethods())
				if (request.Action == ns + "/" + m.Name && Attribute.IsDefined(m, typeof(ServiceMethodAttribute)))
				{
					Transaction transaction = request.Transaction;
					TransactedServiceContractAttribute.Check(m, transaction, " takes part only in its caller's transaction, and the request carries none.");
					object[] args = Values.Read(request, m, false, ns);
					object instance = Activator.CreateInstance(service);
					Transaction.Current = Attribute.IsDefined(m, typeof(TransactedServiceAttribute)) ? transaction : null;
					object result;
					try { result = m.Invoke(instance, args); }
					catch (TargetInvocationException e) { throw e.InnerException; }
					finally { Transaction.Current = null; }
					Message reply = new Message(request.To, request.Action + "Response");
					Values.Write(reply, m, true, ns, new object[] { result });
					return reply;
				}
			throw new InvalidOperationException("No service at " + address + " takes " + request.Action + ".");
		}

		internal void Close()
		{
			timer.Dispose();
			own.Stop();
			if (router != null) router.Stop();
		}
	}

	// A typed channel: each call of the channel interface is one request, carrying the ambient transaction.
	class Channel : RealProxy
	{
		Uri address;

		internal Channel(Type type, Uri address) : base(type) { this.address = address; }

		public override IMessage Invoke(IMessage message)
		{
			IMethodCallMessage call = (IMethodCallMessage)message;
			try { return new ReturnMessage(Call((MethodInfo)call.MethodBase, call.Args), null, 0, call.LogicalCallContext, call); }
			catch (Exception e) { return new ReturnMessage(e, call); }
		}

		object Call(MethodInfo m, object[] args)
		{
			string ns = ((PortTypeChannelAttribute)Attribute.GetCustomAttribute(m.DeclaringType, typeof(PortTypeChannelAttribute))).Namespace;
			TransactedServiceContractAttribute.Check(m, Transaction.Current, " must be called within a transaction, and Transaction.Current is not set.");
			Message request = new Message(address.ToString(), ns + "/" + m.Name);
			if (Transaction.Current != null) request.Transaction = Transaction.Current;
			Values.Write(request, m, false, Wrapped(m, ns), args);
			return Values.Read(SoapTcp.Send(address, request), m, true, Wrapped(m.ReturnTypeCustomAttributes, ns))[0];
		}

		static string Wrapped(ICustomAttributeProvider target, string ns)
		{
			object[] wrapped = target.GetCustomAttributes(typeof(WrappedMessageAttribute), false);
			return wrapped.Length > 0 ? ((WrappedMessageAttribute)wrapped[0]).Namespace : ns;
		}
	}

	// How a call's values travel: a TypedMessage as the body; plain values wrapped in one element named
	// after the method, the reply's in <method>Response holding <method>Result.
	static class Values
	{
		internal static void Write(Message message, MethodInfo m, bool reply, string ns, object[] values)
		{
			if (values.Length == 1 && values[0] is TypedMessage)
			{
				((TypedMessage)values[0]).Write(message.Body);
				return;
			}
			ParameterInfo[] parameters = m.GetParameters();
			XmlElement wrapper = Message.Add(message.Body, reply ? m.Name + "Response" : m.Name, ns, null);
			for (int i = 0; i < values.Length; i++)
				Message.Add(wrapper, reply ? m.Name + "Result" : parameters[i].Name, ns, Convert.ToString(values[i], CultureInfo.InvariantCulture));
		}

		internal static object[] Read(Message message, MethodInfo m, bool reply, string ns)
		{
			ParameterInfo[] parameters = reply ? new ParameterInfo[] { m.ReturnParameter } : m.GetParameters();
			object[] values = new object[parameters.Length];
			if (values.Length == 1 && parameters[0].ParameterType.IsSubclassOf(typeof(TypedMessage)))
			{
				values[0] = TypedMessage.Read(parameters[0].ParameterType, message);
				return values;
			}
			XmlElement wrapper = message.Body[reply ? m.Name + "Response" : m.Name, ns];
			if (wrapper == null) throw new InvalidOperationException("The message holds no " + m.Name + (reply ? "Response" : "") + " element of " + ns + ".");
			for (int i = 0; i < values.Length; i++)
				values[i] = Convert.ChangeType(wrapper[reply ? m.Name + "Result" : parameters[i].Name, ns].InnerText, parameters[i].ParameterType, CultureInfo.InvariantCulture);
			return values;
		}
	}
}
