using System;
using System.MessageBus.Services;

[DatagramPortType(Name="Hello",Namespace="http://pelsarix.com/hello")]
public class Hello
{
  [MessageAttribute(Namespace="http://pelsarix.com/hello")]
  public class  HelloGreeting : TypedMessage
  {
    private string temp;
    /// <summary>
    /// The parameterless constructor lets the bus create an empty message before filling Name.
    /// </summary>
    public HelloGreeting() { }
    public HelloGreeting(string name) { temp = name; }

    [MessageBody]
    public string Name
    {
      get
      {
        return temp;
      }

      set
      {
        temp = value;
      }
    }
  }
    
  [MessageAttribute(Namespace="http://pelsarix.com/hello")]
  public class HelloResponse : TypedMessage
  {
    private string temp;
    public HelloResponse() { }
    public HelloResponse(string response) { temp = response; }

    [MessageBody]
    public string Response
    {
      get
      {
        return temp;
      }

      set
      {
        temp = value;
      }
    }
  }

  [ServiceMethod]
  public HelloResponse Greeting(HelloGreeting senderGreeting)
  {
    // Prints every received name to the server console before replying.
    Console.WriteLine(senderGreeting.Name);

    // A null Name yields just "Hello, " since string concatenation treats null as empty.
    HelloResponse response = new HelloResponse("Hello, " +          
      senderGreeting.Name);

    // Returning the response sends it back to the caller as the reply.
    return response; // auto-response
  } 
}
