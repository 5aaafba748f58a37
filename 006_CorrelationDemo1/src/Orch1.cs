/*
 * Runs a two-stage order exchange on one port. A first message on Port_1's Operation_1 starts an
 * instance. The instance replies with a result that carries a fresh order id in the OrderID
 * property and starts a correlation. It then waits for two more correlated messages, answering
 * each one on its own operation. The work is split into two resumable segments: segment0 owns the
 * root context and the activation subscription, and segment1 holds the whole exchange in the child
 * context. Each segment is a switch on its stored progress, so a paused or blocked instance
 * resumes at the step it left.
 */
using System;
using Microsoft.XLANGs.BaseTypes;
using Microsoft.XLANGs.Core;

namespace CorrelationDemo1
{
    /// <summary>
    /// Service type whose static tables describe its port, correlation, tracking locations and
    /// progress map. Its two segments hand control to each other through the shared _stateMgrs and
    /// _segments arrays. The StaticSubscription attribute ties activation to Operation_1 of Port_1,
    /// which matches the first receive in segment1 and HasActivation returning true.
    /// </summary>
    [Serializable]
    [BPELExportable(false)]
    [Microsoft.XLANGs.BaseTypes.ServicePortsAttribute(new Microsoft.XLANGs.BaseTypes.EXLangSParameter[] { Microsoft.XLANGs.BaseTypes.EXLangSParameter.ePort | Microsoft.XLANGs.BaseTypes.EXLangSParameter.eImplements }, new System.Type[] { typeof(PortType_2) }, new string[] { "Port_1" }, new System.Type[] { null })]
    [Microsoft.XLANGs.BaseTypes.ServiceAttribute(Microsoft.XLANGs.BaseTypes.EXLangSAccess.eInternal, Microsoft.XLANGs.BaseTypes.EXLangSServiceInfo.eNone)]
    [Microsoft.XLANGs.BaseTypes.StaticSubscriptionAttribute(0, "Port_1", "Operation_1", -1, -1, true)]
    internal sealed class Orch1 : global::Microsoft.BizTalk.XLANGs.BTXEngine.BTXService
    {
        // The single port, implemented by this service; it is created in segment0 case 0 and set
        // to null after the final send in segment1.
        [Microsoft.XLANGs.BaseTypes.LogicalBinding]
        [Microsoft.XLANGs.BaseTypes.PortAttribute(Microsoft.XLANGs.BaseTypes.EXLangSParameter.eImplements)]
        [Microsoft.XLANGs.Core.UserVariableAttribute("Port_1")]
        internal PortType_2 Port_1;
        // One entry for Port_1, built in the static constructor with all three operations, and
        // read by PortInformation, PortsInformation and StaticSubscriptionsInformation.
        public static Microsoft.XLANGs.Core.PortInfo[] _portInfo;
        // Step map for segment0: five entries, one for each case 0 to 4 of its switch.
        public static int[] __progressLocation0;
        // Step map for segment1: thirty-six entries, one for each case 0 to 35. The values stay
        // within 0 to 19, the index range of __eventLocations.
        public static int[] __progressLocation1;
        // Both step maps in segment order, so index 0 belongs to segment0 and index 1 to segment1,
        // returned by ProgressLocations.
        public static int[][] __progressLocations;

        public static readonly EXLangSAccess __access = EXLangSAccess.eInternal;
        public static readonly bool __execable = false;

        [NonSerialized]
        private static Guid _serviceId;
        [NonSerialized]
        private static Guid[] _activationSubIds;
        // Twenty tracking locations, indexed 0 to 19 in segment1's FireEvent calls; the tracking
        // steps take them in order, so adding a step means adding entries here and in
        // __progressLocation1.
        public static Microsoft.XLANGs.RuntimeTypes.Location[] __eventLocations;
        // Holds one correlation type, CorrelationType_1, and is returned by CorrelationTypes.
        private static Microsoft.XLANGs.Core.CorrelationType[] _correlationTypes;
        [NonSerialized]
        private static Guid[] _convoySetIds;
        // Shared event descriptions for the start markers and the body end; end-of-receive,
        // construct and send events are built per step instead, so they can carry their messages.
        public static Microsoft.XLANGs.RuntimeTypes.EventData[] __eventData;
        [NonSerialized]
        private static Microsoft.XLANGs.Core.CachedObject[] _locations;


        [Microsoft.XLANGs.BaseTypes.CallCompensationAttribute(Microsoft.XLANGs.BaseTypes.EXLangSCallCompensationInfo.eNone, new string[] { }, new string[] { })]
        public static void __bodyProxy()
        {
        }

        // Static view of _serviceId; ServiceId forwards to it.
        public static
        System.Guid UUID { get { return _serviceId; } }

        public override
        System.Guid ServiceId { get { return UUID; } }


        // Plain pass-through to _activationSubIds; segment0 reads index 0 when it subscribes for
        // the activating message.
        protected override System.Guid[] ActivationSubGuids
        {
            get
            {
                return _activationSubIds;
            }
            set
            {
                _activationSubIds = value;
            }
        }

        // Always true: this service is started by an incoming message rather than only by a
        // caller.
        protected override bool HasActivation
        {
            get
            {
                return true;
            }
        }

