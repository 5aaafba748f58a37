/*
 * Exposes a message-bus service whose method requires the caller's transaction and logs that
 * ambient transaction's details before returning true, while the constructor and finalizer log
 * each instance's lifetime.
 */
using System;
using System.Transactions;
using System.MessageBus;
using System.MessageBus.Services;

[DatagramPortType(Namespace="http://pelsarix.com/HelloTx")]
public class HelloTxService
{
	public HelloTxService()
	{
		// The hash code pairs this line with the matching "recycled" line for the same instance.
		System.Console.WriteLine("HelloTxService instance {0} created.", this.GetHashCode().ToString());
	}

	[ServiceMethod]
	[TransactedService]
	[TransactedServiceContract(TransactionContract.RequireCallerTransaction)]
	public bool DoTransactableWork(string notes)
	{
		System.Console.WriteLine("Doing some work that is transactable.");

		// just print out information about the transaction that Current points to
		Transaction currentTransaction = Transaction.Current;
		System.Console.WriteLine("Transaction information:");
		System.Console.WriteLine("ID:             {0}", currentTransaction.Identifier);
		System.Console.WriteLine("description:    {0}", currentTransaction.Description);
		System.Console.WriteLine("status:         {0}", currentTransaction.Status);
		System.Console.WriteLine("isolationlevel: {0}", currentTransaction.IsolationLevel);
		System.Console.WriteLine("timeout:        {0}", currentTransaction.Timeout);

		return true;
	}

	/// <summary>
	/// Runs during garbage collection, so this message appears at an unpredictable time.
	/// </summary>
	~HelloTxService()
	{
		System.Console.WriteLine("HelloTxService instance {0} recycled.", this.GetHashCode().ToString());
	}
}
