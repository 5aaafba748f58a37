/*
 * Console host that loads the service environment, keeps it open until Enter is pressed, then
 * closes it.
 */
namespace Sample2Server2
{
	using System;
	using System.MessageBus;

	class ServiceHostRunner
	{
		[STAThread]
		static void Main(string[] args)
		{
			ServiceEnvironment environment= ServiceEnvironment.Load();
			environment.Open();

			Console.WriteLine("Press enter to stop the services...");
			Console.ReadLine();

			environment.Close();
		}
	}
}
