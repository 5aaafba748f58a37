using System;
using System.MessageBus;

namespace Sample2Server1
{
	class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			// Load the service environment from the configuration
			ServiceEnvironment serviceEnvironment = ServiceEnvironment.Load();

			// Open the service environment so that the services are activated 
			// and listening for incoming messages
			serviceEnvironment.Open();

			// ReadLine blocks the main thread so the opened services keep listening; Close runs
			// only after the operator presses Enter.
			Console.WriteLine("Press enter to stop the services...");
			Console.ReadLine();

			// Close the service environment to stop the services
			serviceEnvironment.Close();
		}
	}
}
