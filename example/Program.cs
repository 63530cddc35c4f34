/*
 * The game on the console: `dotnet run --project example [left|right]`, then one command a line
 * (see Scene.Commands). After each command one line of what the screen shows is printed; the end of
 * input or Application.Quit ends the program.
 */
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		bool quit = false;
		Application.quitting += () => quit = true;

		Scene.Build(args.Length > 0 && args[0] == "left" ? PlayerHandSide.LeftHand : PlayerHandSide.RightHand);
		Console.WriteLine(Scene.Commands);
		Console.WriteLine(Scene.Screen());

		string line;
		while (!quit && (line = Console.ReadLine()) != null)
		{
			try
			{
				Scene.Do(line);
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException)
			{
				Console.WriteLine(Scene.Commands);
			}
			Console.WriteLine(Scene.Screen());
		}
	}
}
