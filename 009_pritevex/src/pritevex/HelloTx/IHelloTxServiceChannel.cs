/*
 * Client-side channel contract that created channels are cast to; it repeats the operation's
 * transaction requirement and wraps both request and reply in the contract's namespace.
 */
using System.MessageBus.Services;

namespace pritevex.HelloTx
{
    [PortTypeChannel(Namespace=@"http://pelsarix.com/HelloTx")]
    public interface IHelloTxServiceChannel : IDatagramPortTypeChannel
    {
        [WrappedMessage(Namespace=@"http://pelsarix.com/HelloTx")]
        [ServiceMethod]
        [TransactedServiceContract(TransactionContract.Required)]
        [return: WrappedMessage(Namespace=@"http://pelsarix.com/HelloTx")]
        bool DoTransactableWork( string notes );
    }
}
