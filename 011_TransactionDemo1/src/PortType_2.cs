/*
 * Declares an internal port type with one one-way operation, Operation_1, that carries
 * CompensationRequest messages, the output type of Map1. The OperationInfo gives no response type
 * and no faults. Ports are created from a port number and service proxy, or copied through Clone,
 * and OperationsInformation maps the operation name to its OperationInfo.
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
	[PortTypeOperationAttribute(@"Operation_1", new System.Type[] { typeof(TransactionDemo1.__messagetype_TransactionDemo1_CompensationRequest) }, new string[] { })]
	public sealed class PortType_2 : Microsoft.BizTalk.XLANGs.BTXEngine.BTXPortBase
	{
		
		public readonly static Microsoft.XLANGs.BaseTypes.EXLangSAccess __access = Microsoft.XLANGs.BaseTypes.EXLangSAccess.eInternal;
		
		public static Microsoft.XLANGs.Core.OperationInfo Operation_1= new Microsoft.XLANGs.Core.OperationInfo(@"Operation_1", System.Web.Services.Description.OperationFlow.OneWay, typeof(TransactionDemo1.PortType_2), typeof(TransactionDemo1.__messagetype_TransactionDemo1_CompensationRequest), null, new System.Type[0], new string[0]);
		
		public PortType_2(int portInfo, Microsoft.XLANGs.Core.IServiceProxy s) : 
				base(portInfo, s)
		{
		}
		
		public PortType_2(PortType_2 p) : 
				base(p)
		{
		}
		
		public override Microsoft.XLANGs.Core.PortBase Clone()
		{
			// Clone builds the new port through the copy constructor, which passes this instance
			// to the base type rather than a port number and proxy.
			return new PortType_2(this);
		}

		
		public static System.Collections.Hashtable OperationsInformation
		{
			get
			{
				// A fresh one-entry Hashtable is made on every get, so edits by a caller never
				// reach the static Operation_1 field.
				System.Collections.Hashtable ht = new System.Collections.Hashtable();
				 ht.Add(@"Operation_1", Operation_1); 
				return ht;
			}
		}
	}
}