        ///<summary>
        ///Execute the static constructor to 
        ///initialize static data
        ///</summary>
        static Orch1()
        {
            // The service id is hashed from the type and does not depend on any field set later in
            // this constructor.
            _serviceId = HashHelper.HashServiceType( typeof(Orch1) );
            _correlationTypes = new Microsoft.XLANGs.Core.CorrelationType[1] { new CorrelationType_1() };

            // Port_1 is found by reflection as a non-public instance field, so renaming or
            // changing the access of that field breaks this lookup. The operation order here (1,
            // 2, 3) lines up with the operation indexes 0, 1 and 2 used by ReceiveMessage and
            // SendMessage.
            _portInfo = new Microsoft.XLANGs.Core.PortInfo[] { new Microsoft.XLANGs.Core.PortInfo(new Microsoft.XLANGs.Core.OperationInfo[] { PortType_2.Operation_1, PortType_2.Operation_2, PortType_2.Operation_3 },typeof(Orch1).GetField("Port_1", (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)), Microsoft.XLANGs.BaseTypes.Polarity.implements, false, HashHelper.HashPort(typeof(Orch1), "Port_1"), null) };
            __eventLocations = new Microsoft.XLANGs.RuntimeTypes.Location[] { new Microsoft.XLANGs.RuntimeTypes.Location(0,"00000000-0000-0000-0000-000000000000",1,true), new Microsoft.XLANGs.RuntimeTypes.Location(1,"4b129c46-9a30-45ba-b238-7e497fdec491",1,true), new Microsoft.XLANGs.RuntimeTypes.Location(2,"4b129c46-9a30-45ba-b238-7e497fdec491",1,false), new Microsoft.XLANGs.RuntimeTypes.Location(3,"61cde551-62cf-4646-b44e-12f30c85f4e4",1,true), new Microsoft.XLANGs.RuntimeTypes.Location(4,"61cde551-62cf-4646-b44e-12f30c85f4e4",1,false), new Microsoft.XLANGs.RuntimeTypes.Location(5,"61c9c06f-4d2a-463e-bcac-c0fb9ffffb80",1,true), new Microsoft.XLANGs.RuntimeTypes.Location(6,"61c9c06f-4d2a-463e-bcac-c0fb9ffffb80",1,false), new Microsoft.XLANGs.RuntimeTypes.Location(7,"552721f8-5f54-4a89-9dee-8587026875fc",1,true), new Microsoft.XLANGs.RuntimeTypes.Location(8,"552721f8-5f54-4a89-9dee-8587026875fc",1,false), new Microsoft.XLANGs.RuntimeTypes.Location(9,"687b7908-ad4c-4607-ad43-a3741e42d026",1,true), new Microsoft.XLANGs.RuntimeTypes.Location(10,"687b7908-ad4c-4607-ad43-a3741e42d026",1,false), new Microsoft.XLANGs.RuntimeTypes.Location(11,"efa3f98e-7ebc-42dd-9cf5-415ee7392462",1,true), new Microsoft.XLANGs.RuntimeTypes.Location(12,"efa3f98e-7ebc-42dd-9cf5-415ee7392462",1,false), new Microsoft.XLANGs.RuntimeTypes.Location(13,"8ba55871-df76-4d69-9f8e-9c93e309c073",1,true), new Microsoft.XLANGs.RuntimeTypes.Location(14,"8ba55871-df76-4d69-9f8e-9c93e309c073",1,false), new Microsoft.XLANGs.RuntimeTypes.Location(15,"5be784e3-c2c4-415a-b74a-721feb917e7a",1,true), new Microsoft.XLANGs.RuntimeTypes.Location(16,"5be784e3-c2c4-415a-b74a-721feb917e7a",1,false), new Microsoft.XLANGs.RuntimeTypes.Location(17,"5c43ccc6-19b5-4ce7-92a5-f7e3c60320f3",1,true), new Microsoft.XLANGs.RuntimeTypes.Location(18,"5c43ccc6-19b5-4ce7-92a5-f7e3c60320f3",1,false), new Microsoft.XLANGs.RuntimeTypes.Location(19,"00000000-0000-0000-0000-000000000000",1,false) };
            __eventData = new Microsoft.XLANGs.RuntimeTypes.EventData[] { new Microsoft.XLANGs.RuntimeTypes.EventData(Microsoft.XLANGs.RuntimeTypes.Operation.Start | Microsoft.XLANGs.RuntimeTypes.Operation.Body), new Microsoft.XLANGs.RuntimeTypes.EventData(Microsoft.XLANGs.RuntimeTypes.Operation.Start | Microsoft.XLANGs.RuntimeTypes.Operation.Receive), new Microsoft.XLANGs.RuntimeTypes.EventData(Microsoft.XLANGs.RuntimeTypes.Operation.Start | Microsoft.XLANGs.RuntimeTypes.Operation.Construct), new Microsoft.XLANGs.RuntimeTypes.EventData(Microsoft.XLANGs.RuntimeTypes.Operation.Start | Microsoft.XLANGs.RuntimeTypes.Operation.Send), new Microsoft.XLANGs.RuntimeTypes.EventData(Microsoft.XLANGs.RuntimeTypes.Operation.End | Microsoft.XLANGs.RuntimeTypes.Operation.Body) };
            // Five entries for segment0's cases 0 to 4; cases 3 and 4 point at location 19, the
            // same location used for the body-end event in segment1.
            __progressLocation0 = new int[5] { 0, 0, 0, 19, 19 };
            __progressLocation1 = new int[36] { 0, 0, 1, 1, 2, 3, 3, 4, 5, 5, 5, 6, 7, 7, 8, 9, 9, 10, 11, 11, 11, 12, 13, 13, 14, 15, 15, 16, 17, 17, 17, 18, 19, 19, 19, 19 };
            // The outer index must match each Segment's index set in ConstructorHelper.
            __progressLocations = new System.Int32[][] { __progressLocation0, __progressLocation1 };
            _locations = new Microsoft.XLANGs.Core.CachedObject[] { new Microsoft.XLANGs.Core.CachedObject(new global::System.Guid("{2319390C-DDA8-4E9F-9AA6-076843F5B496}")), new Microsoft.XLANGs.Core.CachedObject(new global::System.Guid("{04918693-C2EA-4E0B-8539-D0292FC60CA2}")) };
            // Called last, once every static table above has been built.
            global::Microsoft.BizTalk.XLANGs.BTXEngine.BTXService.CacheStaticState(_serviceId);
        }

        // Shared by both constructors. It builds segment0 and segment1 with indexes 0 and 1 and
        // makes the root context. It leaves _stateMgrs[1] empty: segment0 case 1 fills it with the
        // child context before segment1 can run.
        private void ConstructorHelper()
        {
            _segments = new Microsoft.XLANGs.Core.Segment[2] { new Microsoft.XLANGs.Core.Segment(segment0, 0, 0, 0), new Microsoft.XLANGs.Core.Segment(segment1, 1, 1, 1) };
            _Locks = 0;
            _rootContext = new __Orch1_root_0(this);
            _stateMgrs = new global::Microsoft.XLANGs.Core.IStateManager[2];
            _stateMgrs[0] = _rootContext;
            FinalConstruct();
        }


