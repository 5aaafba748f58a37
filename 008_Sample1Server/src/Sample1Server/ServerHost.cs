/*
 * Loads a service environment, opens it, keeps it running until Enter is pressed, then closes it.
 */
using System.MessageBus;
using System.MessageBus.Services;
using System;

namespace Sample1Server
{
  class ServerHost
  {
    [STAThread]
    static void Main(string[] args)
    {
      ServiceEnvironment env = ServiceEnvironment.Load();
      env.Open();

      // Wait for the user to end
      Console.WriteLine("press enter key to stop");
      Console.ReadLine();
      // Runs only after ReadLine returns.
      env.Close();
    }
  }
}
