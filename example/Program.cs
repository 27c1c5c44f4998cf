using System;

/// <summary>
/// The start: dotnet run --project example [-- LEVEL]. Loads LEVEL (default 2, the board; 1 is the
/// tutorial), then reads commands from standard input, one a line, and prints the state after each.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Host.Load(args.Length > 0 ? int.Parse(args[0]) : 2);
        UnityEngine.Engine.Frame();
        Console.WriteLine(Host.State());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            bool goOn = Host.Run(line);
            Console.WriteLine(Host.State());
            if (!goOn) break;
        }
    }
}