        // Stays false here; nothing shown in this type sets it.
        internal bool IsExeced = false;

        // Top-level instance created with a session and a tracker; both constructors finish with
        // the same ConstructorHelper call.
        public Orch1(
            Guid instanceId,
            Microsoft.BizTalk.XLANGs.BTXEngine.BTXSession session,
            Microsoft.BizTalk.XLANGs.BTXEngine.BTXEvents tracker)
            : base(instanceId, session, "Orch1", tracker)
        {
            ConstructorHelper();
        }

        // Instance created under a parent service at a given call index.
        public Orch1(
            int callIndex,
            Guid instanceId,
            Microsoft.BizTalk.XLANGs.BTXEngine.BTXService parent)
            : base(callIndex, instanceId, parent, "Orch1")
        {
            ConstructorHelper();
        }

        public
        override
        Microsoft.XLANGs.Core.CorrelationType[] CorrelationTypes
        {
            get
            {
                return _correlationTypes;
            }
        }

        public override
        System.Guid[] ConvoySetGuids
        {
            get
            {
                return _convoySetIds;
            }
            set
            {
                _convoySetIds = value;
            }
        }

        // Null, meaning this service declares no convoy sets statically.
        public static
        object[] StaticConvoySetInformation
        {
            get
            {
                return null;
            }
        }

        public override
        Microsoft.XLANGs.Core.PortInfo[] PortInformation
        {
            get
            {
                return _portInfo;
            }
        }

        // Builds a new map on each call, keyed by port name; with one port the result always has
        // one entry, for Port_1.
        public static
        System.Collections.Hashtable PortsInformation
        {
            get
            {
                System.Collections.Hashtable _tmpMap = new System.Collections.Hashtable();
                _tmpMap[_portInfo[0].Name] = _portInfo[0];
                return _tmpMap;
            }
        }

        // Empty: this service invokes no other services.
        public static
        System.Type[] InvokedServicesTypes
        {
            get
            {
                return new System.Type[0]
                {
                };
            }
        }

        public static
        System.Type[] CalledServicesTypes
        {
            get
            {
                return new System.Type[0]
                {
                };
            }
        }

        public static
        System.Type[] ExecedServicesTypes
        {
            get
            {
                return new System.Type[0]
                {
                };
            }
        }



        // One activation entry for Port_1, matching the StaticSubscription attribute on the class.
        public static
        object[] StaticSubscriptionsInformation
        {
            get
            {
                return new object[]
                {
                    new object[] { _portInfo[0], 0, null, -1, true }
                };
            }
        }

        public override
        Microsoft.XLANGs.RuntimeTypes.Location[] EventLocations
        {
            get
            {
                return __eventLocations;
            }
        }

        public override
        System.Int32[][] ProgressLocations
        {
            get
            {
                return __progressLocations;
            }
        }


        // Root segment. It sets up the port and the activation subscription, creates the child
        // context and starts it, then returns Blocked. Once segment1 reports it is done, the
        // segment resumes at case 3 to commit and end the service.
        public Microsoft.XLANGs.Core.StopConditions segment0(StopConditions stopOn)
        {
            Segment segment = _segments[0];
            Context context = (Context)_stateMgrs[0];
            // Before case 1 runs, _stateMgrs[1] is still null; casting null succeeds, and _ctx1 is
            // reassigned in case 1 before any use.
            __Orch1_1 _ctx1 = ((__Orch1_1)_stateMgrs[1]);
            __Orch1_root_0 _ctx0 = ((__Orch1_root_0)_stateMgrs[0]);

            switch (segment.Progress)
            {
                case 0:
                    // The port is created here rather than in a constructor, so its state belongs
                    // to this instance's first run.
                    this.Port_1 = new PortType_2(0, this);
                    context.PrologueCompleted = true;
                    // Wraps the first activation subscription id; segment1 case 3 reads through
                    // this wrapper and then destroys it.
                    _ctx0.__subWrapper0 = new SubscriptionWrapper(ActivationSubGuids[0], this.Port_1, this);
                    if (!PostProgressInc(segment, context, 1))
                        return StopConditions.Paused;
                    // A caller that only wants initialization gets Initialized back with progress
                    // already at 1, so the next call resumes at case 1.
                    if (StopConditions.Initialized == (stopOn & StopConditions.Initialized))
                        return StopConditions.Initialized;
                    goto case 1;

                case 1:
                    // The child context is stored in slot 1 so that segment1, which reads
                    // _stateMgrs[1], finds it.
                    _ctx1 = new __Orch1_1(this);
                    _stateMgrs[1] = _ctx1;
                    if (!PostProgressInc(segment, context, 2))
                        return StopConditions.Paused;
                    goto case 2;

                case 2:
                    _ctx0.StartContext(segment, _ctx1);
                    if (!PostProgressInc(segment, context, 3))
                        return StopConditions.Paused;
                    // Progress was already moved to 3 before returning Blocked, so resuming skips
                    // the startup steps and goes straight to the commit check.
                    return StopConditions.Blocked;


                case 3:
                    // Keeps returning Blocked until the root context agrees to commit, which
                    // follows segment1 calling PredecessorDone on this segment.
                    if (!_ctx0.CleanupAndPrepareToCommit(segment))
                        return StopConditions.Blocked;
                    if (!PostProgressInc(segment, context, 4))
                        return StopConditions.Paused;
                    goto case 4;

                case 4:
                    // Runs the child context's Finally before the service is marked done and the
                    // root commits.
                    _ctx1.Finally();
                    ServiceDone(segment, (Context)_stateMgrs[0]);
                    _ctx0.OnCommit();
                    break;
            }
            return StopConditions.Completed;
        }

