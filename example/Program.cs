// The start: builds the scene named on the command line (the map chooser by default), then takes one
// act a line from standard input and prints what the screen shows after it.
using System;

Host.Start(args.Length > 0 ? args[0] : "MapSelect");
Console.Write(Host.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    try
    {
        Host.Act(line);
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + (e.InnerException ?? e).Message);
    }
    Console.Write(Host.Screen());
}
