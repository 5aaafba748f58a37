// Stands in for the early System.Transactions API that 004, 009 and 010 call: a transaction that a
// client creates, makes ambient, sends with its calls, and commits.
namespace System.Transactions
{
	/// <summary>
	/// Only two states exist here; System.Transactions also has Aborted and InDoubt.
	/// </summary>
	public enum TransactionStatus { Active, Committed }

	public enum IsolationLevel { Serializable }

	public delegate void TransactionCompletedEventHandler(object sender, TransactionCompletedEventArgs e);

	public class TransactionCompletedEventArgs : EventArgs
	{
		TransactionStatus outcome;
		internal TransactionCompletedEventArgs(TransactionStatus outcome) { this.outcome = outcome; }
		public TransactionStatus Outcome { get { return outcome; } }
	}

	public class TransactionInformation
	{
		Transaction transaction;
		internal TransactionInformation(Transaction transaction) { this.transaction = transaction; }
		public string LocalIdentifier { get { return transaction.Identifier.ToString(); } }
		public TransactionStatus Status { get { return transaction.Status; } }
	}

	public class Transaction
	{
		[ThreadStatic] static Transaction current;
		Guid identifier;
		string description;
		IsolationLevel isolationLevel;
		TimeSpan timeout;
		TransactionStatus status = TransactionStatus.Active;

		// A transaction that a call brought keeps the caller's identifier and details.
		internal Transaction(Guid identifier, string description, IsolationLevel isolationLevel, TimeSpan timeout)
		{
			this.identifier = identifier;
			this.description = description;
			this.isolationLevel = isolationLevel;
			this.timeout = timeout;
		}

		public static Transaction Create()
		{
			return new Transaction(Guid.NewGuid(), "Created by " + AppDomain.CurrentDomain.FriendlyName,
				IsolationLevel.Serializable, TimeSpan.FromMinutes(1));
		}

		// The ambient transaction of the calling thread.
		public static Transaction Current { get { return current; } set { current = value; } }

		public Guid Identifier { get { return identifier; } }
		public string Description { get { return description; } }
		public TransactionStatus Status { get { return status; } }
		public IsolationLevel IsolationLevel { get { return isolationLevel; } }
		public TimeSpan Timeout { get { return timeout; } }
		public TransactionInformation TransactionInformation { get { return new TransactionInformation(this); } }

		public event TransactionCompletedEventHandler TransactionCompleted;

		public void Commit()
		{
			// Commit only sets Committed and raises TransactionCompleted: no resource is enlisted
			// and nothing can abort it, while in System.Transactions a failed participant aborts
			// the commit.
			status = TransactionStatus.Committed;
			if (TransactionCompleted != null) TransactionCompleted(this, new TransactionCompletedEventArgs(status));
		}
	}
}
