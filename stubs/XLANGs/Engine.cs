// Stand-in for the orchestration engine and its host (Microsoft.XLANGs.Core, Microsoft.XLANGs.RuntimeTypes,
// Microsoft.BizTalk.XLANGs.BTXEngine): a service instance runs its segments on the sender's thread until each
// is blocked or done; messages are routed by port, operation and correlation; a send on a request-response
// operation is the reply to the request that operation received.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Web.Services.Description;
using System.Xml;
using System.Xml.Xsl;
using Microsoft.BizTalk.XLANGs.BTXEngine;
using Microsoft.XLANGs.BaseTypes;
using Microsoft.XLANGs.RuntimeTypes;

namespace Microsoft.XLANGs.Core
{
	public interface IServiceProxy { }
	public interface IStateManager { }
	[Flags] public enum StopConditions { Paused = 1, Completed = 2, Blocked = 4, Initialized = 8, InBreakpoint = 16, OutgoingRqst = 32 }
	public enum ActivityFlags { None, NextActivityPersists }
	public delegate StopConditions SegmentBody(StopConditions stopOn);
	public sealed class UserVariableAttribute : Attribute { public UserVariableAttribute(string name) { } }
	public sealed class CachedObject { public CachedObject(Guid id) { } }

	public sealed class HashHelper
	{
		public static Guid HashServiceType(Type t) { return Hash(t.FullName); }
		public static Guid HashPort(Type t, string port) { return Hash(t.FullName + "/" + port); }
		static Guid Hash(string s) { return new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(s))); }
	}

	public sealed class OperationInfo
	{
		public readonly string Name;
		public readonly OperationFlow Flow;
		public OperationInfo(string name, OperationFlow flow, Type portType, Type request, Type response, Type[] faults, string[] faultNames)
		{
			Name = name;
			Flow = flow;
		}
	}

	public sealed class PortInfo
	{
		public readonly string Name;
		public readonly OperationInfo[] Operations;
		public PortInfo(OperationInfo[] operations, FieldInfo field, Polarity polarity, bool b, Guid id, object binding)
		{
			Operations = operations;
			Name = field.Name;
		}
	}

	// A message on its way to a service, and the reply that goes back to its sender.
	public sealed class Envelope
	{
		internal readonly XMessage Message;
		internal XMessage Reply;
		internal Envelope(XMessage message) { Message = message; }
	}

	// Takes the messages sent on one operation of a port (and, when it follows a correlation, only those whose
	// properties equal the correlation's values) and queues them until the service receives them.
	public sealed class Subscription
	{
		internal readonly PortBase Port;
		internal readonly string Operation;
		internal Correlation Correlation;
		internal readonly Queue Messages = new Queue();
		internal Segment Waiting;

		internal Subscription(PortBase port, string operation)
		{
			Port = port;
			Operation = operation;
		}

		internal bool Matches(string port, string operation, XMessage m)
		{
			return Port.Info.Name == port && Operation == operation && (Correlation == null || Correlation.Matches(m));
		}

		internal void Deliver(Envelope e)
		{
			Messages.Enqueue(e);
			if (Waiting != null) Waiting.Ready = true;
			Waiting = null;
		}
	}

	public sealed class SubscriptionWrapper
	{
		readonly Subscription sub;

		// The activating subscription of a new instance: it holds the message that started the instance.
		public SubscriptionWrapper(Guid id, PortBase port, Service svc)
		{
			sub = new Subscription(port, svc.activation.Operation);
			sub.Messages.Enqueue(svc.activation.Envelope);
		}

		// A subscription of a running instance to one operation of its port.
		public SubscriptionWrapper(int count, Guid id, PortBase port, int operation, Context ctx)
		{
			sub = new Subscription(port, port.Info.Operations[operation].Name);
			ctx._service.subscriptions.Add(sub);
		}

		public Subscription getSubscription(Service svc) { return sub; }

		public void Destroy(Service svc, Context ctx) { svc.subscriptions.Remove(sub); }
	}

	public abstract class CorrelationType
	{
		public abstract PropertyBase[] Properties { get; }
	}

	// A correlation set: its values come from the message of the send that initialises it.
	public sealed class Correlation
	{
		readonly CorrelationType type;
		Hashtable values;

		public Correlation(Service svc, int typeIndex, int subscriptions) { type = svc.CorrelationTypes[typeIndex]; }

		public void AddSubscription(Subscription s, Context ctx) { s.Correlation = this; }

		internal void Initialize(XMessage m)
		{
			values = new Hashtable();
			foreach (PropertyBase p in type.Properties) values[p.GetType()] = m.GetPropertyValue(p.GetType());
		}

		internal bool Matches(XMessage m)
		{
			if (values == null) return false;
			foreach (DictionaryEntry e in values)
				if (!object.Equals(e.Value, m.GetPropertyValue((Type)e.Key))) return false;
			return true;
		}
	}

	public sealed class Segment
	{
		readonly SegmentBody body;
		public int Progress;
		internal bool Ready, Done;

		public Segment(SegmentBody body, int index, int context, int parent) { this.body = body; }

		public void SegmentDone() { Done = true; }

		public void PredecessorDone(Service svc) { Ready = true; }

		internal StopConditions Run()
		{
			Ready = false;
			return body(StopConditions.Blocked | StopConditions.Completed);
		}
	}

	public abstract class Context : IStateManager
	{
		protected internal Service _service;
		public bool PrologueCompleted;
		readonly ArrayList messages = new ArrayList();

		protected Context(Service svc, string name) { _service = svc; }

		public abstract int Index { get; }
		public abstract Segment InitialSegment { get; }
		public abstract Segment FinalSegment { get; }
		public abstract int CompensationSegment { get; }
		public abstract bool OnError();
		public virtual bool CombineParentCommit { get { return false; } }

		// Tracking events name the context they come from.
		public object TrackDataStream { get { return this; } }

		public void RefMessage(XMessage m) { messages.Add(m); }
		public void UnrefMessage(XMessage m) { messages.Remove(m); }
		public void StartContext(Segment segment, Context child) { child.InitialSegment.Ready = true; }
		/// <summary>
		/// Both commit checks only return true and OnCommit does nothing in this stub, so no
		/// instance state is saved; the BizTalk engine instead persists orchestration state to the
		/// MessageBox database at its persistence points.
		/// </summary>
		public bool PrepareToPendingCommit(Segment segment) { return true; }
		public bool CleanupAndPrepareToCommit(Segment segment) { return true; }
		public void OnCommit() { }
		public void Finally() { messages.Clear(); }
	}

	public abstract class ServiceContext : Context
	{
		protected ServiceContext(Service svc, string name) : base(svc, name) { }
	}

	public abstract class ExceptionHandlingContext : Context
	{
		protected ExceptionHandlingContext(Service svc, string name) : base(svc, name) { }
	}

	public abstract class PortBase
	{
		readonly Service service;
		readonly int portInfo;
		readonly Hashtable requests = new Hashtable();

		protected PortBase(int portInfo, IServiceProxy s)
		{
			this.portInfo = portInfo;
			service = s as Service;
		}

		protected PortBase(PortBase p) : this(p.portInfo, p.service) { }

		public abstract PortBase Clone();

		internal PortInfo Info { get { return service.PortInformation[portInfo]; } }

		// False, with the segment waiting on the subscription, while no message has arrived.
		public bool GetMessageId(Subscription sub, Segment segment, Context ctx, out Envelope handle)
		{
			handle = sub.Messages.Count == 0 ? null : (Envelope)sub.Messages.Dequeue();
			if (handle == null) sub.Waiting = segment;
			return handle != null;
		}

		public bool GetMessageId(Subscription sub, Segment segment, Context ctx, out Envelope handle, CachedObject location)
		{
			return GetMessageId(sub, segment, ctx, out handle);
		}

		public void ReceiveMessage(int operation, Envelope handle, XMessage msg, Correlation[] follow, Context ctx, Segment segment)
		{
			msg.CopyFrom(handle.Message);
			requests[operation] = handle;
		}

		public void SendMessage(int operation, XMessage msg, Correlation[] initialize, Correlation[] follow, Context ctx, Segment segment, ActivityFlags flags)
		{
			if (initialize != null)
				foreach (Correlation c in initialize) c.Initialize(msg);
			// This stub can send only the reply to the request last received on the same
			// request-response operation, and any other flow throws NotSupportedException; BizTalk
			// also publishes one-way sends to the MessageBox for routing.
			if (Info.Operations[operation].Flow != OperationFlow.RequestResponse)
				throw new NotSupportedException("the stand-in sends only replies of request-response operations");
			((Envelope)requests[operation]).Reply = msg;
			requests.Remove(operation);
		}

		public void Close(Context ctx, Segment segment) { requests.Clear(); }
	}

	public abstract class Service : IServiceProxy
	{
		public Segment[] _segments;
		protected int _Locks;
		protected Context _rootContext;
		protected IStateManager[] _stateMgrs;
		public readonly BTXEvents Tracker;
		internal Activation activation;
		internal readonly ArrayList subscriptions = new ArrayList();
		internal bool done;

		protected Service(BTXEvents tracker) { Tracker = tracker; }

		public abstract Guid ServiceId { get; }
		protected abstract Guid[] ActivationSubGuids { get; set; }
		protected abstract bool HasActivation { get; }
		public abstract CorrelationType[] CorrelationTypes { get; }
		public abstract Guid[] ConvoySetGuids { get; set; }
		public abstract PortInfo[] PortInformation { get; }
		public abstract Location[] EventLocations { get; }
		public abstract int[][] ProgressLocations { get; }

		public bool IsDebugged { get { return false; } }

		protected void FinalConstruct() { _rootContext.InitialSegment.Ready = true; }

		protected bool PreProgressInc(Segment segment, Context ctx, int progress)
		{
			segment.Progress = progress;
			return true;
		}

		protected bool PostProgressInc(Segment segment, Context ctx, int progress)
		{
			segment.Progress = progress;
			return true;
		}

		protected void ServiceDone(Segment segment, Context ctx)
		{
			done = true;
			subscriptions.Clear();
		}

		// Runs the ready segments until each is blocked or done.
		internal void Run()
		{
			for (bool ran = true; ran; )
			{
				ran = false;
				foreach (Segment s in _segments)
					if (s.Ready && !s.Done)
					{
						ran = true;
						if (s.Run() == StopConditions.Completed) s.Done = true;
					}
			}
		}

		// Runs the map's XSLT over the first input part into the first output part, which stays empty when the
		// map outputs nothing.
		public static void ApplyTransform(Type map, object[] outParts, object[] inParts)
		{
			XslCompiledTransform xslt = new XslCompiledTransform();
			xslt.Load(XmlReader.Create(new StringReader(((TransformBase)Activator.CreateInstance(map)).XmlContent)));
			StringWriter w = new StringWriter();
			// Only the first input part and the first output part are used in this stub, whereas
			// BizTalk also runs maps that have several source or destination messages.
			xslt.Transform(((Part)inParts[0]).doc, null, w);
			Part output = (Part)outParts[0];
			output.doc = null;
			if (w.ToString().Trim().Length > 0) output.LoadFrom(w.ToString());
		}
	}

	internal sealed class Activation
	{
		internal Envelope Envelope;
		internal string Operation;
	}
}

