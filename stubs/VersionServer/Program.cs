// Stands in for the game's version server (see Server.cs).
// dotnet run --project stubs/VersionServer -- [port]   (default 8723)
using System;
using System.IO;
using System.Threading;

namespace VersionServer
{
    public static class Program
    {
        public static void Main(string[] a_Args)
        {
            int port = a_Args.Length > 0 ? int.Parse(a_Args[0]) : 8723;
            string file = Path.Combine(AppContext.BaseDirectory, "ElemensionalRift", "erkcvc.xml");
            using (Server server = new Server(port, () => File.ReadAllText(file)))
            {
                Console.WriteLine("Version server on http://127.0.0.1:" + server.Port + Server.c_sPath);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
