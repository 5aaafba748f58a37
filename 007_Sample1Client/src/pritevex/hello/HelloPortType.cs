/*
 * Defines the typed messages and port-type interfaces for the hello service. HelloGreeting and
 * HelloResponse each carry one string body member in the same message namespace. IHello declares
 * the service operation. IHelloChannel declares the same Greeting call on a datagram port-type
 * channel, which the client casts its created channel to. The two XsdGlobalElement classes only
 * declare string value types.
 */
namespace pritevex.hello {
    using System.Serialization;
    using System.MessageBus.Services;
    using System.MessageBus.Services.Primitives;
    
    
    [XsdGlobalElementAttribute(ValueType=typeof(string))]
    public class HelloGreetingName : XsdGlobalElement {
    }
    
    [XsdGlobalElementAttribute(ValueType=typeof(string))]
    public class HelloResponseResponse : XsdGlobalElement {
    }
    
    [MessageAttribute(Namespace="http://pelsarix.com/hello")]
    public class HelloGreeting : TypedMessage {
        
        private string NameField;
        
        public HelloGreeting() {
        }
        
        /// <summary>
        /// Wraps an existing bus Message through the base constructor and leaves NameField unset
        /// here.
        /// </summary>
        public HelloGreeting(global::System.MessageBus.Message message) : 
                base(message) {
        }
        
        /// <summary>
        /// Chains to the parameterless constructor, then stores the given name.
        /// </summary>
        public HelloGreeting(string Name) : 
                this() {
            this.NameField = Name;
        }
        
        [MessageBodyAttribute()]
        public string Name {
            get {
                // The getter calls Initialize before reading the field, but the setter writes the
                // field without calling it.
                this.Initialize();
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
    }
    
    [MessageAttribute(Namespace="http://pelsarix.com/hello")]
    public class HelloResponse : TypedMessage {
        
        private string ResponseField;
        
        public HelloResponse() {
        }
        
        public HelloResponse(global::System.MessageBus.Message message) : 
                base(message) {
        }
        
        public HelloResponse(string Response) : 
                this() {
            this.ResponseField = Response;
        }
        
        [MessageBodyAttribute()]
        public string Response {
            get {
                this.Initialize();
                return this.ResponseField;
            }
            set {
                this.ResponseField = value;
            }
        }
    }
    
    [DatagramPortTypeAttribute(Namespace="http://pelsarix.com/hello")]
    public interface IHello {
        
        [ServiceMethodAttribute()]
        HelloResponse Greeting(HelloGreeting message);
    }
    
    /// <summary>
    /// Greeting has the same signature as on IHello, so a channel typed as this interface sends the
    /// same message pair.
    /// </summary>
    [PortTypeChannelAttribute(Namespace="http://pelsarix.com/hello")]
    public interface IHelloChannel : IDatagramPortTypeChannel {
        
        [ServiceMethodAttribute()]
        HelloResponse Greeting(HelloGreeting message);
    }
}