namespace Microsoft.XLANGs.RuntimeTypes
{
	[Flags] public enum Operation { Start = 1, End = 2, Body = 4, Receive = 8, Construct = 16, Send = 32 }

	public sealed class Location
	{
		public readonly string ShapeId;
		public Location(int index, string shapeId, int a, bool isStart) { ShapeId = shapeId; }
	}

	public sealed class EventData
	{
		public readonly Operation Operation;
		public readonly ArrayList Messages = new ArrayList();
		public string PortName;
		public EventData(Operation operation) { Operation = operation; }
	}
}

namespace Microsoft.BizTalk.XLANGs.BTXEngine
{
	using Microsoft.XLANGs.Core;

	public abstract class BTXPortBase : PortBase
	{
		protected BTXPortBase(int portInfo, IServiceProxy s) : base(portInfo, s) { }
		protected BTXPortBase(BTXPortBase p) : base(p) { }
	}

	public abstract class BTXService : Service
	{
		protected BTXService(Guid instanceId, BTXSession session, string name, BTXEvents tracker) : base(tracker)
		{
			if (!HasActivation || ActivationSubGuids != null) return;
			object[] subs = GetType().GetCustomAttributes(typeof(StaticSubscriptionAttribute), false);
			Guid[] ids = new Guid[subs.Length];
			for (int i = 0; i < subs.Length; i++)
				ids[i] = HashHelper.HashPort(GetType(), ((StaticSubscriptionAttribute)subs[i]).PortName + "." + ((StaticSubscriptionAttribute)subs[i]).OperationName);
			ActivationSubGuids = ids;
		}

