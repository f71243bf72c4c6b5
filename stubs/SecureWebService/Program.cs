// Stand-in for the CalroNor web service host (SecureWebService.asmx): mono SecureWebService.exe <port> <dataFolder>
using System;
using System.Threading;

namespace SecureWebServiceStub
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: mono SecureWebService.exe <port> <dataFolder>");
                return 2;
            }
            SoapServer server = new SoapServer(int.Parse(args[0]), args[1]);
            server.Start();
            Console.WriteLine("SecureWebService stand-in on " + server.Url + ", data in " + args[1]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