        // Child segment holding the whole exchange. Most steps follow the same pattern: advance
        // progress with PreProgressInc before the work, or with PostProgressInc after it. A false
        // result returns Paused, and a resume re-enters the switch at the stored step. Receive
        // steps return Blocked while no message is available, leaving progress unchanged so the
        // same receive runs again.
        public Microsoft.XLANGs.Core.StopConditions segment1(StopConditions stopOn)
        {
            Microsoft.XLANGs.Core.Envelope handle = null;
            Segment segment = _segments[1];
            Context context = (Context)_stateMgrs[1];
            __Orch1_1 _ctx1 = ((__Orch1_1)_stateMgrs[1]);
            __Orch1_root_0 _ctx0 = ((__Orch1_root_0)_stateMgrs[0]);

            switch (segment.Progress)
            {
                case 0:
                    // new Guid() is the all-zero Guid; the real order id is assigned when the
                    // first result is built in case 6.
                    _ctx1.__NewOrderID = new Guid();

                    context.PrologueCompleted = true;
                    if (!PostProgressInc(segment, context, 1))
                        return StopConditions.Paused;
                    goto case 1;

                case 1:
                    if (!PreProgressInc(segment, context, 2))
                        return StopConditions.Paused;
                    // Start event for the body, using shared event 0 at location 0.
                    Tracker.FireEvent(__eventLocations[0], __eventData[0], ((Context)_stateMgrs[1]).TrackDataStream);

                    if (IsDebugged)
                        return StopConditions.InBreakpoint;
                    goto case 2;

                case 2:
                    if (!PreProgressInc(segment, context, 3))
                        return StopConditions.Paused;
                    // Start-of-receive marker, recorded before the receive itself.
                    Tracker.FireEvent(__eventLocations[1], __eventData[1], ((Context)_stateMgrs[1]).TrackDataStream);

                    if (IsDebugged)
                        return StopConditions.InBreakpoint;
                    goto case 3;

                case 3:

                    // Asks for the activating message through the subscription held by the root
                    // context; with none available the step stays at 3 and returns Blocked.
                    if (!this.Port_1.GetMessageId(_ctx0.__subWrapper0.getSubscription(this), segment, context, out handle))
                        return StopConditions.Blocked;
                    // The activation subscription is used once, so it is destroyed and cleared
                    // right after a message is obtained.
                    if (_ctx0 != null && _ctx0.__subWrapper0 != null)
                    {
                        _ctx0.__subWrapper0.Destroy(this, context);
                        _ctx0.__subWrapper0 = null;
                    }
                    // If this step is re-entered, a message left from the earlier attempt is
                    // released before a new one takes its place, so reference counts stay
                    // balanced.
                    if (_ctx1.__Message_1 != null)
                        context.UnrefMessage(_ctx1.__Message_1);
                    _ctx1.__Message_1 = new __messagetype_CorrelationDemo1_OrderRequest("Message_1", _ctx1);
                    context.RefMessage(_ctx1.__Message_1);
                    // Operation index 0 is the first operation in _portInfo, which is the
                    // activation operation.
                    Port_1.ReceiveMessage(0, handle, _ctx1.__Message_1, null, (Context)_stateMgrs[1], segment);
                    if (!PostProgressInc(segment, context, 4))
                        return StopConditions.Paused;
                    goto case 4;

                case 4:
                    if (!PreProgressInc(segment, context, 5))
                        return StopConditions.Paused;
                    // End-of-receive event built per step so that it can carry the message
                    // received and the port name.
                    Microsoft.XLANGs.RuntimeTypes.EventData _EventData0 = new Microsoft.XLANGs.RuntimeTypes.EventData(Microsoft.XLANGs.RuntimeTypes.Operation.End | Microsoft.XLANGs.RuntimeTypes.Operation.Receive);
                    _EventData0.Messages.Add(_ctx1.__Message_1);
                    _EventData0.PortName = "Port_1";
                    Tracker.FireEvent(__eventLocations[2], _EventData0, ((Context)_stateMgrs[1]).TrackDataStream);

                    if (IsDebugged)
                        return StopConditions.InBreakpoint;
                    goto case 5;

                case 5:
                    if (!PreProgressInc(segment, context, 6))
                        return StopConditions.Paused;
                    Tracker.FireEvent(__eventLocations[3], __eventData[2], ((Context)_stateMgrs[1]).TrackDataStream);

                    if (IsDebugged)
                        return StopConditions.InBreakpoint;
                    goto case 6;

                case 6:


                    // The result is built by Map1 from Message_1 and then stamped with a new Guid
                    // in the OrderID property. For example, a new id of 3f2a… is written as its
                    // string form, and later steps keep Message_2, whose ProductID is reused.
                    __messagetype_CorrelationDemo1_OrderResult message_ctorResult = new __messagetype_CorrelationDemo1_OrderResult("Message_2", _ctx1);
                    ApplyTransform(typeof(CorrelationDemo1.Map1), new object[] { message_ctorResult.part }, new object[] { _ctx1.__Message_1.part });
                    // Overwrites the empty Guid set in case 0; each run of this step yields a
                    // different id.
                    _ctx1.__NewOrderID = Guid.NewGuid();
                    message_ctorResult.SetPropertyValue(typeof(global::CorrelationDemo1.OrderID), _ctx1.__NewOrderID.ToString());
                    if (_ctx1.__Message_2 != null)
                        context.UnrefMessage(_ctx1.__Message_2);
                    _ctx1.__Message_2 = message_ctorResult;
                    context.RefMessage(_ctx1.__Message_2);
                    // Marks Message_2 as complete before it is sent in case 10.
                    _ctx1.__Message_2.ConstructionCompleteEvent();
                    if (!PostProgressInc(segment, context, 7))
                        return StopConditions.Paused;
                    goto case 7;


                case 7:
                    if (!PreProgressInc(segment, context, 8))
                        return StopConditions.Paused;
                    Microsoft.XLANGs.RuntimeTypes.EventData _EventData1 = new Microsoft.XLANGs.RuntimeTypes.EventData(Microsoft.XLANGs.RuntimeTypes.Operation.End | Microsoft.XLANGs.RuntimeTypes.Operation.Construct);
                    _EventData1.Messages.Add(_ctx1.__Message_2);
                    // The construct event lists the new message first and its source second.
                    _EventData1.Messages.Add(_ctx1.__Message_1);
                    Tracker.FireEvent(__eventLocations[4], _EventData1, ((Context)_stateMgrs[1]).TrackDataStream);

                    // Message_1 is not read again after Message_2 is built, so it is released
                    // here. Message_2 is kept until case 26 because both later results copy its
                    // ProductID.
                    if (_ctx1 != null && _ctx1.__Message_1 != null) {
                     _ctx1.UnrefMessage(_ctx1.__Message_1);
                     _ctx1.__Message_1 = null;
                    }

                    if (IsDebugged)
                        return StopConditions.InBreakpoint;
                    goto case 8;

                case 8:
                    if (!PreProgressInc(segment, context, 9))
                        return StopConditions.Paused;
                    Tracker.FireEvent(__eventLocations[5], __eventData[3], ((Context)_stateMgrs[1]).TrackDataStream);

                    // Two subscriptions on Port_1, for operation indexes 1 and 2, are set up
                    // against the root context; each one is consumed by one of the later receives.
                    _ctx1.__subWrapper1 = new SubscriptionWrapper(1, Guid.Empty, this.Port_1, 1, _ctx0);
                    _ctx1.__subWrapper2 = new SubscriptionWrapper(1, Guid.Empty, this.Port_1, 2, _ctx0);

                    // The correlation takes both subscriptions before the send in case 10, so the
                    // follow-up messages can be matched once the send starts the correlation.
                    _ctx1.__Correlation_1 = new global::Microsoft.XLANGs.Core.Correlation(this, 0, 2);
                    _ctx1.__Correlation_1.AddSubscription(_ctx1.__subWrapper1.getSubscription(this), _ctx1);
                    _ctx1.__Correlation_1.AddSubscription(_ctx1.__subWrapper2.getSubscription(this), _ctx1);
                    if (IsDebugged)
                        return StopConditions.InBreakpoint;
                    goto case 9;

                case 9:
                    // The pending commit must succeed before the send; otherwise the step returns
                    // Blocked and is tried again.
                    if (!_ctx1.PrepareToPendingCommit(segment))
                        return StopConditions.Blocked;
                    if (!PostProgressInc(segment, context, 10))
                        return StopConditions.Paused;
                    goto case 10;

                case 10:
                    if (!PreProgressInc(segment, context, 11))
                        return StopConditions.Paused;


                    // Sends Message_2 on operation 0 and passes Correlation_1 along, which ties
                    // the outgoing result to the two waiting subscriptions.
                    Port_1.SendMessage(0,

                    _ctx1.__Message_2,
                     new Microsoft.XLANGs.Core.Correlation[] { _ctx1.__Correlation_1 },
                    null, _ctx1, segment, Microsoft.XLANGs.Core.ActivityFlags.None);
                    // A caller asking to stop on outgoing requests gets control back right after
                    // the send; progress is already 11, so the send is not repeated.
                    if (StopConditions.OutgoingRqst == (stopOn & StopConditions.OutgoingRqst))
                        return StopConditions.OutgoingRqst;
                    goto case 11;

                case 11:
                    if (!PreProgressInc(segment, context, 12))
                        return StopConditions.Paused;
                    Microsoft.XLANGs.RuntimeTypes.EventData _EventData2 = new Microsoft.XLANGs.RuntimeTypes.EventData(Microsoft.XLANGs.RuntimeTypes.Operation.End | Microsoft.XLANGs.RuntimeTypes.Operation.Send);
                    _EventData2.Messages.Add(_ctx1.__Message_2);
                    _EventData2.PortName = "Port_1";
                    Tracker.FireEvent(__eventLocations[6], _EventData2, ((Context)_stateMgrs[1]).TrackDataStream);

                    if (IsDebugged)
                        return StopConditions.InBreakpoint;
                    goto case 12;

                case 12:
                    if (!PreProgressInc(segment, context, 13))
                        return StopConditions.Paused;
                    // Start-of-receive marker for the first correlated message.
                    Tracker.FireEvent(__eventLocations[7], __eventData[1], ((Context)_stateMgrs[1]).TrackDataStream);

                    if (IsDebugged)
                        return StopConditions.InBreakpoint;
                    goto case 13;

                case 13:

                    // Waits on the first correlated subscription with the first cached object;
                    // returns Blocked until a matching message arrives.
                    if (!this.Port_1.GetMessageId(_ctx1.__subWrapper1.getSubscription(this), segment, context, out handle, _locations[0]))
                        return StopConditions.Blocked;
                    // This subscription is used once, so it is destroyed and cleared after use.
                    if (_ctx1 != null && _ctx1.__subWrapper1 != null)
                    {
                        _ctx1.__subWrapper1.Destroy(this, context);
                        _ctx1.__subWrapper1 = null;
                    }
                    if (_ctx1.__Message_3 != null)
                        context.UnrefMessage(_ctx1.__Message_3);
                    _ctx1.__Message_3 = new __messagetype_CorrelationDemo1_OrderProcess("Message_3", _ctx1);
                    context.RefMessage(_ctx1.__Message_3);
                    // Operation index 1 is the second operation of Port_1.
                    Port_1.ReceiveMessage(1, handle, _ctx1.__Message_3, null, (Context)_stateMgrs[1], segment);
                    if (!PostProgressInc(segment, context, 14))
                        return StopConditions.Paused;
                    goto case 14;


                case 14:
                    if (!PreProgressInc(segment, context, 15))
                        return StopConditions.Paused;
                    Microsoft.XLANGs.RuntimeTypes.EventData _EventData3 = new Microsoft.XLANGs.RuntimeTypes.EventData(Microsoft.XLANGs.RuntimeTypes.Operation.End | Microsoft.XLANGs.RuntimeTypes.Operation.Receive);
                    _EventData3.Messages.Add(_ctx1.__Message_3);
                    _EventData3.PortName = "Port_1";
                    Tracker.FireEvent(__eventLocations[8], _EventData3, ((Context)_stateMgrs[1]).TrackDataStream);

                    if (IsDebugged)
                        return StopConditions.InBreakpoint;
                    goto case 15;

                case 15:
                    if (!PreProgressInc(segment, context, 16))
                        return StopConditions.Paused;
                    Tracker.FireEvent(__eventLocations[9], __eventData[2], ((Context)_stateMgrs[1]).TrackDataStream);

                    if (IsDebugged)
                        return StopConditions.InBreakpoint;
                    goto case 16;

                case 16:
                    __messagetype_CorrelationDemo1_OrderResult message_ctorResult_2 = new __messagetype_CorrelationDemo1_OrderResult("Message_4", _ctx1);
                    // Map2 builds the second result from Message_3.
                    ApplyTransform(typeof(CorrelationDemo1.Map2), new object[] { message_ctorResult_2.part }, new object[] { _ctx1.__Message_3.part });
                    // ProductID is copied from Message_2 after the map runs, so the value from the
                    // first result replaces whatever the map wrote into that field.
                    message_ctorResult_2.part.SetDistinguishedField("ProductID", _ctx1.__Message_2.part.GetDistinguishedField("ProductID"));
                    if (_ctx1.__Message_4 != null)
                        context.UnrefMessage(_ctx1.__Message_4);
                    _ctx1.__Message_4 = message_ctorResult_2;
                    context.RefMessage(_ctx1.__Message_4);
                    _ctx1.__Message_4.ConstructionCompleteEvent();
                    if (!PostProgressInc(segment, context, 17))
                        return StopConditions.Paused;
                    goto case 17;


                case 17:
                    if (!PreProgressInc(segment, context, 18))
                        return StopConditions.Paused;
                    Microsoft.XLANGs.RuntimeTypes.EventData _EventData4 = new Microsoft.XLANGs.RuntimeTypes.EventData(Microsoft.XLANGs.RuntimeTypes.Operation.End | Microsoft.XLANGs.RuntimeTypes.Operation.Construct);
                    _EventData4.Messages.Add(_ctx1.__Message_4);
                    _EventData4.Messages.Add(_ctx1.__Message_3);
                    Tracker.FireEvent(__eventLocations[10], _EventData4, ((Context)_stateMgrs[1]).TrackDataStream);

                    // Message_3 is not needed once Message_4 is built and tracked, so it is
                    // released here.
                    if (_ctx1 != null && _ctx1.__Message_3 != null) {
                     _ctx1.UnrefMessage(_ctx1.__Message_3);
                     _ctx1.__Message_3 = null;
                    }

                    if (IsDebugged)
                        return StopConditions.InBreakpoint;
                    goto case 18;

                case 18:
                    if (!PreProgressInc(segment, context, 19))
                        return StopConditions.Paused;
                    Tracker.FireEvent(__eventLocations[11], __eventData[3], ((Context)_stateMgrs[1]).TrackDataStream);

                    if (IsDebugged)
                        return StopConditions.InBreakpoint;
                    goto case 19;

                case 19:
                    // Same pending-commit gate as before the first send.
                    if (!_ctx1.PrepareToPendingCommit(segment))
                        return StopConditions.Blocked;
                    if (!PostProgressInc(segment, context, 20))
                        return StopConditions.Paused;
                    goto case 20;

                case 20:
                    if (!PreProgressInc(segment, context, 21))
                        return StopConditions.Paused;


                    // Sends Message_4 on operation 1 with no correlation, because the correlation
                    // was already started by the first send.
                    Port_1.SendMessage(1,

                    _ctx1.__Message_4,
                    null,
                    null, _ctx1, segment, Microsoft.XLANGs.Core.ActivityFlags.None);
                    if (StopConditions.OutgoingRqst == (stopOn & StopConditions.OutgoingRqst))
                        return StopConditions.OutgoingRqst;
                    goto case 21;

                case 21:
                    if (!PreProgressInc(segment, context, 22))
                        return StopConditions.Paused;
                    Microsoft.XLANGs.RuntimeTypes.EventData _EventData5 = new Microsoft.XLANGs.RuntimeTypes.EventData(Microsoft.XLANGs.RuntimeTypes.Operation.End | Microsoft.XLANGs.RuntimeTypes.Operation.Send);
                    _EventData5.Messages.Add(_ctx1.__Message_4);
                    _EventData5.PortName = "Port_1";
                    Tracker.FireEvent(__eventLocations[12], _EventData5, ((Context)_stateMgrs[1]).TrackDataStream);

                    // Message_4 is released only after its send event is tracked, since that event
                    // still refers to it.
                    if (_ctx1 != null && _ctx1.__Message_4 != null) {
                     _ctx1.UnrefMessage(_ctx1.__Message_4);
                     _ctx1.__Message_4 = null;
                    }

                    if (IsDebugged)
                        return StopConditions.InBreakpoint;
                    goto case 22;

                case 22:
                    if (!PreProgressInc(segment, context, 23))
                        return StopConditions.Paused;
                    Tracker.FireEvent(__eventLocations[13], __eventData[1], ((Context)_stateMgrs[1]).TrackDataStream);

                    if (IsDebugged)
                        return StopConditions.InBreakpoint;
                    goto case 23;

                case 23:

                    // Waits on the second correlated subscription with the second cached object.
                    if (!this.Port_1.GetMessageId(_ctx1.__subWrapper2.getSubscription(this), segment, context, out handle, _locations[1]))
                        return StopConditions.Blocked;
                    if (_ctx1 != null && _ctx1.__subWrapper2 != null)
                    {
                        _ctx1.__subWrapper2.Destroy(this, context);
                        _ctx1.__subWrapper2 = null;
                    }
                    if (_ctx1.__Message_5 != null)
                        context.UnrefMessage(_ctx1.__Message_5);
                    _ctx1.__Message_5 = new __messagetype_CorrelationDemo1_OrderProcess("Message_5", _ctx1);
                    context.RefMessage(_ctx1.__Message_5);
                    Port_1.ReceiveMessage(2, handle, _ctx1.__Message_5, null, (Context)_stateMgrs[1], segment);

                    // Both correlated subscriptions have been consumed at this point, so the
                    // correlation is dropped.
                    if (_ctx1 != null && _ctx1.__Correlation_1 != null) {
                      _ctx1.__Correlation_1 = null;
                    }

                    if (!PostProgressInc(segment, context, 24))
                        return StopConditions.Paused;
                    goto case 24;


                case 24:
                    if (!PreProgressInc(segment, context, 25))
                        return StopConditions.Paused;
                    Microsoft.XLANGs.RuntimeTypes.EventData _EventData6 = new Microsoft.XLANGs.RuntimeTypes.EventData(Microsoft.XLANGs.RuntimeTypes.Operation.End | Microsoft.XLANGs.RuntimeTypes.Operation.Receive);
                    _EventData6.Messages.Add(_ctx1.__Message_5);
                    _EventData6.PortName = "Port_1";
                    Tracker.FireEvent(__eventLocations[14], _EventData6, ((Context)_stateMgrs[1]).TrackDataStream);

                    if (IsDebugged)
                        return StopConditions.InBreakpoint;
                    goto case 25;

                case 25:
                    if (!PreProgressInc(segment, context, 26))
                        return StopConditions.Paused;
                    Tracker.FireEvent(__eventLocations[15], __eventData[2], ((Context)_stateMgrs[1]).TrackDataStream);

                    if (IsDebugged)
                        return StopConditions.InBreakpoint;
                    goto case 26;

                case 26:
                    // Built the same way as Message_4, from Message_5 through Map2.
                    __messagetype_CorrelationDemo1_OrderResult message_ctorResult_3 = new __messagetype_CorrelationDemo1_OrderResult("Message_6", _ctx1);
                    ApplyTransform(typeof(CorrelationDemo1.Map2), new object[] { message_ctorResult_3.part }, new object[] { _ctx1.__Message_5.part });
                    message_ctorResult_3.part.SetDistinguishedField("ProductID", _ctx1.__Message_2.part.GetDistinguishedField("ProductID"));

                    // This is the last read of Message_2, so it is released right after ProductID
                    // is copied.
                    if (_ctx1 != null && _ctx1.__Message_2 != null) {
                     _ctx1.UnrefMessage(_ctx1.__Message_2);
                     _ctx1.__Message_2 = null;
                    }

                    if (_ctx1.__Message_6 != null)
                        context.UnrefMessage(_ctx1.__Message_6);
                    _ctx1.__Message_6 = message_ctorResult_3;
                    context.RefMessage(_ctx1.__Message_6);
                    _ctx1.__Message_6.ConstructionCompleteEvent();
                    if (!PostProgressInc(segment, context, 27))
                        return StopConditions.Paused;
                    goto case 27;


                case 27:
                    if (!PreProgressInc(segment, context, 28))
                        return StopConditions.Paused;
                    Microsoft.XLANGs.RuntimeTypes.EventData _EventData7 = new Microsoft.XLANGs.RuntimeTypes.EventData(Microsoft.XLANGs.RuntimeTypes.Operation.End | Microsoft.XLANGs.RuntimeTypes.Operation.Construct);
                    _EventData7.Messages.Add(_ctx1.__Message_6);
                    _EventData7.Messages.Add(_ctx1.__Message_5);
                    Tracker.FireEvent(__eventLocations[16], _EventData7, ((Context)_stateMgrs[1]).TrackDataStream);

                    // Message_5 is released once the construct event that lists it has fired.
                    if (_ctx1 != null && _ctx1.__Message_5 != null) {
                     _ctx1.UnrefMessage(_ctx1.__Message_5);
                     _ctx1.__Message_5 = null;
                    }

                    if (IsDebugged)
                        return StopConditions.InBreakpoint;
                    goto case 28;

                case 28:
                    if (!PreProgressInc(segment, context, 29))
                        return StopConditions.Paused;
                    Tracker.FireEvent(__eventLocations[17], __eventData[3], ((Context)_stateMgrs[1]).TrackDataStream);

                    if (IsDebugged)
                        return StopConditions.InBreakpoint;
                    goto case 29;

                case 29:
                    // Third pending-commit gate, ahead of the final send.
                    if (!_ctx1.PrepareToPendingCommit(segment))
                        return StopConditions.Blocked;
                    if (!PostProgressInc(segment, context, 30))
                        return StopConditions.Paused;
                    goto case 30;

                case 30:
                    if (!PreProgressInc(segment, context, 31))
                        return StopConditions.Paused;


                    // Last send, on operation 2. It carries the NextActivityPersists flag, unlike
                    // the two earlier sends, which pass None.
                    Port_1.SendMessage(2,

                    _ctx1.__Message_6,
                    null,
                    null, _ctx1, segment, Microsoft.XLANGs.Core.ActivityFlags.NextActivityPersists);

                    // No further port operation follows, so the port is closed and the field
                    // cleared.
                    Port_1.Close(_ctx1, segment);
                    this.Port_1 = null;

                    if (StopConditions.OutgoingRqst == (stopOn & StopConditions.OutgoingRqst))
                        return StopConditions.OutgoingRqst;
                    goto case 31;

                case 31:
                    if (!PreProgressInc(segment, context, 32))
                        return StopConditions.Paused;
                    Microsoft.XLANGs.RuntimeTypes.EventData _EventData8 = new Microsoft.XLANGs.RuntimeTypes.EventData(Microsoft.XLANGs.RuntimeTypes.Operation.End | Microsoft.XLANGs.RuntimeTypes.Operation.Send);
                    _EventData8.Messages.Add(_ctx1.__Message_6);
                    _EventData8.PortName = "Port_1";
                    Tracker.FireEvent(__eventLocations[18], _EventData8, ((Context)_stateMgrs[1]).TrackDataStream);

                    // Message_6 is released after its send event, leaving no message held by the
                    // child context.
                    if (_ctx1 != null && _ctx1.__Message_6 != null) {
                     _ctx1.UnrefMessage(_ctx1.__Message_6);
                     _ctx1.__Message_6 = null;
                    }

                    if (IsDebugged)
                        return StopConditions.InBreakpoint;
                    goto case 32;

                case 32:
                    if (!PreProgressInc(segment, context, 33))
                        return StopConditions.Paused;
                    // Body-end event at location 19, using shared event 4.
                    Tracker.FireEvent(__eventLocations[19], __eventData[4], ((Context)_stateMgrs[1]).TrackDataStream);

                    if (IsDebugged)
                        return StopConditions.InBreakpoint;
                    goto case 33;

                case 33:
                    // Returns Blocked until the child context can commit, which keeps the step at
                    // 33 for a retry.
                    if (!_ctx1.CleanupAndPrepareToCommit(segment))
                        return StopConditions.Blocked;
                    if (!PostProgressInc(segment, context, 34))
                        return StopConditions.Paused;
                    goto case 34;

                case 34:
                    if (!PreProgressInc(segment, context, 35))
                        return StopConditions.Paused;
                    // Progress is already 35 before the commit, so a resume after this point skips
                    // straight to finishing the segment.
                    _ctx1.OnCommit();
                    goto case 35;

                case 35:
                    // Marks segment1 finished, then tells segment0 that its predecessor is done so
                    // it can resume at its commit step.
                    segment.SegmentDone();
                    _segments[0].PredecessorDone(this);
                    break;
            }
            return StopConditions.Completed;
        }

