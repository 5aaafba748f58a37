/*
 * Declares the service contract, whose one operation is marked as requiring a transaction.
 */
using System.MessageBus.Services;

namespace pritevex.HelloTx
{
    [DatagramPortType(Namespace=@"http://pelsarix.com/HelloTx")]
    public interface IHelloTxService
    {
        [ServiceMethod]
        [TransactedServiceContract(TransactionContract.Required)]
        bool DoTransactableWork( string notes );
    }
}
