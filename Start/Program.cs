// The start: `dotnet run --project Start [-- WIDTH HEIGHT]`, then one command a line (see Host.Help).
using System;

namespace Start
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The device's screen, 1080×1920 unless given.
            if (args.Length == 2)
            {
                UnityEngine.Screen.width = int.Parse(args[0]);
                UnityEngine.Screen.height = int.Parse(args[1]);
            }
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            using (var host = new Host(Console.Out))
            {
                Console.WriteLine("Fitting room started; the server stand-in answers at " + host.Server.Address + ". Type help for the commands.");
                string line;
                while ((line = Console.ReadLine()) != null && host.Run(line)) { }
            }
        }
    }
}