        // Root context for segment0. It owns the activation subscription wrapper, which segment1
        // destroys after the first receive.
        [Serializable]
        public class __Orch1_root_0 : global::Microsoft.XLANGs.Core.ServiceContext
        {
            internal SubscriptionWrapper __subWrapper0;

            public __Orch1_root_0(Microsoft.XLANGs.Core.Service svc)
                : base(svc, "Orch1")
            {
            }

            /// <summary>
            /// Index 0 matches the root context's slot in _stateMgrs.
            /// </summary>
            public override
            int Index
            {
                get
                {
                    return 0;
                }
            }

            /// <summary>
            /// Both the initial and the final segment are segment0, so this context begins and ends
            /// in that segment.
            /// </summary>
            public override
            Microsoft.XLANGs.Core.Segment InitialSegment
            {
                get
                {
                    return _service._segments[0];
                }
            }

            public override
            Microsoft.XLANGs.Core.Segment FinalSegment
            {
                get
                {
                    return _service._segments[0];
                }
            }


            /// <summary>
            /// -1 here, the same value the child context returns.
            /// </summary>
            public override
            System.Int32 CompensationSegment
            {
                get
                {
                    return -1;
                }
            }


            /// <summary>
            /// Runs Finally and then returns false rather than true; no recovery step is defined
            /// for this context.
            /// </summary>
            public override
            bool OnError()
            {
                Finally();
                return false;
            }
        }
        // Child context for segment1. It holds every message, the correlation, the order id and
        // the two correlated subscription wrappers, all reached through _stateMgrs[1].
        [Serializable]
        public class __Orch1_1 : global::Microsoft.XLANGs.Core.ExceptionHandlingContext
        {
            /// <summary>
            /// Each message field holds at most one message; segment1 releases the old value before
            /// replacing it and clears the field once the message is no longer read.
            /// </summary>
            [Microsoft.XLANGs.Core.UserVariableAttribute("Message_1")]
            public __messagetype_CorrelationDemo1_OrderRequest __Message_1;
            [Microsoft.XLANGs.Core.UserVariableAttribute("Message_2")]
            public __messagetype_CorrelationDemo1_OrderResult __Message_2;
            [Microsoft.XLANGs.Core.UserVariableAttribute("Message_3")]
            public __messagetype_CorrelationDemo1_OrderProcess __Message_3;
            [Microsoft.XLANGs.Core.UserVariableAttribute("Message_4")]
            public __messagetype_CorrelationDemo1_OrderResult __Message_4;
            [Microsoft.XLANGs.Core.UserVariableAttribute("Message_5")]
            public __messagetype_CorrelationDemo1_OrderProcess __Message_5;
            [Microsoft.XLANGs.Core.UserVariableAttribute("Message_6")]
            public __messagetype_CorrelationDemo1_OrderResult __Message_6;
            /// <summary>
            /// Set in case 8 and cleared in case 23 after the last correlated receive.
            /// </summary>
            [Microsoft.XLANGs.Core.UserVariableAttribute("Correlation_1")]
            internal Microsoft.XLANGs.Core.Correlation __Correlation_1;
            /// <summary>
            /// Empty Guid until case 6 assigns a new one, which is then written to Message_2's
            /// OrderID property.
            /// </summary>
            [Microsoft.XLANGs.Core.UserVariableAttribute("NewOrderID")]
            internal System.Guid __NewOrderID;
            /// <summary>
            /// Created together in case 8; each is destroyed and cleared by the receive that
            /// consumes it (cases 13 and 23).
            /// </summary>
            internal SubscriptionWrapper __subWrapper1;
            internal SubscriptionWrapper __subWrapper2;

            public __Orch1_1(Microsoft.XLANGs.Core.Service svc)
                : base(svc, "Orch1")
            {
            }

            /// <summary>
            /// Index 1 matches the child context's slot in _stateMgrs and the segment it uses.
            /// </summary>
            public override
            int Index
            {
                get
                {
                    return 1;
                }
            }

            /// <summary>
            /// True, so this context's commit is combined with its parent's commit.
            /// </summary>
            public override
            bool CombineParentCommit
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Starts and ends in segment1, unlike the root context, which uses segment0.
            /// </summary>
            public override
            Microsoft.XLANGs.Core.Segment InitialSegment
            {
                get
                {
                    return _service._segments[1];
                }
            }

            public override
            Microsoft.XLANGs.Core.Segment FinalSegment
            {
                get
                {
                    return _service._segments[1];
                }
            }


            public override
            System.Int32 CompensationSegment
            {
                get
                {
                    return -1;
                }
            }


            /// <summary>
            /// Same handling as the root context: run Finally, then return false.
            /// </summary>
            public override
            bool OnError()
            {
                Finally();
                return false;
            }
        }

    }
}
