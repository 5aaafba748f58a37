/*
 * Loads the service environment, takes its ServiceManager and opens the environment. It then
 * creates an IHelloChannel to a SOAP-over-TCP address on localhost, sends one HelloGreeting,
 * prints the returned HelloResponse and closes the environment.
 */
using System;
using System.MessageBus;
using System.MessageBus.Services;
using pritevex.hello;

namespace Sample1Client
{
    class HelloGreetingClient
    {
        static void Main(string[] args)
        {
            ServiceEnvironment env = ServiceEnvironment.Load();

            ServiceManager manager = env[typeof(ServiceManager)] as ServiceManager;

            
            env.Open();

            Uri remote = new Uri("soap.tcp://localhost:808/HelloService/");
            
            // The channel is created only after env.Open(), and env.Close() runs after the reply
            // has been printed.
            IHelloChannel channel = (IHelloChannel)manager.CreateChannel(
                typeof(IHelloChannel), remote);

            HelloGreeting greeting = new HelloGreeting("Sample1Client1");

            Console.WriteLine(channel.Greeting(greeting));

            env.Close();

        }
    }
}
