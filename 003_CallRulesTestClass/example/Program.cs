using System;
using CallRulesTestClass;

namespace CallRulesExample
{
    // Does the rules host's part: asserts one TestClass fact, built through its constructor.
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: CallRulesExample.exe <ID>");
                return 1;
            }
            TestClass fact = new TestClass(args[0]);
            Console.WriteLine(fact.ID);
            return 0;
        }
    }
}
