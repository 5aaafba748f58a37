/*
 * Declares an internal port type with a single one-way operation, Operation_1, that carries
 * OrderRequest messages. Its OperationInfo passes null for a response type and empty fault lists.
 * Instances are built from a port number and service proxy, or copied through Clone, and
 * OperationsInformation exposes the operation by its name.
 */
using System.Collections;
using System;
using System.ComponentModel;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

using System.Web.Services;
using Microsoft.XLANGs.BaseTypes;
using Microsoft.XLANGs.Core;
using Microsoft.BizTalk.XLANGs.BTXEngine;

namespace TransactionDemo1
{
  [PortTypeAttribute(Microsoft.XLANGs.BaseTypes.EXLangSAccess.eInternal, @"")]
	[System.SerializableAttribute()]
	[PortTypeOperationAttribute(@"Operation_1", new System.Type[] { typeof(TransactionDemo1.__messagetype_TransactionDemo1_OrderRequest) }, new string[] { })]
	public sealed class PortType_1 : Microsoft.BizTalk.XLANGs.BTXEngine.BTXPortBase
	{
		
		public readonly static Microsoft.XLANGs.BaseTypes.EXLangSAccess __access = Microsoft.XLANGs.BaseTypes.EXLangSAccess.eInternal;
		
		public static Microsoft.XLANGs.Core.OperationInfo Operation_1= new Microsoft.XLANGs.Core.OperationInfo(@"Operation_1", System.Web.Services.Description.OperationFlow.OneWay, typeof(TransactionDemo1.PortType_1), typeof(TransactionDemo1.__messagetype_TransactionDemo1_OrderRequest), null, new System.Type[0], new string[0]);
		
		public PortType_1(int portInfo, Microsoft.XLANGs.Core.IServiceProxy s) : 
				base(portInfo, s)
		{
		}
		
		public PortType_1(PortType_1 p) : 
				base(p)
		{
		}
		
		public override Microsoft.XLANGs.Core.PortBase Clone()
		{
			// The copy comes from the copy constructor, which takes this instance rather than a
			// port number and proxy.
			return new PortType_1(this);
		}

		
		public static System.Collections.Hashtable OperationsInformation
		{
			get
			{
				// Each get builds a new Hashtable holding the one entry keyed "Operation_1", so
				// changes a caller makes to it leave the static field untouched.
				System.Collections.Hashtable ht = new System.Collections.Hashtable();
				 ht.Add(@"Operation_1", Operation_1); 
				return ht;
			}
		}
	}
}
