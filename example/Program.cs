// The start of the game: does the Unity player's part and no more. Reads one command a line from standard input.
using System;
using Example;

var driver = new Driver(Console.Out);
driver.Start(args.Length > 0 ? args[0] : "fruit.prefs.json");
string line;
while (!driver.Quit && (line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    driver.Run(line);
}
