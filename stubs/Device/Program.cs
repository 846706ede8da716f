// Stand-in for the phone (the program's start): launches the app, then reads one command a line from
// standard input and prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace BriteNo.Phone
{
    public static class Program
    {
        public const string DefaultServer = "127.0.0.1:5080";

        public static int Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".briteno-phone");
            string server = DefaultServer;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--data") data = args[i + 1];
                else if (args[i] == "--server") server = args[i + 1];
                else if (args[i] == "--location")
                {
                    // The phone's position, as Xamarin.Essentials' Geolocation answers it.
                    string[] latLon = args[i + 1].Split(',');
                    Xamarin.Essentials.Platform.LastKnownLocation = new Xamarin.Essentials.Location(double.Parse(latLon[0], CultureInfo.InvariantCulture), double.Parse(latLon[1], CultureInfo.InvariantCulture));
                }
                else { Console.Error.WriteLine("usage: Device [--data DIR] [--server HOST:PORT] [--location LAT,LON]"); return 2; }
            }
            using var phone = new Phone(data, server);
            Print(phone.Launch());
            Print(phone.Run("show"));
            while (!phone.Finished)
            {
                Console.Write("> ");
                string line = Console.ReadLine();
                if (line == null) break;
                if (Console.IsInputRedirected) Console.WriteLine(line);
                Print(phone.Run(line));
                if (line.Trim() == "quit") break;
            }
            return 0;
        }

        static void Print(string text)
        {
            if (!string.IsNullOrEmpty(text)) Console.WriteLine(text);
        }
    }
}
