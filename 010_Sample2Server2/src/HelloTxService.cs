/*
 * A message service whose one operation logs the ambient System.Transactions transaction, if any,
 * to the console and returns true on both paths; the constructor and finalizer log each instance's
 * hash code so instance lifetimes can be followed.
 */
using System;
using System.MessageBus.Services;
using System.Transactions;


[DatagramPortType(Namespace="http://pelsarix.com/HelloTx")]
public class HelloTxService
{
	public HelloTxService()
	{
		Console.WriteLine("HelloTxService instance {0} created.", GetHashCode().ToString());
	}


	[ServiceMethod, TransactedService()]
	[TransactedServiceContract(TransactionContract.Possible)]
	public bool DoTransactableWork(string notes)
	{
		Console.WriteLine("Doing some work that is transactable.");

		// Print out the transaction info.
		Transaction currentTransaction= Transaction.Current;
		Console.WriteLine("Transaction information:");
		// Transaction.Current is null outside an ambient transaction, and reading its properties
		// below would then throw, so this path returns early and still reports success.
		if (currentTransaction == null)
		{
			Console.WriteLine("No ambient transaction.");
			return true;
		}
		Console.WriteLine("ID:             {0}", currentTransaction.TransactionInformation.LocalIdentifier);
		Console.WriteLine("description:    {0}", currentTransaction.Description);
		Console.WriteLine("status:         {0}", currentTransaction.TransactionInformation.Status);
		Console.WriteLine("isolationlevel: {0}", currentTransaction.IsolationLevel);
		Console.WriteLine("timeout:        {0}", currentTransaction.Timeout);

		return true;
	}


	/// <summary>
	/// Runs only when the garbage collector finalizes the instance, so this line can appear long
	/// after the last call.
	/// </summary>
	~HelloTxService()
	{
		Console.WriteLine("HelloTxService instance {0} recycled.", GetHashCode().ToString());
	}
}