		protected BTXService(int callIndex, Guid instanceId, BTXService parent, string name) : base(parent.Tracker) { }

		public static void CacheStaticState(Guid serviceId) { }
	}

	// The tracking record: one line per event, "shape-id operation port".
	public sealed class BTXEvents
	{
		public readonly ArrayList Events = new ArrayList();

		public void FireEvent(Location where, EventData what, object context)
		{
			// In this stub events become text lines kept in memory and the context argument is
			// ignored, while BizTalk writes tracking data to its tracking database.
			Events.Add(where.ShapeId + " " + what.Operation + " " + what.PortName);
		}
	}

	public sealed class RoutingFailureException : Exception
	{
		public RoutingFailureException(string message) : base(message) { }
	}

	// The host: deploys assemblies, routes the messages sent to them and returns the replies.
	public sealed class BTXSession
	{
		public readonly BTXEvents Tracker = new BTXEvents();
		readonly ArrayList activations = new ArrayList();
		readonly ArrayList instances = new ArrayList();

		public int RunningInstances { get { return instances.Count; } }

		// Finds the assembly's services (public or not) by their attributes, with their activating subscriptions.
		public void Deploy(Assembly assembly)
		{
			foreach (Type t in assembly.GetTypes())
				if (t.IsDefined(typeof(ServiceAttribute), false))
					foreach (StaticSubscriptionAttribute a in t.GetCustomAttributes(typeof(StaticSubscriptionAttribute), false))
						activations.Add(new object[] { t, a });
		}

