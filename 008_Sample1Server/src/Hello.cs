/*
 * Defines a datagram port type named Hello, with one message type carrying a name and one carrying
 * a reply. The Greeting service method prints the incoming name to the console and answers with a
 * greeting built from it.
 */
using System;
using System.MessageBus.Services;

[DatagramPortType(Name="Hello",Namespace="http://pelsarix.com/hello")]
public class Hello
{
  [MessageAttribute(Namespace="http://pelsarix.com/hello")]
  public class  HelloGreeting : TypedMessage
  {
    private string name;
    /// <summary>
    /// Leaves name null until the Name setter assigns it.
    /// </summary>
    public HelloGreeting() { }
    public HelloGreeting(string name) { this.name = name; }

    [MessageBody]
    public string Name
    {
      get
      {
        return name;
      }

      set
      {
        name = value;
      }
    }
  }
    
  [MessageAttribute(Namespace="http://pelsarix.com/hello")]
  public class HelloResponse : TypedMessage
  {
    private string response;
    public HelloResponse() { }
    public HelloResponse(string response) { this.response = response; }

    [MessageBody]
    public string Response
    {
      get
      {
        return response;
      }

      set
      {
        response = value;
      }
    }
  }

  [ServiceMethod]
  public HelloResponse Greeting(HelloGreeting senderGreeting)
  {
    Console.WriteLine(senderGreeting.Name);

    // For a Name of "World" the reply is "Hello, World"; a null Name gives "Hello, " because
    // concatenation treats null as empty.
    HelloResponse response = new HelloResponse("Hello, " +          
      senderGreeting.Name);

    return response; // auto-response
  } 
}
