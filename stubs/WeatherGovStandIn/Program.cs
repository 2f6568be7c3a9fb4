// Stand-in for the weather.gov servers: starts StandInServer at the port given on the command line
// and serves until the process is stopped.
using System;
using System.Threading;

namespace WeatherGovStandIn
{
    static class Program
    {
        static void Main(string[] args)
        {
            StandInServer server = new StandInServer();
            server.Start(int.Parse(args[0]));
            Console.WriteLine("weather.gov stand-in listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
