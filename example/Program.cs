// Example host: stands in for the Unity editor's scenes and for the player. Starts the game in
// scene "intro" and runs one typed command a line from standard input.
using System;

public static class Program
{
	public static void Main()
	{
		Host.Start();
		string line;
		while ((line = Console.ReadLine()) != null && Host.Run(line)) { }
	}
}
