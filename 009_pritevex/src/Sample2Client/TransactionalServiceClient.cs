/*
 * Loads a service environment, opens channels to two services that expose the same transactional
 * operation, and calls both under one transaction created by the client so that the calls share
 * it. Transaction.Current has to be set before the calls, and the completion handler prints the
 * outcome once Commit runs.
 */
using System;
using System.MessageBus;
using System.MessageBus.Services;
using System.Transactions;
using pritevex.HelloTx;

namespace Sample2Client
{
	class TransactionalServiceClient
	{
		[STAThread]
		static void Main(string[] args)
		{
			Transaction txn = null;
			Uri serviceAddress1 = new Uri( @"soap.tcp://localhost:808/HelloTxService1/" );
			Uri serviceAddress2 = new Uri( @"soap.tcp://localhost:808/HelloTxService2/" );
			ServiceEnvironment serviceEnvironment = null;

			IHelloTxServiceChannel 
				helloTxServiceClient1 = null,
				helloTxServiceClient2 = null;

			serviceEnvironment = ServiceEnvironment.Load();
			// The ServiceManager is taken from the loaded environment before Open, and the
			// channels are created only after the environment is opened.
			ServiceManager serviceManager = serviceEnvironment[ typeof( ServiceManager ) ] as ServiceManager;
			serviceEnvironment.Open();
				
			helloTxServiceClient1 = (IHelloTxServiceChannel) serviceManager.CreateChannel( typeof(IHelloTxServiceChannel), serviceAddress1 );
			helloTxServiceClient2 = (IHelloTxServiceChannel) serviceManager.CreateChannel( typeof(IHelloTxServiceChannel), serviceAddress2 );
			
			txn = Transaction.Create();
			txn.TransactionCompleted += new TransactionCompletedEventHandler(OnTransactionCompleted);
			// The operation's contract marks a transaction as Required, so txn is made ambient
			// here and both calls below run under it.
			Transaction.Current = txn;
			Console.WriteLine( helloTxServiceClient1.DoTransactableWork( @"Sample2Client" ) );
			Console.WriteLine( helloTxServiceClient2.DoTransactableWork( @"Sample2Client" ) );
			txn.Commit();

			serviceEnvironment.Close();		
		}

		private static void OnTransactionCompleted( object sender, TransactionCompletedEventArgs args )
		{
			Console.WriteLine( args.Outcome.ToString () );
		}
	}
}
