// The start: `dotnet run --project Start`, then one command a line (see Host.Help).
using System;

namespace Start
{
    public static class Program
    {
        public static void Main()
        {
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
