// Stand-in for the desktop server of the Exchange job: started as
//   mono ExpensesServer.exe PORT DATAFILE USER PASSWORD
// it listens on this machine until stopped (Ctrl+C).
using System;
using System.Threading;

namespace ExpensesServer
{
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.WriteLine("Usage: ExpensesServer.exe PORT DATAFILE USER PASSWORD");
                return 1;
            }

            int port = int.Parse(args[0]);
            CExpensesServer server = new CExpensesServer(args[1], args[2], args[3]);
            if (!server.start(port))
            {
                Console.WriteLine("Can't listen on port {0}.", port);
                return 1;
            }
            Console.WriteLine("Listening on port {0} with the data of {1}; Ctrl+C stops.", port, args[1]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