		// Sends msg on the operation of the port; runs the instance it reaches until that is blocked or done and
		// returns the reply (null when none was sent).
		public XMessage Send(string port, string operation, XMessage msg)
		{
			msg.Promote();
			Envelope env = new Envelope(msg);
			foreach (Service s in instances)
				foreach (Subscription sub in s.subscriptions)
					if (sub.Matches(port, operation, msg))
					{
						sub.Deliver(env);
						return Run(s, env);
					}
			foreach (object[] a in activations)
			{
				StaticSubscriptionAttribute sa = (StaticSubscriptionAttribute)a[1];
				if (sa.PortName != port || sa.OperationName != operation) continue;
				Service s = (Service)Activator.CreateInstance((Type)a[0], new object[] { Guid.NewGuid(), this, Tracker });
				s.activation = new Activation();
				s.activation.Envelope = env;
				s.activation.Operation = operation;
				instances.Add(s);
				return Run(s, env);
			}
			// In this stub an unrouted message throws at once to the sender; BizTalk instead
			// suspends the message and raises a routing failure report.
			throw new RoutingFailureException("Routing failure: no subscription matches message " + msg.Describe() + " on " + port + " " + operation);
		}

		XMessage Run(Service s, Envelope env)
		{
			s.Run();
			if (s.done) instances.Remove(s);
			return env.Reply;
		}
	}
}
