// The start: `dotnet run --project host -- [--data DIR] [--lang zh|en]`, then one command a line
// (see GameHost.Help). The game runs on simulated time; everything it logs is printed.
using System;

static class Program
{
    static int Main(string[] args)
    {
        var options = HostOptions.Parse(args);
        var host = new GameHost(options, Console.WriteLine);
        host.Start();
        Console.WriteLine("Type commands (help for the list).");
        string line;
        while (!host.Ended && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "") continue;
            host.Execute(line);
        }
        return 0;
    }
}
